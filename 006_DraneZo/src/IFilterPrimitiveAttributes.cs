/*
 * Exposes to script, under the name SVGFilterPrimitiveStandardAttributes, the read-only x, y,
 * width and height lengths of a filter primitive, along with its result value.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[ScriptName("SVGFilterPrimitiveStandardAttributes")]
[Flags2(DispatchKind.All)]
internal interface IFilterPrimitiveAttributes {

    [ScriptName("x")]
    SvgAnimatedLength X {
        get;
    }
    [ScriptName("y")]
    SvgAnimatedLength Y {
        get;
    }
    [ScriptName("width")]
    SvgAnimatedLength Width {
        get;
    }
    [ScriptName("height")]
    SvgAnimatedLength Height {
        get;
    }
    [ScriptName("result")]
    alf Result {
        get;
    }
}
