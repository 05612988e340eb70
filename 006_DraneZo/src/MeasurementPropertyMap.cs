/*
 * Binds ItemKey to scripts through four kinds of binding. Eleven numeric constants, 0 through 10,
 * are published under StringTable names. UnitType is read-only, while Value, ValueInSpecifiedUnits
 * and ValueAsString are read-write. Two methods are routed to private helpers that convert the
 * script arguments with Convert.ChangeType before calling ItemKey. Float setters turn the raw
 * value into a float, so an integer 3 is stored as 3f.
 */
using System;

internal sealed class MeasurementPropertyMap : BindingBase<ItemKey> {
    public override string Tag { get { return StringTable.GetString(-74619110); } }
    protected override void BindAttributes(BindingContext<ItemKey>.PropertyBuilder context) {
        // The constants are plain numbers made with CreateNumber, so scripts see them as doubles.
        // Passed back as the first method argument, they go through the ushort conversion below.
        context.BindConstant(StringTable.GetString(-74619126), CreateNumber(0d));
        context.BindConstant(StringTable.GetString(-74619081), CreateNumber(1d));
        context.BindConstant(StringTable.GetString(-74619053), CreateNumber(2d));
        context.BindConstant(StringTable.GetString(-74619021), CreateNumber(3d));
        context.BindConstant(StringTable.GetString(-74619240), CreateNumber(4d));
        context.BindConstant(StringTable.GetString(-74619263), CreateNumber(5d));
        context.BindConstant(StringTable.GetString(-74619223), CreateNumber(6d));
        context.BindConstant(StringTable.GetString(-74619183), CreateNumber(7d));
        context.BindConstant(StringTable.GetString(-74619143), CreateNumber(8d));
        context.BindConstant(StringTable.GetString(-74619167), CreateNumber(9d));
        context.BindConstant(StringTable.GetString(-74619383), CreateNumber(10d));

        context.BindAttribute(StringTable.GetString(-74616056), ValueKind.Read, e => CreateValue(e.UnitType), null);
        context.BindAttribute(StringTable.GetString(-74890011), ValueKind.ReadWrite, e => CreateValue(e.Value),
            (e, value) => e.Value = (float)Convert.ChangeType(value.GetRawValue(), typeof(float)));
        context.BindAttribute(StringTable.GetString(-74616005), ValueKind.ReadWrite,
            e => CreateValue(e.ValueInSpecifiedUnits),
            (e, value) => e.ValueInSpecifiedUnits = (float)Convert.ChangeType(value.GetRawValue(), typeof(float)));
        context.BindAttribute(StringTable.GetString(-74616025), ValueKind.ReadWrite,
            e => CreateValue(e.ValueAsString),
            (e, value) => e.ValueAsString = (string)Convert.ChangeType(value.GetRawValue(), typeof(string)));

        context.BindMetod(StringTable.GetString(-74615989), CallSetValueInSpecifiedUnitsMethod);
        context.BindMetod(StringTable.GetString(-74615948), CallResetValueInSpecifiedUnitsMethod);
    }

    private void CallSetValueInSpecifiedUnitsMethod(ItemKey element, BindingValue[] attributes) {
        // Converts attributes[0] to ushort. Convert rounds to nearest even, so 2.6 becomes 3 and
        // 2.5 becomes 2. A negative value, or one above 65535, throws OverflowException. At least
        // two arguments are needed, or the indexing fails.
        var value = (ushort)Convert.ChangeType(attributes[0].ToObject(), typeof(ushort));
        var valueInSpecifiedUnits = (float)Convert.ChangeType(attributes[1].ToObject(), typeof(float));
        element.SetValueInSpecifiedUnits(value, valueInSpecifiedUnits);
    }
    private void CallResetValueInSpecifiedUnitsMethod(ItemKey element, BindingValue[] attributes) {
        // Only the first argument is read; any further arguments are ignored.
        var value = (ushort)Convert.ChangeType(attributes[0].ToObject(), typeof(ushort));
        element.ResetValueInSpecifiedUnits(value);
    }
}
