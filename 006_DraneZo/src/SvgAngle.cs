/*
 * A scriptable angle object that holds a value and a numeric unit code and raises property changes
 * through SetProperty under one decoded name. Value and ValueInSpecifiedUnits read and write the
 * same field, and both setters call ThrowError7 when the instance is shared.
 * NewValueSpecifiedUnits goes through that setter first and then may rescale the field according
 * to the unit code.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAngle")]
[Scope(ElementKind.Svg)]
internal sealed class SvgAngle : FlaggedDisposable {
    DocumentSession2 session;
    float angleValue;
    ushort angleUnit;
    /// <summary>
    /// ValueAsString indexes this directly by the unit code, so codes 0 through 4 have an entry,
    /// and codes 0 and 1 add no suffix.
    /// </summary>
    readonly static string[] unitSuffixes = new string[] {
            string.Empty,
            string.Empty,
            StringDecoder2.GetString(1580381897),
            StringDecoder2.GetString(1580381891),
            StringDecoder2.GetString(1580381909)
        };
    internal SvgAngle(DocumentSession2 a, float b, ushort c) {
        session = a;
        angleValue = b;
        angleUnit = c;
    }
    [Tag("unitType")]
    public ushort UnitType {
        get {
            var a = this;
            ushort r = a.angleUnit;
            return r;
        }
    }
    [Tag("value")]
    public float Value {
        get {
            var a = this;
            float r = a.angleValue;
            return r;
        }

        set {
            if (this.IsShared()) { ThrowHelper.ThrowError7(); }
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.angleValue, value, StringDecoder2.GetString(1580725621));
        }
    }
    [Tag("valueInSpecifiedUnits")]
    public float ValueInSpecifiedUnits {
        get {
            var a = this;
            var v = a.angleValue;
            return v;
        }

        set {
            if (this.IsShared()) {
                ThrowHelper.ThrowError7();
            }
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.angleValue, value, StringDecoder2.GetString(1580725621));
        }
    }
    [Tag("valueAsString")]
    public string ValueAsString { get { var a = this; string b = a.angleValue.ToString(Resources2.Culture) + unitSuffixes[a.angleUnit]; return b; } }
    [Tag("newValueSpecifiedUnits")]
    public void NewValueSpecifiedUnits(ushort unitType, float valueInSpecifiedUnits) {
        switch (unitType) {
            case 1:
                this.ValueInSpecifiedUnits = valueInSpecifiedUnits;
                angleValue = (float)(valueInSpecifiedUnits * Math.PI);
                angleUnit = unitType;
                break;

            case 2:
                this.ValueInSpecifiedUnits = valueInSpecifiedUnits;
                angleValue = valueInSpecifiedUnits;
                angleUnit = unitType;
                break;

            case 0x3:
                this.ValueInSpecifiedUnits = valueInSpecifiedUnits;
                angleUnit = unitType;
                break;

            case 0x4:
                this.ValueInSpecifiedUnits = valueInSpecifiedUnits;
                angleValue = 9.0f * valueInSpecifiedUnits / 10.0f;
                angleUnit = unitType;
                break;

            case 0:
            default:
                ThrowHelper.ThrowError9();
                break;
        }
    }
    [Tag("convertToSpecifiedUnits")]
    public void ConvertToSpecifiedUnits(ushort unitType) { }
    /// <summary>
    /// The copy shares the session and takes the current value and unit.
    /// </summary>
    internal override object CreateInstance() { var a = this; object r = new SvgAngle(a.session, a.angleValue, a.angleUnit); return r; }
    public override string ToString() { var a = this; string r = SerializerRegistry.Serialize(a); return r; }
}
