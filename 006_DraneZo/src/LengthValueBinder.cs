/*
 * Binds a LengthData object for scripts with five numeric constants from 0 to 4, a read-only
 * unit-type property, three read-write value properties and two methods, all named from the string
 * table. Setters take the script value's native form and coerce it with Convert.ChangeType before
 * assigning. The methods coerce raw argument values the same way and forward them to LengthData.
 */
using System;

internal sealed class LengthValueBinder : BindingBase<LengthData>
{
    public sealed override string BindingName()
    {
        return StringTable.GetString(-74616732);
    }

    protected override void BuildBindings(BindingContext<LengthData>.PropertyBuilder builder)
    {
        builder.AddConstant(StringTable.GetString(-74615913), ToNumber(0d));
        builder.AddConstant(StringTable.GetString(-74615885), ToNumber(1d));
        builder.AddConstant(StringTable.GetString(-74615853), ToNumber(2d));
        builder.AddConstant(StringTable.GetString(-74615813), ToNumber(3d));
        builder.AddConstant(StringTable.GetString(-74615837), ToNumber(4d));
        builder.AddProperty(StringTable.GetString(-74616056), ValueKind.ReadOnly, GetUnitType, null);
        builder.AddProperty(StringTable.GetString(-74890011), ValueKind.ReadWrite, GetLengthValue, SetLengthValue);
        builder.AddProperty(StringTable.GetString(-74616005), ValueKind.ReadWrite, GetValueInSpecifiedUnits, SetValueInSpecifiedUnits);
        builder.AddProperty(StringTable.GetString(-74616025), ValueKind.ReadWrite, GetValueAsString, SetValueAsString);
        builder.AddMethod(StringTable.GetString(-74615989), InvokeNewValueSpecifiedUnits);
        builder.AddMethod(StringTable.GetString(-74615948), InvokeConvertToSpecifiedUnits);
    }

    private BindingValue GetUnitType(LengthData target)
    {
        return ToValue(target.UnitType);
    }

    private BindingValue GetLengthValue(LengthData target)
    {
        return ToValue(target.Value);
    }

    private void SetLengthValue(LengthData target, BindingValue value)
    {
        // Convert.ChangeType accepts any IConvertible, so a script double 12.5 becomes 12.5f,
        // while a non-numeric string throws FormatException.
        target.Value = (float)Convert.ChangeType(value.GetNativeValue(), typeof(float));
    }

    private BindingValue GetValueInSpecifiedUnits(LengthData target)
    {
        return ToValue(target.ValueInSpecifiedUnits);
    }

    private void SetValueInSpecifiedUnits(LengthData target, BindingValue value)
    {
        target.ValueInSpecifiedUnits = (float)Convert.ChangeType(value.GetNativeValue(), typeof(float));
    }

    private BindingValue GetValueAsString(LengthData target)
    {
        return ToValue(target.ValueAsString);
    }

    private void SetValueAsString(LengthData target, BindingValue value)
    {
        // Values that are not strings are formatted as text, so the number 3 is assigned as "3".
        target.ValueAsString = (string)Convert.ChangeType(value.GetNativeValue(), typeof(string));
    }

    private void InvokeNewValueSpecifiedUnits(LengthData target, BindingValue[] args) {
        // Converting a double to ushort rounds to the nearest integer with ties to even, so 2.5
        // gives 2. Negative values and values above 65535 throw OverflowException. At least two
        // arguments are required.
        var propertyType = (ushort)Convert.ChangeType(args[0].GetRawValue(), typeof(ushort));
        var valueInSpecifiedUnitType = (float)Convert.ChangeType(args[1].GetRawValue(), typeof(float));
        target.NewValueSpecifiedUnits(propertyType, valueInSpecifiedUnitType);
    }

    /// <summary>
    /// Needs only one argument, which is coerced to ushort in the same way.
    /// </summary>
    private void InvokeConvertToSpecifiedUnits(LengthData target, BindingValue[] args) {
        var propertyType = (ushort)Convert.ChangeType(args[0].GetRawValue(), typeof(ushort));
        target.ConvertToSpecifiedUnits(propertyType);
    }
}
