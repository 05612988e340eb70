/// <summary>
/// Holds three optional attributes, text data and X and Y spacing, set either by name through
/// SetAttribute or by the plain setters. ApplyText converts them to integer arrays with
/// AttributeBase.eoix, turns the text codes into chars and passes all three to the context cast to
/// IBitmapReader. WriteAttributes writes each field and then code 169, the same code that Name
/// resolves through eoii.
/// </summary>
internal sealed class TextDataSpacing : AttributeBase
{
    private Attribute2 textData;

    private Attribute2 xSpacing;

    private Attribute2 ySpacing;

    public override void ApplyText(IWriterContext context)
    {
        // Without text data nothing is passed to the context, even when spacing attributes are
        // set.
        if (this.textData != null)
        {
            int[] array;
            array = AttributeBase.eoix(this.textData);
            char[] array2;
            array2 = new char[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // In the default unchecked context each int keeps only its low 16 bits, e.g. 65
                // and 65601 both become 'A'.
                array2[i] = (char)array[i];
            }
            int[] array3;
            array3 = null;
            // An absent spacing attribute is passed on as a null array rather than an empty one.
            if (this.xSpacing != null)
            {
                array3 = AttributeBase.eoix(this.xSpacing);
            }
            int[] array4;
            array4 = null;
            if (this.ySpacing != null)
            {
                array4 = AttributeBase.eoix(this.ySpacing);
            }
            ((IBitmapReader)context).__na17cadb11b52c5497bcb1958(array2, array3, array4, true);
        }
    }

    public override string Name()
    {
        return AttributeBase.eoii(169);
    }

    public override void WriteAttributes(AttributeWriter2 writer)
    {
        // eoij receives all three fields, null ones included, before gnhs(169) is called.
        AttributeBase.eoij(this.textData, writer);
        AttributeBase.eoij(this.xSpacing, writer);
        AttributeBase.eoij(this.ySpacing, writer);
        writer.gnhs(169);
    }

    protected internal override void SetAttribute(Attribute2 attribute)
    {
        // Attributes with other names are ignored, and a repeated name replaces the earlier
        // attribute.
        if (attribute.ctep() == global::Aspose.Pcl.Creader.Attr.AttrName.TextData)
        {
            this.textData = attribute;
            return;
        }
        if (attribute.ctep() == global::Aspose.Pcl.Creader.Attr.AttrName.XSpacingData)
        {
            this.xSpacing = attribute;
            return;
        }
        if (attribute.ctep() == global::Aspose.Pcl.Creader.Attr.AttrName.YSpacingData)
        {
            this.ySpacing = attribute;
        }
    }

    public Attribute2 GetTextData()
    {
        Attribute2 result;
        result = this.textData;
        return result;
    }

    public void SetTextData(Attribute2 value)
    {
        this.textData = value;
    }

    public Attribute2 GetXSpacing()
    {
        Attribute2 result;
        result = this.xSpacing;
        return result;
    }

    public void SetXSpacing(Attribute2 value)
    {
        this.xSpacing = value;
    }

    public Attribute2 GetYSpacing()
    {
        Attribute2 result;
        result = this.ySpacing;
        return result;
    }

    public void SetYSpacing(Attribute2 value)
    {
        this.ySpacing = value;
    }
}
