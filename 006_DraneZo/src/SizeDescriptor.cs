/*
 * Exposes SizeNode to script with two read-write string properties bound to Cols and Rows.
 */
using System;

internal sealed class SizeDescriptor : ElementBinding<SizeNode>
{
    public SizeDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880879678);
    public override string GetEntityPath() => StringTable.GetString(-880878109);
    protected override void DefineMembers(AttributeRegistry<SizeNode>.Builder builder)
    {
        // Each property pairs a getter that wraps the current string with a setter that converts
        // the incoming value to a string.
        builder.AddProperty(StringTable.GetString(-881151305), MemberKind.ReadWrite, GetCols, SetCols);
        builder.AddProperty(StringTable.GetString(-880879700), MemberKind.ReadWrite, GetRows, SetRows);
    }
    private ScriptValue2 GetCols(SizeNode element)
    {
        return Wrap(element.Cols);
    }
    private void SetCols(SizeNode element, ScriptValue2 value)
    {
        // Convert.ChangeType turns a number such as 3 into "3" and a null value into null, so null
        // is stored as is.
        element.Cols = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
    private ScriptValue2 GetRows(SizeNode element)
    {
        return Wrap(element.Rows);
    }
    private void SetRows(SizeNode element, ScriptValue2 value)
    {
        element.Rows = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
}
