using DraneZo;
using DraneZo.LogicalStructure;
using DraneZo.Tagged;

/// <summary>
/// Holds image settings until Apply, which builds the image paragraph once; Reset later writes its
/// layout attributes back.
/// </summary>
internal sealed class ImageStructureElement : StructureElementWrapper
{
    private Image image;
    private string imageFile;
    private double? dpi;
    private double? fixWidth;
    private double? fixHeight;
    private PositionSettings position;

    internal string GetFile()
    {
        return imageFile;
    }

    internal void SetFile(string file)
    {
        imageFile = file;
    }

    internal double? GetDpi()
    {
        return dpi;
    }

    internal void SetDpi(double? value)
    {
        dpi = value;
    }

    internal double? GetFixWidth()
    {
        return fixWidth;
    }

    internal void SetFixWidth(double? value)
    {
        fixWidth = value;
    }

    internal double? GetFixHeight()
    {
        return fixHeight;
    }

    internal void SetFixHeight(double? value)
    {
        fixHeight = value;
    }

    internal override void Apply()
    {
        if (!string.IsNullOrEmpty(GetFile()))
        {
            image = new Image();
            image.File = GetFile();
            if (GetDpi().HasValue)
            {
                // 72 points per inch, adjusted by the page resolution scaling factor. Example: 144
                // dpi at factor 1 gives a scale of 0.5.
                double scale = 72d;
                if (Owner.GetDocument().GetOptions().GetRenderingOptions().PageSettings.GetResolution().GetScaling() != null)
                {
                    scale *= Owner.GetDocument().GetOptions().GetRenderingOptions().PageSettings.GetResolution().GetScaling().GetFactor();
                }
                image.ImageScale = scale / GetDpi().Value;
            }
            else if (GetFixWidth().HasValue)
            {
                if (GetFixHeight().HasValue)
                {
                    image.FixWidth = GetFixWidth().Value;
                    image.FixHeight = GetFixHeight().Value;
                }
            }

            if (GetPosition() != null)
            {
                image.HorizontalAlignment = GetPosition().HorizontalAlignment;
                image.Margin = GetPosition().Margin;
                image.VerticalAlignment = GetPosition().VerticalAlignment;
                image.IsFirstParagraphInColumn = GetPosition().IsFirstParagraphInColumn;
                image.IsKeptWithNext = GetPosition().IsKeptWithNext;
                image.IsInNewPage = GetPosition().IsInNewPage;
                image.IsInLineParagraph = GetPosition().IsInLineParagraph;
            }

            if (Owner.GetStructureElement() != null)
            {
                StructureAttributes layout = Owner.GetStructureElement().Attributes.GetAttributes(AttributeOwnerStandard.Layout);
                StructureAttribute placement = new StructureAttribute(AttributeKey.Placement);
                placement.SetNameValue(AttributeName.Placement_Block);
                layout.SetAttribute(placement);
            }

            image.SetMcid(Owner.MCID);
            Owner.GetParagraphs().Add(image);
            // Clearing the file stops a second Apply from adding the same image again; HasContent
            // stays true through the image field.
            SetFile(null);
        }
    }

    internal override void Reset()
    {
        // Runs only after Apply has built an image, so its bounding box is available for the BBox
        // attribute.
        if (image != null)
        {
            if (Owner.GetStructureElement() != null)
            {
                StructureAttributes layout = Owner.GetStructureElement().Attributes.GetAttributes(AttributeOwnerStandard.Layout);
                StructureAttribute boundingBox = new StructureAttribute(AttributeKey.BBox);
                StructureAttribute width = new StructureAttribute(AttributeKey.Width);
                StructureAttribute height = new StructureAttribute(AttributeKey.Height);
                boundingBox.SetRectangleValue(image.GetBoundingBox());
                width.SetNameValue(AttributeName.Width_Auto);
                height.SetNameValue(AttributeName.Height_Auto);
                layout.SetAttribute(boundingBox);
                layout.SetAttribute(width);
                layout.SetAttribute(height);
            }
            image = null;
        }
    }

    internal override void AddLink(Hyperlink link)
    {
        // Links given before Apply or after Reset are ignored.
        if (image != null)
        {
            image.Hyperlink = link;
        }
    }

    internal override bool HasContent
    {
        get
        {
            if (!string.IsNullOrEmpty(GetFile()))
            {
                return true;
            }
            return image != null;
        }
    }

    public PositionSettings GetPosition()
    {
        return position;
    }

    public void SetPosition(PositionSettings value)
    {
        position = value;
    }
}
