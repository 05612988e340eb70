/// <summary>
/// Groups four border LabelStyle values with a background color that starts as Color.Empty.
/// </summary>
internal sealed class StyleColorSet
{
    internal LabelStyle BorderTop;
    internal LabelStyle BorderRight;
    internal LabelStyle BorderBottom;
    internal LabelStyle BorderLeft;
    internal System.Drawing.Color BackgroundColor = System.Drawing.Color.Empty;
}
