/*
 * Script-visible SVG length that wraps a CSS length value together with its unit type. Value and
 * ValueInSpecifiedUnits both read the number in the length's own unit. On write, each rebuilds the
 * length with the same unit type and reports the change through SetProperty. Shared instances
 * reject writes through ThrowError7. CreateInstance copies the current value and unit into a new
 * object with the same session.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGLength")]
[Scope(ElementKind.All)]
internal sealed class LengthValue : FlaggedDisposable
{
    private DocumentSession2 session;
    private CssLength3 length;

    internal LengthValue(DocumentSession2 session, float value, ushort unitType)
    {
        this.session = session;
        length = CssLength3.Create(value, unitType);
    }

    [Tag("unitType")]
    public ushort UnitType
    {
        get { return length.PrimitiveType; }
    }

    [Tag("value")]
    public float Value
    {
        get { return length.GetFloatValue(UnitType); }
        set
        {
            // The shared check runs before any change, so a rejected write leaves the length
            // untouched.
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // The unit type is kept: writing 5 to a length with unit type U produces a new length
            // of 5 in U.
            ObservableModel.ObservableExtensions.SetProperty(this, ref length, CssLength3.Create(value, UnitType), StringDecoder2.GetString(1580725621));
        }
    }

    [Tag("valueInSpecifiedUnits")]
    public float ValueInSpecifiedUnits
    {
        get { return length.GetFloatValue(UnitType); }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // Same path as the Value setter, differing only in the property name passed for the
            // change notification.
            ObservableModel.ObservableExtensions.SetProperty(this, ref length, CssLength3.Create(value, UnitType), StringDecoder2.GetString(1580336726));
        }
    }

    [Tag("valueAsString")]
    public string ValueAsString
    {
        get { return length.CSSText; }
    }

    internal override object CreateInstance()
    {
        return new LengthValue(session, Value, UnitType);
    }

    public override string ToString()
    {
        return SerializerRegistry.Serialize(this);
    }
}
