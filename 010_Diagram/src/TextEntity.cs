/// <summary>
/// Named, lockable entity that carries one primary text. WriteFields emits fourteen code-value
/// pairs in fixed order: type name, handle, owner handle (or a string-table value when there is no
/// owner), two string-table entries under code 100, and the name. These are followed by the fixed
/// numbers 0, 0.0, 1.0, 0.0, 0 and 2.5, then the primary text and an empty string.
/// </summary>
internal sealed class TextEntity
    : FileNameBase
{
    private string primaryText;

    public TextEntity(string name, string text, bool locked)
    : base(name,StringTable.GetString2(-231450446),locked)
    {
        this.primaryText=text;
    }

    public string GetPrimaryText()
    {
        return this.primaryText;
    }

    public void SetPrimaryText(string text)
    {
        this.primaryText=text;
    }

    public void WriteFields(CellStream stream)
    {
        stream.WriteField(0,this.GetTypeName());
        stream.WriteField(5,this.GetHandle());
        stream.WriteField(330,this.GetOwnerEntity() != null ? this.GetOwnerEntity().GetHandle() : StringTable.GetString2(-231417702));
        stream.WriteField(100,StringTable.GetString2(-231450096));
        stream.WriteField(100,StringTable.GetString2(-231450490));
        stream.WriteField(2,this.GetName());
        stream.WriteField(70,(short)0);
        stream.WriteField(40,0d);
        stream.WriteField(41,1d);
        stream.WriteField(50,0d);
        stream.WriteField(71,(short)0);
        stream.WriteField(42,2.5);
        stream.WriteField(3,this.primaryText);
        stream.WriteField(4,string.Empty);
    }
}
