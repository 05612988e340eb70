/*
 * Wraps a ZenbeMex form field as a positioned document field. It adds editable checked, enabled
 * and text state, plus a target field type that is fixed at construction. Position does not come
 * from the constructor argument: it is the length of the field's Result with all spaces removed.
 * SpacelessTextItem and TemplateFieldInserter use the same measure to locate text.
 * GetDropDownItems returns the field's entries as strings, but only when the target type is a
 * drop-down.
 */
using System;

internal sealed class FormFieldItem : PositionedItem<ZenbeMex.Fields.FormField>, DocumentField
{
    private bool showCheckBox;

    private bool showComboBox;

    private string newvalue;

    private ZenbeMex.Fields.FieldType fieldType;

    public FormFieldItem(ZenbeMex.Fields.FormField formField, int position, ZenbeMex.Fields.FieldType targetFieldType) : base(position, false)
    {
        // The form field must be stored before GetFieldName, GetFieldResult or Position can be
        // read.
        this.SetValue(formField);
        this.SetTargetFieldType(targetFieldType);
    }

    public bool IsFieldChecked
    {
        get
        {
            return this.showCheckBox;
        }

        set
        {
            this.showCheckBox = value;
        }
    }

    public bool IsFieldEnabled
    {
        get
        {
            return this.showComboBox;
        }

        set
        {
            this.showComboBox = value;
        }
    }

    public string FieldValueText
    {
        get
        {
            return this.newvalue;
        }

        set
        {
            this.newvalue = value;
        }
    }

    /// <summary>
    /// Target field type to update
    /// </summary>
    private ZenbeMex.Fields.FieldType GetTargetFieldType()
    {
        return this.fieldType;
    }

    /// <summary>
    /// Target field type to update
    /// </summary>
    private void SetTargetFieldType(ZenbeMex.Fields.FieldType value)
    {
        this.fieldType = value;
    }

    /// <summary>
    /// Target field type to update
    /// </summary>
    public ZenbeMex.Fields.FieldType TargetFieldType
    {
        get
        {
            return this.GetTargetFieldType();
        }
    }

    public string GetFieldName()
    {
        return this.GetValue().Name;
    }

    public string GetFieldResult()
    {
        return this.GetValue().Result;
    }

    /// <summary>
    /// Overrides the position passed to the base constructor; for example a Result of "John Smith"
    /// gives a Position of 9.
    /// </summary>
    public override int Position
    {
        get
        {
            return this.GetFieldResult().RemoveAllSpaces().Length;
        }
    }

    /// <summary>
    /// Always reports the field as writable and not required, whatever the wrapped form field says.
    /// </summary>
    public bool IsReadOnly()
    {
        return false;
    }

    public bool IsRequired
    {
        get
        {
            return false;
        }
    }

    public string[] GetDropDownItems()
    {
        // Any target type other than a drop-down yields null rather than an empty array, so
        // callers must check for null.
        if (this.TargetFieldType != ZenbeMex.Fields.FieldType.FieldFormDropDown)
        {
            return null;
        }
        else
        {
            var items = new System.Collections.Generic.List<string>();
            foreach (var item in this.GetValue().DropDownItems)
            {
                // Each entry is converted with ToString and kept in the field's own order.
                items.Add(item.ToString());
            }

            return items.ToArray();
        }
    }
}
