/// <summary>
/// Mutable holder of a name, tag and description, all empty by default, and a minimum width and
/// height, both -1 by default.
/// </summary>
internal sealed class LayoutOptions
{
   internal string Name = string.Empty;

   internal float MinWidth = -1f;

   internal float MinHeight = -1f;

   internal string Tag = string.Empty;

   internal string Description = string.Empty;
}
