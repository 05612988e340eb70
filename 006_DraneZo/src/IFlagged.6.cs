/*
 * A single boolean flag with a getter and a setter.
 */
#pragma warning disable 1591

internal interface IFlagged
{
    bool GetFlag();

    void SetFlag(bool value);
}
