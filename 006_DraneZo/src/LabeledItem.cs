/// <summary>
/// Base for records that pass an id to RecordBase and keep a label set once at construction.
/// </summary>
internal abstract class LabeledItem : RecordBase
{
    protected readonly string label;

    protected LabeledItem(long id, string label) : base(id)
    {
        this.label = label;
    }

    public string GetLabel()
    {
        return label;
    }
}
