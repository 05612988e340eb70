/// <summary>
/// Wraps a mutable uint. It reports no fonts, and exposes a single property that pairs a
/// string-table label with the value's decimal text. It uses the same decimal text as its name, so
/// 42 gives "42".
/// </summary>
internal sealed class UInt32Tag : IFontTable2, INamedItem2
{
   internal UInt32Tag(uint value)
   {
       this.value = value;
   }
   public uint GetRawValue()
   {
       return this.value;
   }
   public void SetRawValue(uint value)
   {
       this.value = value;
   }
   public FontItem[] GetFonts()
   {
       return new FontItem[0];
   }
   public PropertyItem[] GetSubsets()
   {
       return new PropertyItem[]
       {
           new PropertyItem(StringTable.GetString(1487076695), this.value.ToString())
       };
   }
   public string GetName()
   {
       return this.value.ToString();
   }
   private uint value;
}
