/// <summary>
/// Keeps a list of field holders together with a lazily created Metrics3 and ConversionInput, and
/// ties them to an ItemCollection13. AddItem gives each item this host through item.Attach before
/// storing it. Attach(collection) records the collection as the model and hands its layout to both
/// hosts, which the getters create on first use.
/// </summary>
internal sealed class ContentHost
{
    private ConversionInput styleHost;
    private Metrics3 serviceHost;
    private ItemCollection13 model;
    private System.Collections.Generic.List<IFieldHolder> items = new System.Collections.Generic.List<IFieldHolder>();

    public ContentHost()
    {
    }

    public void AddItem(IFieldHolder item)
    {
        // The item is attached before it is stored, so an Attach that throws leaves the list
        // unchanged.
        item.Attach(this);
        items.Add(item);
    }

    internal void Attach(ItemCollection13 collection)
    {
        model = collection;
        // The service host is created here if no earlier getter call made it; each of the three
        // calls asks the collection for its layout again.
        GetServiceHost().eyxy(collection.GetLayout());
        GetServiceHost().eyyz().blta(this, collection.GetLayout());
        GetStyleHost().blta(this, collection.GetLayout());
    }

    public System.Collections.Generic.List<IFieldHolder> GetItems()
    {
        return items;
    }

    public Metrics3 GetServiceHost()
    {
        if (serviceHost == null)
        {
            serviceHost = new Metrics3();
        }
        return serviceHost;
    }

    public ConversionInput GetStyleHost()
    {
        if (styleHost == null)
        {
            styleHost = new ConversionInput();
        }
        return styleHost;
    }

    public ItemCollection13 GetModel()
    {
        return model;
    }
}
