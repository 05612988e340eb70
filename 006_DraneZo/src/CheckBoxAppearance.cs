/*
 * Builds a square check-box widget with two drawn appearances, a plain circle for off and a circle
 * with an inner dot for on. The constructor squares the bounds, takes the checked flag from an
 * HtmlInputElement and draws both appearances into memory streams. WriteContent then refers to
 * their identifiers, and WriteFooter renders them after the widget's own content. SetValueSource,
 * when called, replaces the state name with one built from the section's label count and adds a
 * reference to that section.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class CheckBoxAppearance : DrawableElement3
{
    private SectionNode valueSource;

    /// <summary>
    /// This stays false unless the element is an HtmlInputElement whose Checked is true, and it is
    /// readonly, so it is fixed at construction.
    /// </summary>
    private readonly bool isChecked;

    private ImageElement7 onAppearance;

    private ImageElement7 offAppearance;

    private HtmlInputElement checkBox;

    /// <summary>
    /// The on appearance is listed under this name, and it is also written as the current state
    /// when the box is checked.
    /// </summary>
    private string stateName = StringDecoder2.GetString(1580292114);

    internal CheckBoxAppearance(PageOverlay overlay, Element6 element, RectangleF bounds)
        : base(overlay, element, GetSquareBounds(bounds))
    {
        // Any other element type leaves checkBox null and the box unchecked.
        HtmlInputElement input = element as HtmlInputElement;

        if (input != null)
        {
            checkBox = input;
            isChecked = input.Checked;
        }

        CreateAppearances();
    }

    internal HtmlInputElement GetCheckBox()
    {
        return checkBox;
    }

    protected override ModeKind GetModeKind()
    {
        return default(ModeKind);
    }

    public void SetValueSource(SectionNode section)
    {
        valueSource = section;
        // The name is a decoded prefix followed by the label count, so a count of 3 appends the
        // digit 3 to the prefix.
        stateName = StringDecoder2.GetString(1580292307) + section.GetLabelCount();
    }

    protected override void WriteIdentifier(StreamTableWriter writer)
    {
    }

    protected override void WriteContent(StreamTableWriter writer)
    {
        // Inside this branch the ternary below always picks stateName.
        if (isChecked)
        {
            writer.WriteNameValue(StringDecoder2.GetString(1580292103), isChecked ? stateName : StringDecoder2.GetString(1580292121));
        }

        writer.WriteRaw(StringDecoder2.GetString(1580668659));
        writer.WriteBeginEntry();
        // Three identical blocks follow. Each pairs a fixed name with the off appearance's
        // identifier and pairs stateName with the on appearance's identifier.
        writer.WriteRaw(StringDecoder2.GetString(1580290225));
        writer.WriteBeginEntry();
        writer.WriteLine(StringDecoder2.GetString(1580292121));
        writer.WriteLine(offAppearance.GetIdentifier());
        writer.WriteLine(stateName);
        writer.WriteLine(onAppearance.GetIdentifier());
        writer.WriteEndArray();
        writer.WriteRaw(StringDecoder2.GetString(1580291011));
        writer.WriteBeginEntry();
        writer.WriteLine(StringDecoder2.GetString(1580292121));
        writer.WriteLine(offAppearance.GetIdentifier());
        writer.WriteLine(stateName);
        writer.WriteLine(onAppearance.GetIdentifier());
        writer.WriteEndArray();
        writer.WriteRaw(StringDecoder2.GetString(1580292327));
        writer.WriteBeginEntry();
        writer.WriteLine(StringDecoder2.GetString(1580292121));
        writer.WriteLine(offAppearance.GetIdentifier());
        writer.WriteLine(stateName);
        writer.WriteLine(onAppearance.GetIdentifier());
        writer.WriteEndArray();
        writer.WriteEndArray();
        // The current state is stateName when checked, and otherwise the same fixed name that the
        // off appearance is listed under.
        writer.WriteNameValue(StringDecoder2.GetString(1580292132), isChecked ? stateName : StringDecoder2.GetString(1580292121));
        if (valueSource != null)
        {
            writer.WriteNameValue(StringDecoder2.GetString(1580292350), valueSource.GetIdentifier());
        }

        writer.WriteRaw(StringDecoder2.GetString(1580292236));
        writer.WriteBeginEntry();
        writer.WriteNameValue(StringDecoder2.GetString(1580292230), StringDecoder2.GetString(1580292248));
        writer.WriteNameValue(StringDecoder2.GetString(1580292242), StringDecoder2.GetString(1580292260));
        writer.WriteEndArray();
    }

    protected override void WriteFooter(StreamTableWriter writer)
    {
        // Both appearances are rendered here, after the content that refers to their identifiers.
        onAppearance.Render(writer);
        offAppearance.Render(writer);
    }

    private static RectangleF GetSquareBounds(RectangleF bounds)
    {
        // Centres a square of the shorter side inside the bounds, so 20 by 10 at (0,0) gives a
        // side of 10 placed at (5,0).
        float side = Math.Min(bounds.Width, bounds.Height);

        return new RectangleF(new PointF(bounds.Location.X + ((bounds.Width - side) / 2.0F), bounds.Location.Y + ((bounds.Height - side) / 2.0F)), new SizeF(side, side));
    }

    private void CreateAppearances()
    {
        float x = 0.0F;
        float y = 0.0F;
        // Both appearances share one rectangle at the origin, sized by GetBounds().
        RectangleF rectangleF = new RectangleF(x, y, GetBounds().Width, GetBounds().Height);

        offAppearance = new ImageElement7(layoutHost);
        offAppearance.Bounds = rectangleF;
        offAppearance.ContentStream = new System.IO.MemoryStream();
        DrawCircleAppearance(new ContentWriter8(offAppearance.ContentStream), offAppearance.Bounds, false);
        onAppearance = new ImageElement7(layoutHost);
        onAppearance.Bounds = rectangleF;
        onAppearance.ContentStream = new System.IO.MemoryStream();
        DrawCircleAppearance(new ContentWriter8(onAppearance.ContentStream), rectangleF, true);
    }

    private static void DrawCircleAppearance(ContentWriter8 writer, RectangleF bounds, bool drawDot)
    {
        writer.WriteRaw(StringDecoder2.GetString(1580292286));
        // Only the height sets the geometry, because the bounds are square. A height of 10 gives
        // half 5, an outer radius of 4.5 and a dot radius of 2.
        float half = bounds.Height / 2.0F;

        WriteCircle(writer, half, half, half - 0.5F);
        writer.WriteRaw(StringDecoder2.GetString(1580292959));
        if (drawDot)
        {
            WriteCircle(writer, half, half, half - 3.0F);
            writer.WriteRaw(StringDecoder2.GetString(1580292950));
        }

        writer.WriteRaw(StringDecoder2.GetString(1580566010));
    }

    private static void WriteCircle(ContentWriter8 writer, float centerX, float centerY, float radius)
    {
        // Control points sit 4/3 of the radius above or below the centre line. With centre (5,5)
        // and radius 4.5 the points are (0.5,5), (0.5,11), (9.5,11), (9.5,5), then (9.5,-1),
        // (0.5,-1) and (0.5,5).
        float factor = 4.0F / 3.0F * 1;

        // Each coordinate is followed by a new line. The path starts at the leftmost point, and
        // the second half ends back there.
        writer.WriteRaw(centerX - radius);
        writer.WriteNewLine();
        writer.WriteRaw(centerY);
        writer.WriteNewLine();
        writer.WriteRaw(StringDecoder2.GetString(1580292969));
        writer.WriteRaw(centerX - radius);
        writer.WriteNewLine();
        writer.WriteRaw(centerY + ((factor * radius) * 1));
        writer.WriteNewLine();
        writer.WriteRaw(centerX + radius);
        writer.WriteNewLine();
        writer.WriteRaw(centerY + ((factor * radius) * 1));
        writer.WriteNewLine();
        writer.WriteRaw(centerX + radius);
        writer.WriteNewLine();
        writer.WriteRaw(centerY);
        writer.WriteNewLine();
        writer.WriteRaw(StringDecoder2.GetString(1580292960));
        writer.WriteRaw(centerX + radius);
        writer.WriteNewLine();
        writer.WriteRaw(centerY - ((factor * radius) * 1));
        writer.WriteNewLine();
        writer.WriteRaw(centerX - radius);
        writer.WriteNewLine();
        writer.WriteRaw(centerY - ((factor * radius) * 1));
        writer.WriteNewLine();
        writer.WriteRaw(centerX - radius);
        writer.WriteNewLine();
        writer.WriteRaw(centerY);
        writer.WriteNewLine();
        writer.WriteRaw(StringDecoder2.GetString(1580292960));
    }
}
