/// <summary>
/// Text node record that passes fixed values to its base.
/// </summary>
internal sealed class FileDefinition : TextNodeBase
{
    //Initializes a new instance of the record.
    public FileDefinition() : base(9, StringTable.GetString2(-231465624), 16502)
    {
    }
}
