/*
 * Carries no state; its constructor takes no arguments and does nothing.
 */
#pragma warning disable 1591

internal sealed class EmptyContext
{
    #region Constructors and Destructor

    public EmptyContext()
    {
    }

    #endregion
}
