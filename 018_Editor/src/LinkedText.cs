/// <summary>
/// An item marker whose constructor stores the given string through SetText.
/// </summary>
internal sealed class LinkedText : ElementNodeBase, IItemMarker
{
    internal LinkedText(string text)
    {
        this.SetText(text);
    }
}
