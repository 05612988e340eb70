/// <summary>
/// Emits link output for an element. BeginElement always pushes an Anchor state onto the emit
/// context. When an href exists, it writes an opening string, then the href, resolved through the
/// context's URL resolver if one is present. It may then write one more attribute, and finally
/// writes a closing string. EndElement pops that state, so every BeginElement needs its matching
/// EndElement, even without an href.
/// </summary>
internal sealed class HtmlNodeWriter : CommandBase5 {
    public override bool BeginElement(Element6 element, EmitContext context) {
        context.PushState(GroupKind.Anchor);
        if (AttributeAccessor.HasAttribute(element, AttributeNames.AttributeKeyTable.Href)) {
            context.GetPool().Write(context, StringTable5.Lookup(-845068387));
            if (context.GetInfo().HasUrlResolver()) {
                context.GetPool().Write(context, StringTable5.Lookup(-845068484), new object[]{context.GetInfo().GetUrlResolver().Resolve(AttributeAccessor.GetAttribute(element, AttributeNames.AttributeKeyTable.Href))});
            } else {
                context.GetPool().Write(context, StringTable5.Lookup(-845068484), new object[]{AttributeAccessor.GetAttribute(element, AttributeNames.AttributeKeyTable.Href)});
            }
            if (element.HasAttribute(StringTable5.Lookup(-845068381))) {
                // The root flag is cleared only while this attribute is written, then restored, so
                // later output sees the original value.
                bool isRoot = context.GetIsRoot();
                context.SetIsRoot(false);
                context.GetPool().Write(context, StringTable5.Lookup(-845068351), new object[]{element.GetAttribute(StringTable5.Lookup(-845068381))});
                context.SetIsRoot(isRoot);
            }
            context.GetPool().Write(context, StringTable5.Lookup(-844758521));
        }
        return false;
    }
    public override bool EndElement(Element6 element, EmitContext context) {
        context.PopAndRelease();
        return false;
    }
    public override bool IsContainer {
        get {
            return true;
        }
    }
    public override NodeFlags Flags {
        get {
            return NodeFlags.Link;
        }
    }
    public override MarkValue Mark {
        get {
            return MarkValue.Start;
        }
    }
}
