/// <summary>
/// Writes no bytes: Write only moves the output position to two bytes past dataOffset when it is
/// not already there.
/// </summary>
internal sealed class PositionAdvancer : FieldBase
{
    #region Overrides of FieldBase

    internal override string GetLabel()
    {
        return StringTable5.Lookup(-844785958);
    }

    public override void Write(BigEndianReader2 cOutput)
    {
        if (cOutput.GetPosition() != dataOffset + 2u)
        {
            cOutput.Seek(dataOffset + 2u);
        }
    }

    #endregion
}
