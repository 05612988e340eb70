/// <summary>
/// Holds an id, a name and an EntityCollection of attributes. The constructor creates an empty
/// collection, so GetAttributes returns a non-null value until SetAttributes replaces it with
/// whatever value is passed.
/// </summary>
internal sealed class Metadata
{
    private long id;
    private string name;
    private EntityCollection attributes;

    public Metadata()
    {
        this.attributes = new EntityCollection();
    }

    public long GetId()
    {
        return this.id;
    }

    public void SetId(long value)
    {
        this.id = value;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public EntityCollection GetAttributes()
    {
        return this.attributes;
    }

    public void SetAttributes(EntityCollection value)
    {
        this.attributes = value;
    }
}
