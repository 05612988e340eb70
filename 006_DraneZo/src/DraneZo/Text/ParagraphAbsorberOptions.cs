using DraneZo.Annotations;

namespace DraneZo.Text;

/// <summary>
/// Represents  options of paragraph absorber.
/// </summary>
public sealed class ParagraphAbsorberOptions
{
    /// <summary>
    /// Gets or sets section unbreaking horizontal tolerance override.
    /// </summary>
    public double SectionUnbreakingHorizontalOverride { get; set; } = 0.005;

    /// <summary>
    /// Gets or sets section unbreaking vertical tolerance override.
    /// </summary>
    public double SectionUnbreakingVerticalOverride { get; set; } = 0.005;

    /// <summary>
    /// Gets or sets area of page to look for text.
    /// </summary>
    public Rectangle SearchRectangle { get; set; }
}
