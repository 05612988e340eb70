/*
 * A style declaration tied to one element that fills in missing values on demand. GetValue returns
 * a stored entry when one exists. Otherwise it resolves the property grammar's initial value
 * against the element, stores the result with SetEntryWithFlags, and returns it, so later calls
 * for that id find the entry. The constructor registers this object as the element's default
 * style.
 */
using System.Runtime.CompilerServices;

internal sealed class ElementValueResolver : CssStyleDeclaration {
    private readonly Element6 element;
    public ElementValueResolver(Element6 element) : base((ParseContext)(object)((CreationContext)(object)element.OwnerDocument.Context).gqxu()) {
        this.element = element;
        ((ObjectCast)(object)AttributeAccessor.cudz(element)).SetDefaultStyle(this);
    }
    public override CssValue GetValue(int id) {
        ElementRecord entry = GetEntry(id);
        if (entry != null) {
            return entry.bbdo();
        }
        ErrorFactory grammar = dtid.eafu(id);
        CssValue value = grammar.ResolveComputedValue(element, dtid, DataType2.Unknown, this, grammar.GetInitialValue(), id);
        SetEntryWithFlags(id, value, false, true);
        return value;
    }
}
