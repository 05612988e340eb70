/*
 * Package of ten unsigned 16-bit values kept in the base dictionary under keys taken from the
 * string table. Each value is stored as a boxed long and narrowed back to ushort when read.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

internal sealed class RawShortPackage : RawDictionaryBasePackage
{
    /// <summary>
    /// Returns a new descriptor list on every call, so callers never share an instance.
    /// </summary>
    internal override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        return new PropertyDescriptorList2();
    }

    #region properties

    /// <summary>
    /// A missing value reads as 0 through the ToStruct default. The stored long is cast to ushort,
    /// so in an unchecked context 65537 reads back as 1.
    /// </summary>
    public ushort UInt16Value1
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303831)).ToStruct<long>(0L); }
        // Widens the value to long before boxing, so the getter's ToStruct<long> finds the type it
        // expects. The setter is internal, so only this assembly can change the value.
        internal set { SetValue(StringTable.GetTagName(-510303831), (object)(long)value); }
    }
    public ushort UInt16Value2
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303812)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510303812), (object)(long)value); }
    }
    public ushort UInt16Value3
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303850)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510303850), (object)(long)value); }
    }
    public ushort UInt16Value4
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303896)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510303896), (object)(long)value); }
    }
    public ushort UInt16Value5
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303934)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510303934), (object)(long)value); }
    }
    public ushort UInt16Value6
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303967)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510303967), (object)(long)value); }
    }
    public ushort UInt16Value7
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303997)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510303997), (object)(long)value); }
    }
    public ushort UInt16Value8
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510303972)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510303972), (object)(long)value); }
    }
    public ushort UInt16Value9
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510304016)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510304016), (object)(long)value); }
    }
    public ushort UInt16Value10
    {
        get { return (ushort)GetValue(StringTable.GetTagName(-510304053)).ToStruct<long>(0L); }
        internal set { SetValue(StringTable.GetTagName(-510304053), (object)(long)value); }
    }
    #endregion
}
