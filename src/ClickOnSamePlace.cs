/*
 * Declares two float limits and a public strange Signal, nothing more.
 */
using strange.extensions.signal.impl;

public class ClickOnSamePlace
{
	private const float MAX_LENGTH = 5;
	private const float MAX_TIME = 0.2f;

	public Signal SIGNAL_CLICK = new Signal();
}
