/// <summary>
/// Assembly attribute holding one date, parsed from text in a fixed invariant-culture format or
/// built from year, month and day.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly)]
internal sealed class AssemblyDateAttribute : System.Attribute {
private System.DateTime date;
public AssemblyDateAttribute(string text) {
System.DateTime parsed;
// On a failed parse, parsed holds DateTime.MinValue, and that value is what gets stored.
System.DateTime.TryParseExact(text, StringTable.GetTagName(-510267456), System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out parsed);
SetDate(parsed);
}
public AssemblyDateAttribute(int year, int month, int day) {
try {
SetDate(new System.DateTime(year, month, day));
} catch (System.ArgumentException) {
// Month 13 throws ArgumentOutOfRangeException, a subclass of ArgumentException, so MaxValue is
// stored instead.
SetDate(System.DateTime.MaxValue);
}
}
public System.DateTime GetDate() {
return date;
}
private void SetDate(System.DateTime value) {
date = value;
}
}
