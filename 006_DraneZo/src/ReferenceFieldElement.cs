/*
 * Validation rule that turns the context's anchors into element bindings. With no anchors, it
 * binds the body with the rule's message. Otherwise it checks only the first anchor, binding it
 * when its tab index is -1, so the result holds zero to two bindings.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ReferenceFieldElement : NamedProvider, IValidationRule {
    public ReferenceFieldElement() : base(StringTable5.Lookup(-844759147), StringTable5.Lookup(-844759140)) {
        SetMessage(StringTable5.Lookup(-844759128));
        SetAliases(new string[]{
            StringTable5.Lookup(-844883722)
        });
    }

    internal override IList<ElementBinding> GetItems(Context4 context) {
        List<ElementBinding> result = new List<ElementBinding>();
        if (!System.Linq.Enumerable.Any<Element6>(context.Anchors)) {
            result.Add(new ElementBinding(this, GetMessage(), new ObjectKindWrapper(context.Body)));
        } else {
            FontLinkEntry anchor = (context.Anchors[0] as FontLinkEntry);
            HtmlElement parent = (anchor.ParentElement as HtmlElement);
            if (anchor.TabIndex == -1) {
                result.Add(new ElementBinding(this, StringTable5.Lookup(-844759140), new ObjectKindWrapper(anchor)));
            }
            // At most one focusability binding is added: on the anchor when it is focusable, or
            // else on its HTML parent when that is focusable.
            if (FontIdentity2.IsFocusable(anchor)) {
                result.Add(new ElementBinding(this, StringTable5.Lookup(-844761088), new ObjectKindWrapper(anchor)));
            } else if (parent != null && FontIdentity2.IsFocusable(parent)) {
                result.Add(new ElementBinding(this, StringTable5.Lookup(-844761088), new ObjectKindWrapper(parent)));
            }
        }
        return result;
    }
}
