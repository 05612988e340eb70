/*
 * Script mixin bound as SVGFilterPrimitiveStandardAttributes that exposes read-only x, y, width,
 * height and result, as SVG filter primitives define them.
 */
#region Types

[System.Runtime.InteropServices.ComVisible(true), ComVisible, BindingName("SVGFilterPrimitiveStandardAttributes"), ElementType(ElementKind.Mixin)]
internal interface ISvgFilterPrimitiveAttributes
{
    [BindingName("x")] ou X{get;
}
    [BindingName("y")] ou Y{get;
}
    [BindingName("width")] ou Width{get;
}
    [BindingName("height")] ou Height{get;
}
    [BindingName("result")] llm Result{get;
}
}

#endregion
