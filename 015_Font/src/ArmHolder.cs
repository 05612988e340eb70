/// <summary>
/// Holds one TableContext, created at construction and replaceable through SetArmData.
/// </summary>
internal sealed class ArmHolder
{
    TableContext armData;

    public ArmHolder()
    {
        this.SetArmData(new TableContext());
    }

    public TableContext GetArmData()
    {
        return this.armData;
    }

    public void SetArmData(TableContext value)
    {
        // Stores the argument as given, null included.
        armData = value;
    }
}
