/// <summary>
/// Holds an id, a name and a settings collection behind get/set pairs. The constructor creates the
/// collection, so GetSettings returns an object until SetSettings replaces it.
/// </summary>
internal sealed class ResourceInfo
{
    private long id;

    private string name;

    private ItemCollection settings;

    public ResourceInfo()
    {
        this.settings = new ItemCollection();
    }

    public long GetId() => this.id;

    public void SetId(long value) => this.id = value;

    public string GetName() => this.name;

    public void SetName(string value) => this.name = value;

    public ItemCollection GetSettings() => this.settings;

    public void SetSettings(ItemCollection value) => this.settings = value;
}
