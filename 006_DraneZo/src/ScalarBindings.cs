/*
 * Exposes the six float fields of a Location and seven of its operations to a script-facing
 * property layer, under names looked up from ResourceStrings. RegisterProperties is the entry
 * point: the base class hands it a registrar, and each entry pairs a name with a getter and
 * setter, or with an invoker, defined below. Getters pass the field through ToCssValue, and
 * setters convert incoming values to float with Convert.ChangeType. Every operation unpacks its
 * arguments by position, calls the matching Location method and wraps any FormInfo result through
 * CollectionWrapperFactory with the current context.
 */
using System;

internal sealed class ScalarBindings : StylePropertyGroupBase<Location>
{
    /// <summary>
    /// The name is looked up by numeric id on every call rather than held in a field.
    /// </summary>
    public override string GetTagName() {
        return ResourceStrings.GetString(990703354);
    }

    /// <summary>
    /// All six fields are registered as ReadWrite, so each needs both a getter and a setter
    /// delegate, while the seven methods share one signature that takes the script arguments as a
    /// CssValue array and returns a CssValue. Each delegate binds directly to a private method
    /// group, so an entry added here needs a matching handler below.
    /// </summary>
    protected override void RegisterProperties(PropertyCollectionBase<Location>.PropertyRegistrar registrar)
    {
        registrar.AddProperty(ResourceStrings.GetString(990386582), ValueKind.ReadWrite, new PropertyGetter<Location, CssValue>(GetA), new PropertySetter<Location, CssValue>(SetA));
        registrar.AddProperty(ResourceStrings.GetString(990427740), ValueKind.ReadWrite, new PropertyGetter<Location, CssValue>(GetB), new PropertySetter<Location, CssValue>(SetB));
        registrar.AddProperty(ResourceStrings.GetString(990386410), ValueKind.ReadWrite, new PropertyGetter<Location, CssValue>(GetC), new PropertySetter<Location, CssValue>(SetC));
        registrar.AddProperty(ResourceStrings.GetString(990386046), ValueKind.ReadWrite, new PropertyGetter<Location, CssValue>(GetD), new PropertySetter<Location, CssValue>(SetD));
        registrar.AddProperty(ResourceStrings.GetString(990386160), ValueKind.ReadWrite, new PropertyGetter<Location, CssValue>(GetE), new PropertySetter<Location, CssValue>(SetE));
        registrar.AddProperty(ResourceStrings.GetString(990385733), ValueKind.ReadWrite, new PropertyGetter<Location, CssValue>(GetF), new PropertySetter<Location, CssValue>(SetF));
        // Operations are registered after the fields; each invoker reads only the argument
        // positions it needs, so extra arguments are ignored and missing ones raise
        // IndexOutOfRangeException when the array is indexed.
        registrar.AddMethod(ResourceStrings.GetString(990385663), new MethodDelegate<Location, CssValue[], CssValue>(InvokeMultiply));
        registrar.AddMethod(ResourceStrings.GetString(990490745), new MethodDelegate<Location, CssValue[], CssValue>(InvokeTranslate));
        registrar.AddMethod(ResourceStrings.GetString(990492756), new MethodDelegate<Location, CssValue[], CssValue>(InvokeScale));
        registrar.AddMethod(ResourceStrings.GetString(990703338), new MethodDelegate<Location, CssValue[], CssValue>(InvokeScaleNonUniform));
        registrar.AddMethod(ResourceStrings.GetString(990492677), new MethodDelegate<Location, CssValue[], CssValue>(InvokeRotate));
        registrar.AddMethod(ResourceStrings.GetString(990703296), new MethodDelegate<Location, CssValue[], CssValue>(InvokeSkewX));
        registrar.AddMethod(ResourceStrings.GetString(990702900), new MethodDelegate<Location, CssValue[], CssValue>(InvokeSkewY));
    }

    private CssValue GetA(Location location) {
        return ToCssValue(location.A);
    }

    /// <summary>
    /// Convert.ChangeType parses text with the current culture, throws FormatException on text it
    /// cannot parse, and throws InvalidCastException when ToObject yields null or an object that is
    /// not convertible; a double argument is rounded to the nearest float. SetB through SetF follow
    /// the same rules.
    /// </summary>
    private void SetA(Location location, CssValue value) {
        location.A = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
    }

    private CssValue GetB(Location location) {
        return ToCssValue(location.B);
    }

    private void SetB(Location location, CssValue value) {
        location.B = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
    }

    private CssValue GetC(Location location) {
        return ToCssValue(location.C);
    }

    private void SetC(Location location, CssValue value) {
        location.C = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
    }

    private CssValue GetD(Location location) {
        return ToCssValue(location.D);
    }

    private void SetD(Location location, CssValue value) {
        location.D = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
    }

    private CssValue GetE(Location location) {
        return ToCssValue(location.E);
    }

    private void SetE(Location location, CssValue value) {
        location.E = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
    }

    private CssValue GetF(Location location) {
        return ToCssValue(location.F);
    }

    private void SetF(Location location, CssValue value) {
        location.F = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
    }

    /// <summary>
    /// The first argument must unwrap to a Location or the cast throws InvalidCastException; a null
    /// unwrap passes null straight to Multiply.
    /// </summary>
    private CssValue InvokeMultiply(Location location, CssValue[] args) {
        Location other = (Location)args[0].Unwrap();
        FormInfo result = location.Multiply(other);
        // A null result from the Location operation is returned as null instead of being wrapped,
        // and every other invoker below follows the same rule.
        if (result == null) {
            return null;
        }
        // The result is wrapped with whatever GetContext() returns at the moment of the call, and
        // GetValue() then yields the CssValue handed back to the script.
        return CollectionWrapperFactory.Create(result, GetContext()).GetValue();
    }

    /// <summary>
    /// Arguments are read by position, args[0] as x and args[1] as y, and unlike the setters, each
    /// value comes from Unwrap rather than ToObject before conversion.
    /// </summary>
    private CssValue InvokeTranslate(Location location, CssValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        FormInfo result = location.Translate(x, y);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetContext()).GetValue();
    }

    private CssValue InvokeScale(Location location, CssValue[] args) {
        float factor = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        FormInfo result = location.Scale(factor);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetContext()).GetValue();
    }

    /// <summary>
    /// Two independent factors are read, args[0] for x and args[1] for y, where InvokeScale applies
    /// a single factor taken from args[0].
    /// </summary>
    private CssValue InvokeScaleNonUniform(Location location, CssValue[] args) {
        float factorX = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float factorY = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        FormInfo result = location.ScaleNonUniform(factorX, factorY);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetContext()).GetValue();
    }

    /// <summary>
    /// The angle is handed to Rotate exactly as converted; this layer applies no unit conversion,
    /// and the same holds for SkewX and SkewY.
    /// </summary>
    private CssValue InvokeRotate(Location location, CssValue[] args) {
        float angle = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        FormInfo result = location.Rotate(angle);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetContext()).GetValue();
    }

    private CssValue InvokeSkewX(Location location, CssValue[] args) {
        float angle = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        FormInfo result = location.SkewX(angle);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetContext()).GetValue();
    }

    private CssValue InvokeSkewY(Location location, CssValue[] args) {
        float angle = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        FormInfo result = location.SkewY(angle);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetContext()).GetValue();
    }
}
