/// <summary>
/// Holds one DateTime value for a field template, read by the parameterless DateValue2 and written
/// by its one-argument overload.
/// </summary>
internal sealed class DateFieldDescriptor : FieldDescriptorBase
{
    private System.DateTime date;

    public DateFieldDescriptor(Galnoras.Assembly.FieldBase template) : base(template)
    {
    }

    public System.DateTime DateValue2()
    {
        return this.date;
    }

    public void DateValue2(System.DateTime value)
    {
        this.date = value;
    }
}
