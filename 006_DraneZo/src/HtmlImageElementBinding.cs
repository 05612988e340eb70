/*
 * Maps an image element's attributes to twelve read-write script properties. DefineAttributes
 * pairs every name with a getter and a setter. The getter reads the element property and passes it
 * to elfy. The setter converts the script value with Convert.ChangeType to the property's own type
 * and assigns it straight to the element. Most targets are strings; height and width are floats,
 * the two spacing values are ints, and the map flag is a bool. Getters and setters keep no state
 * of their own.
 */
using System;

internal sealed class HtmlImageElementBinding : StylePropertyGroupBase<HtmlImageElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return ResourceStrings.yfi(990687701);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri()
    {
        return ResourceStrings.yfi(990690106);
    }

    protected override void DefineAttributes(PropertyCollectionBase<HtmlImageElement>.PropertyRegistrar registrar)
    {
        // Every entry here is ReadWrite with both a getter and a setter. The name entry reuses the
        // same resource-string id as the attribute binding's name entry.
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetName), new PropertySetter<HtmlImageElement, CssValue>(SetName));
        registrar.elgc(ResourceStrings.yfi(990690178), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetAlign), new PropertySetter<HtmlImageElement, CssValue>(SetAlign));
        registrar.elgc(ResourceStrings.yfi(990463528), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetAlt), new PropertySetter<HtmlImageElement, CssValue>(SetAlt));
        registrar.elgc(ResourceStrings.yfi(990505205), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetBorder), new PropertySetter<HtmlImageElement, CssValue>(SetBorder));
        registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetHeight), new PropertySetter<HtmlImageElement, CssValue>(SetHeight));
        registrar.elgc(ResourceStrings.yfi(990690283), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetHspace), new PropertySetter<HtmlImageElement, CssValue>(SetHspace));
        registrar.elgc(ResourceStrings.yfi(990687692), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetIsMap), new PropertySetter<HtmlImageElement, CssValue>(SetIsMap));
        // This inline setter converts and assigns exactly as SetLongDesc does.
        registrar.elgc(ResourceStrings.yfi(990687986), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetLongDesc), new PropertySetter<HtmlImageElement, CssValue>(delegate (HtmlImageElement image, CssValue value)
        {
            image.LongDesc = (string)Convert.ChangeType(value.ajoz(), typeof(string));
            return;
        }
        ));
        registrar.elgc(ResourceStrings.yfi(990431140), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetSrc), new PropertySetter<HtmlImageElement, CssValue>(SetSrc));
        registrar.elgc(ResourceStrings.yfi(990687280), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetUseMap), new PropertySetter<HtmlImageElement, CssValue>(SetUseMap));
        registrar.elgc(ResourceStrings.yfi(990690253), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetVspace), new PropertySetter<HtmlImageElement, CssValue>(SetVspace));
        registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.ReadWrite, new PropertyGetter<HtmlImageElement, CssValue>(GetWidth), new PropertySetter<HtmlImageElement, CssValue>(SetWidth));
    }

    private CssValue GetName(HtmlImageElement image)
    {
        string name_ = image.Name;
        CssValue result = elfy(name_);
        return result;
    }

    private void SetName(HtmlImageElement image, CssValue value)
    {
        image.Name = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetAlign(HtmlImageElement image)
    {
        string align_ = image.Align;
        CssValue result = elfy(align_);
        return result;
    }

    private void SetAlign(HtmlImageElement image, CssValue value)
    {
        image.Align = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetAlt(HtmlImageElement image)
    {
        string alt_ = image.Alt;
        CssValue result = elfy(alt_);
        return result;
    }

    private void SetAlt(HtmlImageElement image, CssValue value)
    {
        image.Alt = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetBorder(HtmlImageElement image)
    {
        string border_ = image.Border;
        CssValue result = elfy(border_);
        return result;
    }

    /// <summary>
    /// Border is kept as a string, so a number from the script is formatted with the current
    /// culture rather than stored as a number.
    /// </summary>
    private void SetBorder(HtmlImageElement image, CssValue value)
    {
        image.Border = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    /// <summary>
    /// Height and width are floats on the element, so elfy receives a float here, while hspace and
    /// vspace pass ints.
    /// </summary>
    private CssValue GetHeight(HtmlImageElement image)
    {
        float height_ = image.Height;
        CssValue result = elfy(height_);
        return result;
    }

    /// <summary>
    /// Conversion to float parses strings with the current culture, so "1.5" throws FormatException
    /// where the comma is the decimal mark. A null value throws InvalidCastException because float
    /// is a value type.
    /// </summary>
    private void SetHeight(HtmlImageElement image, CssValue value)
    {
        image.Height = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetHspace(HtmlImageElement image)
    {
        int hspace_ = image.Hspace;
        CssValue result = elfy(hspace_);
        return result;
    }

    /// <summary>
    /// Conversion to int rounds half to even, so 2.5 stores 2 and 3.5 stores 4. A value outside the
    /// int range throws OverflowException. The same rules apply to SetVspace.
    /// </summary>
    private void SetHspace(HtmlImageElement image, CssValue value)
    {
        image.Hspace = (int)Convert.ChangeType(value.ajoz(), typeof(int));
    }

    private CssValue GetIsMap(HtmlImageElement image)
    {
        bool isMap_ = image.IsMap;
        CssValue result = elfy(isMap_);
        return result;
    }

    /// <summary>
    /// Conversion to bool accepts "True" or "False" in any letter case and maps any nonzero number
    /// to true and zero to false. Any other string throws FormatException.
    /// </summary>
    private void SetIsMap(HtmlImageElement image, CssValue value)
    {
        image.IsMap = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
    }

    private CssValue GetLongDesc(HtmlImageElement image)
    {
        string longDesc_ = image.LongDesc;
        CssValue result = elfy(longDesc_);
        return result;
    }

    private void SetLongDesc(HtmlImageElement image, CssValue value)
    {
        image.LongDesc = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetSrc(HtmlImageElement image)
    {
        string src_ = image.Src;
        CssValue result = elfy(src_);
        return result;
    }

    /// <summary>
    /// Whatever string the script gives is assigned unchanged, and a null script value assigns
    /// null.
    /// </summary>
    private void SetSrc(HtmlImageElement image, CssValue value)
    {
        image.Src = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetUseMap(HtmlImageElement image)
    {
        string useMap_ = image.UseMap;
        CssValue result = elfy(useMap_);
        return result;
    }

    private void SetUseMap(HtmlImageElement image, CssValue value)
    {
        image.UseMap = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetVspace(HtmlImageElement image)
    {
        int vspace_ = image.Vspace;
        CssValue result = elfy(vspace_);
        return result;
    }

    private void SetVspace(HtmlImageElement image, CssValue value)
    {
        image.Vspace = (int)Convert.ChangeType(value.ajoz(), typeof(int));
    }

    private CssValue GetWidth(HtmlImageElement image)
    {
        float width_ = image.Width;
        CssValue result = elfy(width_);
        return result;
    }

    private void SetWidth(HtmlImageElement image, CssValue value)
    {
        image.Width = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }
}
