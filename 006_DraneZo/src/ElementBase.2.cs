/// <summary>
/// Makes each subclass of ElementRoot supply a text label.
/// </summary>
internal abstract class ElementBase : ElementRoot
{
    internal abstract string GetLabel();
}
