/// <summary>
/// Holds one boolean value for a field template, read by the parameterless BooleanValue2 and
/// written by its one-argument overload.
/// </summary>
internal sealed class BooleanFieldDescriptor : FieldDescriptorBase
{
    private bool needAddEmptyItem;

    public BooleanFieldDescriptor(Galnoras.Assembly.FieldBase template) : base(template)
    {
    }

    public bool BooleanValue2()
    {
        return this.needAddEmptyItem;
    }

    public void BooleanValue2(bool value)
    {
        this.needAddEmptyItem = value;
    }
}
