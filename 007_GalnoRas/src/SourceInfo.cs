/// <summary>
/// Pairs a name with a DocumentFormat owner, each exposed through a get/set method pair.
/// </summary>
internal sealed class SourceInfo
{
    private string name;

    private DocumentFormat owner;

    public SourceInfo()
    {
    }

    public string GetName() => this.name;

    public void SetName(string value) => this.name = value;

    public DocumentFormat GetOwner() => this.owner;

    public void SetOwner(DocumentFormat value) => this.owner = value;
}
