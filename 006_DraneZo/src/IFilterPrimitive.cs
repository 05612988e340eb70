/// <summary>
/// Read-only SVGFilterPrimitiveStandardAttributes surface. Its x, y, width and height are hzl
/// values and its result is a LinkTarget, each a getter under its script name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("SVGFilterPrimitiveStandardAttributes")]
[Exposure(ExposureLevel.All)]
internal interface IFilterPrimitive {
    [DomName("x")]
    hzl X {
        get;
    }

    [DomName("y")]
    hzl Y {
        get;
    }

    [DomName("width")]
    hzl Width {
        get;
    }

    [DomName("height")]
    hzl Height {
        get;
    }

    [DomName("result")]
    LinkTarget Result {
        get;
    }
}
