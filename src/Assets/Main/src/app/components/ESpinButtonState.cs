namespace Assets.Main.src.app.components
{
    /// <summary>
    /// The faces of the spin button; the values are SpinButtonScript's STATE_* numbers.
    /// </summary>
    public enum ESpinButtonState
    {
        SPIN = SpinButtonScript.STATE_SPIN,
        AUTOSPIN = SpinButtonScript.STATE_AUTOSPIN,
        WIN = SpinButtonScript.STATE_COLLECT
    }
}
