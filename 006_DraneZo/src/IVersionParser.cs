/// <summary>
/// Tries to parse a property value starting at a position that is passed by reference, so the call
/// can update it.
/// </summary>
internal interface IVersionParser
{
    bool TryParse(PropertyValue value, ref int position);
}
