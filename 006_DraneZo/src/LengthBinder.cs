/*
 * Script-visible animated length wrapper: CloneWith builds a new instance from a value and a
 * transform, and ToString hands text output to the shared serializer registry.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedLength")]
[Scope(ElementKind.Interface)]
internal sealed partial class LengthBinder : AnimatedValue<LengthValue> {
    internal override object CloneWith(LengthValue value, Func<LengthValue, LengthValue> transform)
    {
        return new LengthBinder(value, transform);
    }

    public override string ToString()
    {
        LengthBinder obj = this;
        return SerializerRegistry.Serialize<LengthBinder>(obj);
    }
}
