/// <summary>
/// Binds a NumericValue as a length object for scripts. It defines five numeric constants, a
/// read-only unit type, three read-write views of the value, and two methods that set or convert
/// the unit. Setters and methods use Convert.ChangeType to turn script values into the float,
/// ushort or string that NumericValue expects. A value that cannot be converted throws before the
/// object is touched.
/// </summary>
internal sealed class SvgLengthDescriptor : ElementBinding<NumericValue> {
    public SvgLengthDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880874733);
    }
    protected override void DefineProperties(AttributeRegistry<NumericValue>.Builder builder) {
        // The constants are the numbers 0 through 4 made by CreateNumber. They are defined on the
        // binding itself and are not read from the NumericValue.
        builder.DefineConstant(StringTable.GetString(-880874528), CreateNumber(0d));
        builder.DefineConstant(StringTable.GetString(-880874548), CreateNumber(1d));
        builder.DefineConstant(StringTable.GetString(-880874580), CreateNumber(2d));
        builder.DefineConstant(StringTable.GetString(-880874572), CreateNumber(3d));
        builder.DefineConstant(StringTable.GetString(-880874596), CreateNumber(4d));
        builder.DefineProperty(StringTable.GetString(-880876441), MemberKind.ReadOnly, new System.Func<NumericValue, ScriptValue2>(GetUnitType), (System.Action<NumericValue, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881143530), MemberKind.ReadWrite, new System.Func<NumericValue, ScriptValue2>(GetLengthValue), new System.Action<NumericValue, ScriptValue2>(SetLengthValue));
        builder.DefineProperty(StringTable.GetString(-880876428), MemberKind.ReadWrite, new System.Func<NumericValue, ScriptValue2>(GetValueInSpecifiedUnits), new System.Action<NumericValue, ScriptValue2>(SetValueInSpecifiedUnits));
        builder.DefineProperty(StringTable.GetString(-880876464), MemberKind.ReadWrite, new System.Func<NumericValue, ScriptValue2>(GetValueAsString), new System.Action<NumericValue, ScriptValue2>(SetValueAsString));
        builder.DefineMethod(StringTable.GetString(-880876508), new System.Action<NumericValue, ScriptValue2[]>(NewValueSpecifiedUnits));
        builder.DefineMethod(StringTable.GetString(-880876541), new System.Action<NumericValue, ScriptValue2[]>(ConvertToSpecifiedUnits));
    }
    private ScriptValue2 GetUnitType(NumericValue length) {
        return Wrap((object)length.UnitType);
    }
    /// <summary>
    /// Value and ValueInSpecifiedUnits are separate properties with separate setters; each reads
    /// and writes its own NumericValue member.
    /// </summary>
    private ScriptValue2 GetLengthValue(NumericValue length) {
        return Wrap((object)length.Value);
    }
    private void SetLengthValue(NumericValue length, ScriptValue2 value) {
        length.Value = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetValueInSpecifiedUnits(NumericValue length) {
        return Wrap((object)length.ValueInSpecifiedUnits);
    }
    private void SetValueInSpecifiedUnits(NumericValue length, ScriptValue2 value) {
        length.ValueInSpecifiedUnits = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetValueAsString(NumericValue length) {
        return Wrap(length.ValueAsString);
    }
    private void SetValueAsString(NumericValue length, ScriptValue2 value) {
        // For a string target, Convert.ChangeType returns null when given null, so a script null
        // is passed through unchanged.
        length.ValueAsString = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }
    /// <summary>
    /// Needs two arguments: the unit type as a ushort (values outside 0 to 65535 throw
    /// OverflowException) and the value as a float. Fewer than two arguments throw
    /// IndexOutOfRangeException.
    /// </summary>
    private void NewValueSpecifiedUnits(NumericValue length, ScriptValue2[] arguments) {
        ushort unitType = (ushort)System.Convert.ChangeType(arguments[0].GetObject(), typeof(ushort));
        float valueInUnits = (float)System.Convert.ChangeType(arguments[1].GetObject(), typeof(float));
        length.NewValueSpecifiedUnits(unitType, valueInUnits);
    }
    /// <summary>
    /// Only the first argument is read; any further arguments are ignored.
    /// </summary>
    private void ConvertToSpecifiedUnits(NumericValue length, ScriptValue2[] arguments) {
        ushort unitType = (ushort)System.Convert.ChangeType(arguments[0].GetObject(), typeof(ushort));
        length.ConvertToSpecifiedUnits(unitType);
    }
}
