/*
 * Registers eight script property names as read-write and handles calls that get or set a text
 * box's text. Create handles two pairs of names. The first pair reads the text and resolves it
 * through ResolveByName. The second pair writes the text and returns the empty value. Every other
 * name goes to the base class.
 */
using System;
#nullable disable

///<summary>
/// Binds the text of a text box field to script properties.
///</summary>
internal sealed class TypeMetadataBinder : PropertyBindingBase
{
    private static readonly Type componentType;

    static TypeMetadataBinder()
    {
        // The component type is ImageElement6, and the parent type comes from FieldKindRegistry.
        componentType = typeof(ImageElement6);
    }

    public override void RegisterMethods()
    {
        Set(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580919573), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580448143), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580670134), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580919075), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580704460), AccessFlags.ReadWrite);
    }

    public override Type ComponentType
    {
        get { return componentType; }
    }

    protected override Type ParentType
    {
        get { return FieldKindRegistry.FieldType; }
    }

    protected override Operand Create(string name, Operand instance, Operand[] arguments)
    {
        // The cast runs before any name is checked, so every call needs a TextBoxShape instance.
        var shape = (TextBoxShape)instance.GetValue();
        if (name == StringDecoder2.GetString(1579561184) || name == StringDecoder2.GetString(1581204329))
        {
            return ResolveByName(shape.GetText2());
        }

        if (name == StringDecoder2.GetString(1579561100) || name == StringDecoder2.GetString(1581204345))
        {
            // The setter branch reads arguments[0] without checking the length, so it expects at
            // least one argument.
            shape.SetText(arguments[0].ToString());
            return GetEmptyValue();
        }

        return base.Create(name, instance, arguments);
    }
}
