/// <summary>
/// Text block for an annotation. It is built once from the parent item on first draw, then resized
/// and restyled on every draw.
/// </summary>
internal class TextElement3 : ParagraphLayout4
{
    private bool initialized;

    private TextBlock textBlock;

    private float opacity;

    private EnumNameParser.EdgeSide edgeSide;

    public TextBlock GetLayout()
    {
        return this.textBlock;
    }

    /// <summary>
    /// Walks up the parents, starting with the element itself. It returns null when no text box is
    /// found before the root.
    /// </summary>
    internal static TextBoxShape FindAncestor(ElementBase8 element)
    {
        if (element == null)
        {
            return null;
        }

        TextBoxShape textBox;
        if ((textBox = element as TextBoxShape) != null)
        {
            return textBox;
        }

        return FindAncestor(element.GetParent());
    }

    internal override ConfigNode ParentNode()
    {
        return new TextElement3();
    }

    internal static string GetTypeName()
    {
        return StringDecoder2.GetString(1581078678);
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetTypeName();
    }

    /// <summary>
    /// Takes the font and alignment from the first text block, nested two levels down in the
    /// content. Returns false at the first missing level so the caller can build a font.
    /// </summary>
    private bool TryApplyFont(StyledElement3 container)
    {
        if (container == null || container.GetChildCount() == 0)
        {
            return false;
        }

        StyledElement3 first;
        if ((first = container[0] as StyledElement3) == null || first.GetChildCount() == 0)
        {
            return false;
        }

        TextBlock2 source;
        if ((source = first[0] as TextBlock2) == null)
        {
            return false;
        }

        textBlock.SetFont(source.GetFont());
        textBlock.SetAlignment(source.GetTransform());
        return true;
    }

    public override void DrawImageAt(StyledElement3 state, StyledElement3 content, ContentWriter7 writer, System.Drawing.PointF position, System.Drawing.SizeF size)
    {
        ReportItem parent = GetParentContainer() as ReportItem;
        SettingsReader settings = null;
        // Setup runs only once, even when there is no parent. In that case textBlock stays null
        // and only the state or content is written.
        if (!initialized)
        {
            if (parent != null)
            {
                textBlock = new TextBlock(System.Drawing.PointF.Empty, parent.GetDisplayPath(), System.Drawing.Size.Empty, false);
                textBlock.SetText(lastDisplayedText);
                textBlock.SetVisible2(!IsLocked());
                settings = parent.FindChild(SettingsReader.GetDisplayName()) as SettingsReader;
                // A zero value here means unset, and it is later replaced from the font.
                opacity = settings?.GetLeftMargin() ?? 0f;
                ReportErrorState((SchemaDescriptor)parent.FindChild(SchemaDescriptor.GetName11()), textBlock);
            }

            initialized = true;
        }

        if (textBlock != null)
        {
            if (!TryApplyFont(content))
            {
                textBlock.SetFont(CreateStyledFont(textBlock != null ? textBlock.GetText() : string.Empty));
            }

            textBlock.SetIsHighlighted((bool)FindItem(StringDecoder2.GetString(1581143005)).ekhe());
            float scale = 0f;
            if (parent != null)
            {
                scale = (float)parent.FindItem(StringDecoder2.GetString(1580455751)).ekhe();
            }

            // The last argument tells the bounds computation whether any content is present.
            System.Drawing.RectangleF rectangleF = GetOutlineBounds(writer, position, size, scale, content == null);
            textBlock.SetSize(rectangleF.Size);
            textBlock.SetPosition(rectangleF.Location);
            textBlock.SetContainer(content);
            // Only a zero value is replaced, so a value taken from the settings is kept across
            // draws.
            if (opacity.Equals(0f) && textBlock.GetFont() != null)
            {
                opacity = textBlock.GetFont().foah();
            }

            textBlock.SetOpacity(opacity);
            textBlock.SetScale(scale);
            ReportHorizontalAlignment(settings, textBlock);
            ReportVerticalAlignment(settings, textBlock);
            writer.AddClipElement(textBlock);
        }

        writer.AddStateElement(state);
        // Without a text block the raw content is written in its place, after the state.
        if (textBlock == null && content != null)
        {
            writer.AddStateElement(content);
        }
    }

    internal override string[] GetChildNames()
    {
        return new string[4]
        {
            DrawingElement2.GetTypeName(), VersionReader.GetDisplayName(), CharacterTable.byvy(), MeasurementProvider.GetTitle()
        };
    }
}
