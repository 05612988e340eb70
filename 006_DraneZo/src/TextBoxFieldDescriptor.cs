/*
 * Describes TextBoxField for the property adapter: the static constructor fixes the component type
 * and its Field parent, and the two overrides return them unchanged.
 */
using System;
using DraneZo.Forms;

internal sealed partial class TextBoxFieldDescriptor : FieldPropertyAdapter
{
    static TextBoxFieldDescriptor()
    {
        fieldType = typeof(TextBoxField);
        baseFieldType = typeof(Field);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type ComponentType()
    {
        return fieldType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ParentType()
    {
        return baseFieldType;
    }
}
