/// <summary>
/// Lets a script read a marker element's geometry and orientation values and call two methods on
/// it. DefineAttributes gives the registrar six named numeric constants, nine read-only getters and
/// two methods. Each getter reads one element property. It returns null when that property is null;
/// otherwise it wraps the value through CollectionWrapperFactory.eyxp with the context from eeiq()
/// and hands the script the result of eyxn(). The two methods call bptw or bptx on the element and
/// return nothing to the script. The binding keeps no state of its own between calls.
/// </summary>
internal sealed class SvgMarkerElementBinding : StylePropertyGroupBase<SvgMarkerElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return ResourceStrings.yfi(990703396);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri()
    {
        return ResourceStrings.yfi(990675499);
    }

    protected override void DefineAttributes(PropertyCollectionBase<SvgMarkerElement>.PropertyRegistrar registrar)
    {
        // Six constants come first, in two runs of 0, 1 and 2, each under its own resource-string
        // name. So every one of the three numbers is registered under two different names, and
        // each passes through ecta before registration.
        registrar.elge(ResourceStrings.yfi(990703379), ecta(0.0));
        registrar.elge(ResourceStrings.yfi(990703473), ecta(1.0));
        registrar.elge(ResourceStrings.yfi(990703454), ecta(2.0));
        registrar.elge(ResourceStrings.yfi(990703544), ecta(0.0));
        registrar.elge(ResourceStrings.yfi(990703512), ecta(1.0));
        registrar.elge(ResourceStrings.yfi(990703613), ecta(2.0));
        // This inline getter does exactly what GetRefX does: a null property gives the script null
        // rather than a wrapped object.
        registrar.elgc(ResourceStrings.yfi(990703571), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>((SvgMarkerElement element) =>
        {
            FormInfo refX = element.RefX;
            if (refX == null)
            {
                return null;
            }
            return CollectionWrapperFactory.eyxp(refX, eeiq()).eyxn();
        }
        ), null);
        // The null in the last argument means no setter is registered, so each of these names is
        // registered read-only.
        registrar.elgc(ResourceStrings.yfi(990703558), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetRefY), null);
        registrar.elgc(ResourceStrings.yfi(990703561), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetMarkerUnits), null);
        registrar.elgc(ResourceStrings.yfi(990703163), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetMarkerWidth), null);
        registrar.elgc(ResourceStrings.yfi(990703125), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetMarkerHeight), null);
        registrar.elgc(ResourceStrings.yfi(990703104), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetOrientType), null);
        registrar.elgc(ResourceStrings.yfi(990703217), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetOrientAngle), null);
        registrar.elgc(ResourceStrings.yfi(990703203), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetViewBox), null);
        registrar.elgc(ResourceStrings.yfi(990680941), ValueKind.ReadOnly, new PropertyGetter<SvgMarkerElement, CssValue>(GetPreserveAspectRatio), null);
        // elgb registers script-callable methods here; both receive the raw argument array and
        // produce no return value.
        registrar.elgb(ResourceStrings.yfi(990703185), new PropertySetter<SvgMarkerElement, CssValue[]>(SetOrientToAuto));
        registrar.elgb(ResourceStrings.yfi(990703183), new PropertySetter<SvgMarkerElement, CssValue[]>(SetOrientToAngle));
    }

    private CssValue GetRefX(SvgMarkerElement element)
    {
        FormInfo refX = element.RefX;
        if (refX == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(refX, eeiq()).eyxn();
    }

    /// <summary>
    /// Every getter below follows the same path as this one: read the property, return null if it
    /// is null, else wrap it via eyxp with the eeiq() context and return eyxn().
    /// </summary>
    private CssValue GetRefY(SvgMarkerElement element)
    {
        FormInfo refY = element.RefY;
        if (refY == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(refY, eeiq()).eyxn();
    }

    private CssValue GetMarkerUnits(SvgMarkerElement element)
    {
        FormInfo markerUnits = element.MarkerUnits;
        if (markerUnits == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(markerUnits, eeiq()).eyxn();
    }

    private CssValue GetMarkerWidth(SvgMarkerElement element)
    {
        FormInfo markerWidth = element.MarkerWidth;
        if (markerWidth == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(markerWidth, eeiq()).eyxn();
    }

    private CssValue GetMarkerHeight(SvgMarkerElement element)
    {
        FormInfo markerHeight = element.MarkerHeight;
        if (markerHeight == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(markerHeight, eeiq()).eyxn();
    }

    private CssValue GetOrientType(SvgMarkerElement element)
    {
        FormInfo orientType = element.OrientType;
        if (orientType == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(orientType, eeiq()).eyxn();
    }

    private CssValue GetOrientAngle(SvgMarkerElement element)
    {
        FormInfo orientAngle = element.OrientAngle;
        if (orientAngle == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(orientAngle, eeiq()).eyxn();
    }

    private CssValue GetViewBox(SvgMarkerElement element)
    {
        FormInfo viewBox = element.ViewBox;
        if (viewBox == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(viewBox, eeiq()).eyxn();
    }

    private CssValue GetPreserveAspectRatio(SvgMarkerElement element)
    {
        FormInfo preserveAspectRatio = element.PreserveAspectRatio;
        if (preserveAspectRatio == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(preserveAspectRatio, eeiq()).eyxn();
    }

    /// <summary>
    /// The arguments are ignored, so a call with any number of them, including none, only calls
    /// bptw.
    /// </summary>
    private void SetOrientToAuto(SvgMarkerElement element, CssValue[] arguments)
    {
        element.bptw();
    }

    /// <summary>
    /// Needs at least one argument whose aalw() result is a UnitValue. An empty array throws
    /// IndexOutOfRangeException and any other type throws InvalidCastException, in both cases
    /// before the element is changed.
    /// </summary>
    private void SetOrientToAngle(SvgMarkerElement element, CssValue[] arguments)
    {
        UnitValue angle = (UnitValue)arguments[0].aalw();
        element.bptx(angle);
    }
}
