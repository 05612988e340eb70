using DraneZo;

/// <summary>
/// Subclasses must supply a name. The method is visible only inside the assembly.
/// </summary>
internal abstract class NamedItemBase : ycz
{
    internal abstract string GetName();
}
