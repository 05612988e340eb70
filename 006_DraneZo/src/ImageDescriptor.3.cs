/// <summary>
/// Binds an image element for scripts as six read-only properties: X, Y, width, height,
/// aspect-ratio setting and href. Each getter reads the matching ImageElement member and returns
/// null when it is null. Otherwise it converts the reference through ValueConverter with this
/// binding's context. No setter delegates are given.
/// </summary>
internal sealed class ImageDescriptor : ElementBinding<ImageElement> {
    public ImageDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880871619);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        // Uses the same string key that ConditionalProcessingDescriptor returns as its descriptor
        // name.
        return StringTable.GetString(-880874744);
    }
    protected override void DefineProperties(AttributeRegistry<ImageElement>.Builder builder) {
        // The keys for X and Y are the same ones LineCoordinatesDescriptor uses for its X and Y
        // properties.
        builder.DefineProperty(StringTable.GetString(-881148683), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(GetX), (System.Action<ImageElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881148712), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(GetY), (System.Action<ImageElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881162750), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(GetWidth), (System.Action<ImageElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881163022), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(GetHeight), (System.Action<ImageElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-880870980), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(GetPreserveAspectRatio), (System.Action<ImageElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881073038), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(GetHref), (System.Action<ImageElement, ScriptValue2>)null);
    }
    /// <summary>
    /// Converts on every read rather than caching, so if the element's X reference changes, the
    /// next access shows the new one.
    /// </summary>
    private ScriptValue2 GetX(ImageElement image) {
        ElementReference x = image.X;
        if (x == null) {
            return null;
        }
        return ValueConverter.Create(x, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetY(ImageElement image) {
        ElementReference y = image.Y;
        if (y == null) {
            return null;
        }
        return ValueConverter.Create(y, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetWidth(ImageElement image) {
        ElementReference width = image.Width;
        if (width == null) {
            return null;
        }
        return ValueConverter.Create(width, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetHeight(ImageElement image) {
        ElementReference height = image.Height;
        if (height == null) {
            return null;
        }
        return ValueConverter.Create(height, GetBindingContext()).ToScriptValue();
    }
    /// <summary>
    /// The aspect-ratio object is converted as a reference, like the lengths; it is not turned into
    /// a string or number here.
    /// </summary>
    private ScriptValue2 GetPreserveAspectRatio(ImageElement image) {
        ElementReference aspectRatio = image.PreserveAspectRatio;
        if (aspectRatio == null) {
            return null;
        }
        return ValueConverter.Create(aspectRatio, GetBindingContext()).ToScriptValue();
    }
    /// <summary>
    /// A null Href gives the script null, not an empty string.
    /// </summary>
    private ScriptValue2 GetHref(ImageElement image) {
        ElementReference href = image.Href;
        if (href == null) {
            return null;
        }
        return ValueConverter.Create(href, GetBindingContext()).ToScriptValue();
    }
}
