/// <summary>
/// Adds one script function to a custom element. It converts three script arguments, asks the
/// element for a value and returns that value wrapped, or null.
/// </summary>
internal sealed class CustomValueMapper : StylePropertyGroupBase<CustomElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990704790);
    }
    protected override void RegisterFunctions(PropertyCollectionBase<CustomElement>.PropertyRegistrar registrar) {
        registrar.AddFunction(ResourceStrings.GetString(990683167), new MethodDelegate<CustomElement, CssValue[], CssValue>(this.InvokeGetCustomValue));
    }
    private CssValue InvokeGetCustomValue(CustomElement element, CssValue[] args) {
        DomNode3 ornamentType = (DomNode3)args[0].GetObject();
        // Convert rounds to int with halves to even (2.5 gives 2, 2.7 gives 3); the ushort cast
        // then keeps the low 16 bits, so 65601 becomes 65 when unchecked.
        ValueCode charCode = (ValueCode)(ushort)((int)System.Convert.ChangeType(args[1].GetObject(), typeof(int)));
        object obj = args[2].GetObject();
        FormInfo value = (object)element.GetCustomValue(ornamentType, charCode, obj) as FormInfo;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
