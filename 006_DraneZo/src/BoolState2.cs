/*
 * Holds a boolean that SetFlag overwrites and GetValue returns unchanged.
 */
#nullable enable
internal sealed class BoolState2 : ValueHolder25<bool>
{
    private bool flag;
    public void SetFlag(bool value)
    {
        this.flag = value;
    }
    public override bool GetValue()
    {
        return this.flag;
    }
}
