/*
 * Builds a combo-box form field whose look is a separate embedded image drawn once during
 * construction. The constructor first grows the field rectangle, capped at the container's size,
 * then renders the selected option into an image sized from that adjusted rectangle. WriteContent
 * writes the option list, the selected value, a font appearance entry and a reference to the
 * image, and Render writes the image itself.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class ChoiceFieldAppearance : FormElement2 {
    /// <summary>
    /// -1 means nothing is selected; then an empty string is both written as the value and drawn.
    /// </summary>
    private readonly int selectedIndex;
    private readonly List<string> options;
    private EmbeddedImage2 appearanceImage;
    private readonly FontBase2 font;
    private readonly Color textColor = Color.Black;

    internal ChoiceFieldAppearance(DataTarget target, Element6 element, RectangleF rectangle, int selectedIndex, List<string> options, FontBase2 font) : base(target, element, rectangle) {
        this.selectedIndex = selectedIndex;
        this.options = options;
        this.font = font;
        AdjustBounds();
        CreateAppearanceImage();
    }

    protected override ShapeKind3 GetShapeKind() {
        return ShapeKind3.ComboBox;
    }

    protected override int GetFieldFlags() {
        // ORs one fixed flag bit into the base class flags and keeps the rest.
        return 131072 | base.GetFieldFlags();
    }

    protected override void WriteContent(AttributeWriter writer) {
        writer.Write(StringTable5.Lookup(-845087712));
        for (int i = 0; i < options.Count; i++) {
            writer.WriteString(options[i]);
            writer.WriteSpace();
        }
        writer.Write(StringTable5.Lookup(-844753667));
        writer.WriteStringEntry(StringTable5.Lookup(-845089488), selectedIndex == -1 ? string.Empty : options[selectedIndex]);
        writer.WriteEntry(StringTable5.Lookup(-845087693), GetFontAppearance(font, textColor), false);
        writer.Write(StringTable5.Lookup(-844711987));
        writer.BeginDictionary();
        writer.WriteKey(StringTable5.Lookup(-845089637));
        writer.Write(appearanceImage.GetReference());
        writer.EndDictionary();
    }

    protected override void Render(AttributeWriter writer) {
        appearanceImage.WriteContent(writer);
    }

    private void AdjustBounds() {
        RectangleF rectangle = GetRectangle();
        // Adds 10 to the right and 2 to the bottom, each capped by the container: with a container
        // 200 wide, a rectangle ending at 195 gets right 200, not 205. Left and top stay as they
        // were.
        float right = rectangle.Right + 10f;
        rectangle = GetRectangle();
        float bottom = rectangle.Bottom + 2f;
        if (bottom > Container.GetHeight()) {
            bottom = Container.GetHeight();
        }
        if (right > Container.GetWidth()) {
            right = Container.GetWidth();
        }
        rectangle = GetRectangle();
        float left = rectangle.Left;
        rectangle = GetRectangle();
        SetRectangle(RectangleF.FromLTRB(left, rectangle.Top, right, bottom));
    }

    private void CreateAppearanceImage() {
        appearanceImage = new EmbeddedImage2(Registry3);
        float width = GetRectangle().Width;
        float height = GetRectangle().Height;
        appearanceImage.SetBounds(new RectangleF(0f, 0f, width, height));
        appearanceImage.SetImageData(RenderAppearanceStream());
    }

    private MemoryStream RenderAppearanceStream() {
        MemoryStream stream = new MemoryStream();
        GraphicsWriter writer = new GraphicsWriter(stream);
        // Clipping to the image bounds cuts off text that is wider than the field.
        FormElement2.WriteClipRectangle(writer, appearanceImage.GetBounds());
        FormElement2.BeginText(writer);
        FormElement2.SetFillColor(writer, textColor);
        FontResource fontResource = SetFont(writer, font);
        // Text begins 2 from the left at y = height - font size - 1; a field 20 high with a
        // 12-size font starts it at y = 7.
        FormElement2.MoveTextPosition(writer, 2f, GetRectangle().Height - font.Size() - 1f);
        FormElement2.SetTextOffset(writer, 0f, 0f);
        string text = selectedIndex == -1 ? string.Empty : options[selectedIndex];
        FormElement2.ShowText(writer, text, fontResource);
        FormElement2.EndText(writer);
        return stream;
    }
}
