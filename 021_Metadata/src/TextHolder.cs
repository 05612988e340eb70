/// <summary>
/// Sealed subclass of FlagReader that holds one private text string.
/// </summary>
internal sealed class TextHolder : FlagReader  
{

    string text;
}
