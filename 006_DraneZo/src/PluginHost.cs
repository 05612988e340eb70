/// <summary>
/// Stores a ConfigNode through GetConfig and SetConfig, and supplies a mapper: a GroupElement2
/// holding one TransformMatrix2, built anew on every GetMaper call.
/// </summary>
sealed class PluginHost : ConfigurableBase2
{
    ConfigNode config;

    protected override Container3 GetMaper ()
    {
        GroupElement2 mapper = new GroupElement2 ();

        mapper.Add (new TransformMatrix2 ());

        return mapper;
    }

    public ConfigNode GetConfig ()
    {
        return this.config;
    }

    public void SetConfig (ConfigNode data)
    {
        this.config = data;
    }
}
