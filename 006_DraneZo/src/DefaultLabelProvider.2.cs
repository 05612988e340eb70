/// <summary>
/// Label provider that clears the base ancv flag when built and returns a label looked up in the
/// string table.
/// </summary>
internal sealed class DefaultLabelProvider : LabelProviderBase
{
    public DefaultLabelProvider(string strFile, ActionBase3 parent)
        : base(strFile, parent)
    {
        ancv = false;
    }

    protected override string GetLabel()
    {
        return StringTable5.Lookup(-844704434);
    }
}
