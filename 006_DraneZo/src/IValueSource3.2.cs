/// <summary>
/// Supplies a value along with its flag byte, text, name, tag and definition.
/// </summary>
internal interface IValueSource3
{
byte GetFlag();
string GetText();
string GetName();
object GetValue();
object GetTag();
ValueDefinition GetDefinition();
}
