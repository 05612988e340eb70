/// <summary>
/// Exposes a text-path element to scripts as three numeric constants, two read-only properties and
/// two functions. Property reads return null for an absent value and otherwise wrap it with the
/// current context. The two functions ignore their arguments and return a count or a length that
/// the element computes.
/// </summary>
internal sealed class TextPathMapper : StylePropertyGroupBase<TextPathElement2> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990707084);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return ResourceStrings.GetString(990676689);
    }
    protected override void RegisterProperties(PropertyCollectionBase<TextPathElement2>.PropertyRegistrar registrar) {
        // Fixed constants 0, 1 and 2, registered before the properties and functions.
        registrar.AddConstant(ResourceStrings.GetString(990707168), this.CreateConstant(0.0));
        registrar.AddConstant(ResourceStrings.GetString(990707163), this.CreateConstant(1.0));
        registrar.AddConstant(ResourceStrings.GetString(990706750), this.CreateConstant(2.0));
        // Inline lambda with the same null-then-wrap path as GetLengthAdjust.
        registrar.AddProperty(ResourceStrings.GetString(990706714), ValueKind.ReadOnly, new PropertyGetter<TextPathElement2, CssValue>((TextPathElement2 x) =>
        {
            FormInfo value = x.TextLength;
            if (value == null)
            {
                return null;
            }
            return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
        }), (PropertySetter<TextPathElement2, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990706699), ValueKind.ReadOnly, new PropertyGetter<TextPathElement2, CssValue>(this.GetLengthAdjust), (PropertySetter<TextPathElement2, CssValue>)null);
        // Function entries receive the script's argument array, but neither function here reads
        // it, so any arguments passed are ignored.
        registrar.AddFunction(ResourceStrings.GetString(990706790), new MethodDelegate<TextPathElement2, CssValue[], CssValue>(this.InvokeGetNumberOfChars));
        registrar.AddFunction(ResourceStrings.GetString(990706781), new MethodDelegate<TextPathElement2, CssValue[], CssValue>((TextPathElement2 element, CssValue[] args) =>
        {
            // The float length is boxed to object before CreateValue, as is the char count in
            // InvokeGetNumberOfChars.
            float length = element.GetComputedTextLength();
            return this.CreateValue((object)length);
        }));
    }
    private CssValue GetTextLength(TextPathElement2 element) {
        FormInfo value = element.TextLength;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    /// <summary>
    /// Returns null before GetContext is called when the element has no value; otherwise it returns
    /// the wrapper's CSS value.
    /// </summary>
    private CssValue GetLengthAdjust(TextPathElement2 element) {
        FormInfo value = element.LengthAdjust;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue InvokeGetNumberOfChars(TextPathElement2 element, CssValue[] args) {
        return this.CreateValue((object)element.GetNumberOfChars());
    }
    private CssValue InvokeGetComputedTextLength(TextPathElement2 element, CssValue[] args) {
        return this.CreateValue((object)element.GetComputedTextLength());
    }
}
