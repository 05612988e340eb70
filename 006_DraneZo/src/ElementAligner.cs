/// <summary>
/// Lays out the target of a layout element and copies the element's values onto it. Text containers
/// are re-flowed by LayoutEngine.afte and measured for an offset, and other targets go through
/// ElementPainter.fwia.
/// </summary>
internal sealed class ElementAligner {
    public static void ArrangeElement(LayoutContext context, LayoutElement element) {
        if (element == null) {
            return;
        }
        LayoutElement target = element.__n799acf03babd0db58400997c();
        if (target != null) {
            // If the target's value is not ElementAlignment.bjnh, its child replaces it as the
            // target and is attached to the element, and all later steps act on that child.
            if (target.__n1e4c3298b00bfb99a14ea37a() != ElementAlignment.bjnh) {
                LayoutElement child = target.__nbf0a3369dfd2a9bdefd2cb57();
                element.__n33c02fa60e107ab71e4558f9(child);
                target = child;
            }
            LayoutHelper.bzwa(target, element);
            System.Nullable<float> offset = default(System.Nullable<float>);
            if (target is TextContainer) {
                TextContainer container = target as TextContainer;
                RowBuilder builder = new RowBuilder();
                builder.gces(container);
                if (container.__naa8cf634069a607a3ab71723() == null) {
                    container.__n1ab8c457ce1dfd80f930997f(new System.Collections.Generic.List<ChildElement>());
                }
                // Layout runs on a copy of the children, and the returned list and values then
                // overwrite the container's own.
                LayoutResult layout = LayoutEngine.afte(System.Linq.Enumerable.ToList(container.__naa8cf634069a607a3ab71723()), container.__nc397cc29a98e56dc8088b716(), context, ElementAlignment.bjnh, container.__nbad9648e4dbca1903afb62ec());
                container.__n6c182a3614259115a16854a7(layout.ctxv());
                container.__n1ab8c457ce1dfd80f930997f(layout.ctyh());
                container.__n573da77449d60e49c94ce323((ElementAlignment)layout.ctyb());
                container.__n08aa8bbfaa1dd31721eb86e1((ElementAlignment)layout.ctyd());
                container.__n2a47f77cc324d873325404b5(new System.Nullable<float>(layout.ctyf()));
                offset = LayoutMeasurer.fnbt(element, new ElementFlag[]{(ElementFlag)11});
            } else {
                ElementPainter.fwia(target);
            }
            // Example: a measured offset of 12 and a target value of 5 set 7. With no offset, a
            // zero offset or a non-text target, the element's own value is used instead.
            if (target is TextContainer && offset.HasValue && offset.Value != 0f) {
                target.__n18fbf097c31a96b4a17bf3e1((ElementAlignment)(offset.Value - target.__n40c98f8327d0d297027cd440().Value));
            } else {
                target.__n18fbf097c31a96b4a17bf3e1(element.__n9c67389207f0aebdedca81f7());
            }
            target.__nc0ef437a7c242dda404b3dd0(element.__n1b1a172563d72290f8856b66());
            // A zero flag byte subtracts __naa69367e87d35a08fcf9ed90 from the target value and
            // stops there. Otherwise the element's addend is added, plus a further correction for
            // text containers.
            if ((byte)element.__nc397cc29a98e56dc8088b716().awid() == 0) {
                target.__nc0ef437a7c242dda404b3dd0(target.__n1e4c3298b00bfb99a14ea37a() - target.__naa69367e87d35a08fcf9ed90());
                return;
            }
            target.__nc0ef437a7c242dda404b3dd0(target.__n1e4c3298b00bfb99a14ea37a() + element.__ne7c007186c1c55957b7fff75());
            if (target is TextContainer) {
                target.__nc0ef437a7c242dda404b3dd0(target.__n1e4c3298b00bfb99a14ea37a() + (target.__naa69367e87d35a08fcf9ed90() - target.__n95e6add060078b93c7aa7bb8()));
            }
        }
    }
}
