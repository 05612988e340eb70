/// <summary>
/// Converts unsigned integers to int or to text, optionally by a type code, and parses text back to
/// numbers.
/// </summary>
internal interface IIntegerTextConverter
{
int ToInt(uint OID);
string FormatValue(uint OID, int type);
string FormatValue(uint OID);
uint ParseUInt(string value, int type);
int ParseInt(string value);
uint ParseUInt(string value);
} // END interface
