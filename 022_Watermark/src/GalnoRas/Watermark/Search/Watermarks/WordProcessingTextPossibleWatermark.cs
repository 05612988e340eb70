using System.Drawing;

using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.WordProcessing;

namespace GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Represents WordProcessing text possible watermark.
/// </summary>
public class WordProcessingTextPossibleWatermark : PossibleWatermark
{
    private readonly WordProcessingTextFormattedTextFragmentCollection wordProcessingTextFormattedTextFragments;
    private readonly ContentPart parentContentPart;

    /// <summary>
    /// Built from one ZenbeMex replace-callback match; the fragments come from that match, and
    /// this watermark is passed in with it.
    /// </summary>
    internal WordProcessingTextPossibleWatermark(ContentPart parent, ZenbeMex.Replacing.ReplacingArgs args)
    {
        parentContentPart = parent;
        wordProcessingTextFormattedTextFragments = new WordProcessingTextFormattedTextFragmentCollection(args, this);
    }
    /// <inheritdoc />
    public override ContentPart Parent => parentContentPart;
    /// <inheritdoc />
    public override double Width => 0;
    /// <inheritdoc />
    public override double Height => 0;
    /// <inheritdoc />
    public override double X => 0;
    /// <inheritdoc />
    public override double Y => 0;
    /// <inheritdoc />
    public override double RotateAngle => 0;
    /// <inheritdoc />
    public override string Text { get => FormattedTextFragments.AsString(); set => FormattedTextFragments.SetText(value); }
    /// <inheritdoc />
    public override FormattedTextFragmentCollection FormattedTextFragments => wordProcessingTextFormattedTextFragments;
    /// <inheritdoc />
    public override UnitOfMeasurement UnitOfMeasurement => UnitOfMeasurement.Point;

    /// <summary>
    /// Empties the fragment collection that belongs to this match. Size, position and angle stay
    /// zero points.
    /// </summary>
    internal override void GetWatermarkableImage()
    {
        wordProcessingTextFormattedTextFragments.Clear();
    }
}
