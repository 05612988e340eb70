/// <summary>
/// Abstract record that passes its id to the base and keeps an immutable label.
/// </summary>
internal abstract class Record : RecordBase2
{
    protected readonly string label;
    
    internal Record(long id, string label) : base(id)
    {
        this.label = label;
    }
    
    public string GetLabel()
    {
        return label;
    }
}
