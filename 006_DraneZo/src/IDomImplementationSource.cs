using System.Drawing.Drawing2D;

using DraneZo;

/// <summary>
/// Creates a DOM implementation from the given input.
/// </summary>
internal interface IDomImplementationSource : ziz
{
    IDomImplementation CreateImplementation(DateInput p0);
}
