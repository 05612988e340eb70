using System;

/// <summary>
/// A table of descriptors preceded by their count.
/// </summary>
internal sealed class EntryTable : BinaryObject
{
    public static readonly Guid ClassGuid = new Guid("{8EACF4F1-4E13-409A-989B-6855F4D7B270}");

    private ushort _e;
    private AsfDescriptor[] _f;

    public override Guid ClassId
    {
        get { return ClassGuid; }
    }

    #region Properties

    /// <summary>
    /// Gets the number of descriptors.
    /// </summary>
    public ushort ItemCount
    {
        get { return this._e; }
        private set { this._e = value; }
    }

    /// <summary>
    /// Gets the descriptors.
    /// </summary>
    public AsfDescriptor[] GetItems()
    {
        // Returns the stored array itself, so a caller's changes show in this table.
        return this._f;
    }

    private void SetItems(AsfDescriptor[] items)
    {
        this._f = items;
    }
    #endregion

    /// <summary>
    /// Layout is a 16-bit count followed by that many descriptors, so there are at most 65535. A
    /// count of zero gives an empty array, not null.
    /// </summary>
    protected override void ReadContent(BinaryStreamReader reader)
    {
        this.ItemCount = reader.ReadUInt16();
        var s = new AsfDescriptor[this.ItemCount];
        for (int i = 0; i < s.Length; i++) s[i] = AsfDescriptor.ReadAsfDescriptor(reader);
        this.SetItems(s);
    }
}
