/// <summary>
/// Converts a location string into another string.
/// </summary>
internal interface IStringEncoder
{
    string Encode(string location);
}
