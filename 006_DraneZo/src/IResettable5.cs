/*
 * Exposes one Reset call; what gets reset depends on the implementer.
 */
#pragma warning disable
internal interface IResettable5
{
    void Reset();
}
