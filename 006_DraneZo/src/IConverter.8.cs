/// <summary>
/// Turns an ObjectSpec into an ogx result.
/// </summary>
internal interface IConverter
{
    ogx Convert(ObjectSpec spec);
}
