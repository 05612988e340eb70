using System.Runtime.CompilerServices;

internal sealed class ListItemBuilder : BaseDescriptorProvider
{
    /// <summary>
    /// The transparency.
    /// </summary>
    private int transparency = 100;

    /// <summary>
    /// Initializes a new instance of the <see cref="ListItemBuilder" /> class.
    /// </summary>
    public ListItemBuilder() : base(ElementKind8.Png)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ListItemBuilder" /> class.
    /// </summary>
    /// <param name="newTransparency">The transparency value.</param>
    public ListItemBuilder(int newTransparency) : base(ElementKind8.Png)
    {
        transparency = newTransparency;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ListItemBuilder" /> class.
    /// </summary>
    /// <param name="newTransparency">The transparency value.</param>
    /// <param name="newThreshold">The threshold.</param>
    public ListItemBuilder(int newTransparency, int newThreshold) : base(ElementKind8.Png, newThreshold)
    {
        transparency = newTransparency;
    }

    /// <summary>
    /// Gets the transparency.
    /// </summary>
    /// <returns>Transparency value.</returns>
    public int GetTransparency()
    {
        return transparency;
    }

    /// <summary>
    /// Sets the transparency.
    /// </summary>
    /// <param name="value">Transparency value.</param>
    public void SetTransparency(int value)
    {
        transparency = value;
    }

    /// <summary>
    /// Three outcomes: the fallback builder's result when nonSequential is set, a pattern over the
    /// image data, or null when neither applies. Callers must handle null.
    /// </summary>
    public override ColorValue Build()
    {
        ColorValue imgDecision = new ColorValue();
        imgDecision.SetColorSpace(BuilderKind.Pattern);
        // Checked before imageData, so nonSequential wins even when image data is present, and the
        // prepared imgDecision is discarded.
        if (nonSequential)
        {
            return new FallbackBuilder().Build();
        }
        else if (imageData != null)
        {
            // Transparency is passed through as stored, with no range check here.
            var imageCreator = new IndexedBlock(transparency, imageWidth, imageHeight, imageData);
            imageCreator.SetX(AxisKind.X);
            imageCreator.SetY(AxisKind.Y);
            imageCreator.SetMode(mode);
            imageCreator.SetFlags(flags);
            imageCreator.SetOptions(options);
            imgDecision.SetPattern(imageCreator);
            return imgDecision;
        }
        else
        {
            return null;
        }
    }
}
