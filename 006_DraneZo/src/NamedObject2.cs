/// <summary>
/// Record base that keeps a descriptive name given at construction and returns it through GetName.
/// </summary>
internal abstract class NamedObject2 : BinaryRecordBase
{
    protected readonly string Name;

    #region Constructor

    internal NamedObject2(long i, string desc) : base(i)
    {
        Name = desc;
    }

    #endregion

    public string GetName()
    {
        string desc = this.Name;
        return desc;
    }
}
