using System.Drawing.Imaging;

using DraneZo;

using DraneZo.Facades;

using DraneZo.Annotations;

/// <summary>
/// Start and Length select a slice of Source. For example, Start 2 with Length 3 covers positions 2
/// to 4.
/// </summary>
internal sealed class GlyphRun {
    public wjl Source;

    public int Start;

    public int Length;
}
