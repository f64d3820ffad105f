/// <summary>
/// Dialog button choices, held as negative numbers from -1 to -3.
/// </summary>
public enum DialogInterface    {
	Positive = -1,
	Negative = -2,
	Neutral = -3
}
