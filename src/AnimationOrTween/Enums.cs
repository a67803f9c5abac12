/*
 * Declares three enums with explicit integer values, where negative means reverse and positive
 * means forward.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public	enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        /// <summary>
        /// Zero is the default value.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
