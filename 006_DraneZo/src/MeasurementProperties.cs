/*
 * Exposes a MeasurementElement to scripts: eleven numeric constants, a read-only unit type, three
 * read-write views of the value, and two methods that change the unit. Reads pass the element's
 * values to CreateValue. Writes and method arguments go through Convert.ChangeType into the float,
 * string or ushort the element expects, so conversion failures surface as exceptions from Convert.
 */
using System;

internal sealed class MeasurementProperties : StylePropertyGroupBase<MeasurementElement>
{
    public override string Name
    {
        get { return ResourceStrings.GetString(990679476); }
    }

    protected override void RegisterProperties(PropertyCollectionBase<MeasurementElement>.PropertyRegistrar registrar)
    {
        // The constants are the doubles 0 through 10 under resource-keyed names. Scripts can pass
        // these numbers as the unit argument of the two methods, which convert it to ushort.
        registrar.RegisterConstant(ResourceStrings.GetString(990679460), CreateNumber(0d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679449), CreateNumber(1d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679549), CreateNumber(2d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679517), CreateNumber(3d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679094), CreateNumber(4d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679087), CreateNumber(5d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679047), CreateNumber(6d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679167), CreateNumber(7d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679127), CreateNumber(8d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679119), CreateNumber(9d));
        registrar.RegisterConstant(ResourceStrings.GetString(990679207), CreateNumber(10d));
        registrar.RegisterProperty(ResourceStrings.GetString(990676390), ValueKind.ReadOnly, new PropertyGetter<MeasurementElement, CssValue>(GetUnitType), (PropertySetter<MeasurementElement, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990425675), ValueKind.ReadWrite, new PropertyGetter<MeasurementElement, CssValue>(GetMeasurementValue), new PropertySetter<MeasurementElement, CssValue>(SetMeasurementValue));
        registrar.RegisterProperty(ResourceStrings.GetString(990676373), ValueKind.ReadWrite, new PropertyGetter<MeasurementElement, CssValue>(GetValueInSpecifiedUnits), new PropertySetter<MeasurementElement, CssValue>(SetValueInSpecifiedUnits));
        registrar.RegisterProperty(ResourceStrings.GetString(990676361), ValueKind.ReadWrite, new PropertyGetter<MeasurementElement, CssValue>(GetValueAsString), new PropertySetter<MeasurementElement, CssValue>(SetValueAsString));
        registrar.RegisterMethod(ResourceStrings.GetString(990676453), new PropertySetter<MeasurementElement, CssValue[]>(NewValueSpecifiedUnits));
        registrar.RegisterMethod(ResourceStrings.GetString(990676442), new PropertySetter<MeasurementElement, CssValue[]>(ConvertToSpecifiedUnits));
    }

    private CssValue GetUnitType(MeasurementElement measurement)
    {
        return CreateValue((object)measurement.UnitType);
    }

    private CssValue GetMeasurementValue(MeasurementElement measurement)
    {
        return CreateValue((object)measurement.Value);
    }

    /// <summary>
    /// A double such as 0.1 is narrowed to float, so reading it back gives the nearest float rather
    /// than the exact double.
    /// </summary>
    private void SetMeasurementValue(MeasurementElement measurement, CssValue value)
    {
        measurement.Value = (float)Convert.ChangeType(value.ToObject(), typeof(float));
    }

    private CssValue GetValueInSpecifiedUnits(MeasurementElement measurement)
    {
        return CreateValue((object)measurement.ValueInSpecifiedUnits);
    }

    /// <summary>
    /// Sets the number in the current unit, converted to float the same way as Value.
    /// </summary>
    private void SetValueInSpecifiedUnits(MeasurementElement measurement, CssValue value)
    {
        measurement.ValueInSpecifiedUnits = (float)Convert.ChangeType(value.ToObject(), typeof(float));
    }

    private CssValue GetValueAsString(MeasurementElement measurement)
    {
        return CreateValue(measurement.ValueAsString);
    }

    /// <summary>
    /// Any script value is turned into its string form before assignment, for example 12 becomes
    /// "12".
    /// </summary>
    private void SetValueAsString(MeasurementElement measurement, CssValue value)
    {
        measurement.ValueAsString = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }

    /// <summary>
    /// args[0] is the unit code and args[1] the number. The unit is converted to ushort, which
    /// rounds fractions to the nearest integer and ties to even (2.5 becomes 2), and throws
    /// OverflowException outside 0 to 65535.
    /// </summary>
    private void NewValueSpecifiedUnits(MeasurementElement measurement, CssValue[] args)
    {
        ushort unitType = (ushort)Convert.ChangeType(args[0].GetValue(), typeof(ushort));
        float value = (float)Convert.ChangeType(args[1].GetValue(), typeof(float));
        measurement.NewValueSpecifiedUnits(unitType, value);
    }

    /// <summary>
    /// Only the unit argument is read, and any further arguments are ignored. Conversion follows
    /// the same ushort rules as NewValueSpecifiedUnits.
    /// </summary>
    private void ConvertToSpecifiedUnits(MeasurementElement measurement, CssValue[] args)
    {
        ushort unitType = (ushort)Convert.ChangeType(args[0].GetValue(), typeof(ushort));
        measurement.ConvertToSpecifiedUnits(unitType);
    }
}
