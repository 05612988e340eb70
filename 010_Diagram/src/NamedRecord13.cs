/// <summary>
/// Formatted record that supplies a fixed template string and leaves parsing to its base.
/// </summary>
internal sealed class NamedRecord13:FormattedRecord{
public NamedRecord13(byte [] data, int start, ShapeTextResolver node):base(data,start,node) {
}


override protected string GetFormatTemplate() {
return StringTable.GetString2(-231395256);
}
}
