/*
 * Contract for a screen: initialized with any parameters, draws its background, fades in and out,
 * reporting each step through a signal.
 */
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.screens
{
    interface IScreenView
    {
        void Init(params object[] initParams);

        void RenderBackground();

        void FadeIn();
        void FadeOut();

        Signal SignalInitComplete { get; }
        Signal SignalFadeInComplete { get; }
        Signal SignalFadeOutComplete { get; }
    }
}
