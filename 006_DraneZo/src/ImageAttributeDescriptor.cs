/// <summary>
/// Binds an image element under a tag name and namespace taken from the string table, and exposes
/// its preserve-aspect-ratio and href nodes as two read-only properties. Each getter returns null
/// when its node is absent. Otherwise it converts the node through ValueConverter using the result
/// of bybm().
/// </summary>
internal sealed class ImageAttributeDescriptor : BindingBase<ImageElement2>
{
    [global::System.Runtime.CompilerServices.SpecialName]
    public override string TagName()
    {
        return StringTable.xmn(-74620453);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri()
    {
        return StringTable.xmn(-74615675);
    }

    protected override void RegisterProperties(BindingContext<ImageElement2>.PropertyBuilder that)
    {
        // Passing null as the setter, together with ValueKind.Read, leaves both properties without
        // write access.
        that.fazh(StringTable.xmn(-74620477), ValueKind.Read, this.GetPreserveAspectRatio, null);
        that.fazh(StringTable.xmn(-74943696), ValueKind.Read, this.GetHref, null);
    }

    private BindingValue GetPreserveAspectRatio(ImageElement2 that)
    {
        DomNode2 value = that.PreserveAspectRatio;
        {
            // A missing node yields a null binding value instead of a converted one.
            if (value == null)
            {
                return null;
            }
            return ValueConverter.cill(value, bybm()).cilj();
        }
    }

    private BindingValue GetHref(ImageElement2 that)
    {
        DomNode2 value = that.Href;
        {
            if (value == null)
            {
                return null;
            }
            return ValueConverter.cill(value, bybm()).cilj();
        }
    }
}
