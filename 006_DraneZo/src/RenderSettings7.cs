/// <summary>
/// Plain settings bag: both indexes and MinValue start at -1, Scale, Opacity and Alpha at 1, and
/// Values starts empty.
/// </summary>
internal sealed class RenderSettings7
{
    internal float Weight;
    internal ColorValue9 Mode = ColorValue9.ggdg;
    internal bool Enabled;
    internal int FirstIndex = -1;
    internal int SecondIndex = -1;
    internal float[] Values = new float[] { };
    internal float MinValue = -1;
    internal float Scale = 1;
    internal float Opacity = 1f;
    internal float Alpha = 1f;
}
