/*
 * Binds LabelShape as a script component type with a long list of read-write members and
 * FieldKindRegistry.ObjectType as its parent. Create handles four member names itself: two read
 * the shape's label text and return a string or null, and two write the first argument's string
 * form into the label and return an empty operand. Every other name goes to the base Create.
 */
using System;

internal sealed partial class FormulaFunctions : PropertyBindingBase {
    static FormulaFunctions() {
        fmmType = typeof(LabelShape);
    }

    public override void RegisterDescriptors() {
        RegisterMember(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580226314), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580461374), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917150), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580435705), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580435981), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580460464), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1581207315), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580719636), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580922254), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580919257), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580919191), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1579561772), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917596), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917585), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917610), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917631), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1579561825), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580883324), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1579561781), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580674922), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580719115), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580719855), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580719866), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1579561825), AccessFlags.ReadWrite);
    }

    public override Type ComponentType {
        get { return fmmType; }
    }

    protected override Type ParentType {
        get { return FieldKindRegistry.ObjectType; }
    }

    protected override Operand Create(string name, Operand target, Operand[] args) {
        // The target must hold a LabelShape; any other value makes this cast throw
        // InvalidCastException before a name is checked.
        LabelShape shape = (LabelShape)target.GetValue();
        if (name == StringDecoder2.GetString(1579561184) || name == StringDecoder2.GetString(1579561846)) {
            // FindLabelText is called once to test and again to read; a missing label gives a null
            // operand, not an empty string.
            if (shape.FindLabelText() != null) {
                return CreateString(shape.FindLabelText());
            }
            return CreateNull();
        }
        if (name == StringDecoder2.GetString(1579561100) || name == StringDecoder2.GetString(1579561731)) {
            // Only args[0] is used, so an empty argument array throws IndexOutOfRangeException and
            // a null first entry throws on ToString.
            shape.SetLabelText(args[0].ToString());
            return CreateEmpty();
        }
        // Names not matched above are resolved by PropertyBindingBase.Create.
        return base.Create(name, target, args);
    }
}
