/// <summary>
/// Holds a channel and an enabled switch alongside the name from NamedElement2; the setters are
/// private, so values are set through the nested RenderOptionsBuilder.
/// </summary>
internal sealed class RenderOptions4: NamedElement2
{
    private NodeDefinition channel;

    private bool enabled;

    internal NodeDefinition GetChannel()
    {
        var self = this;

        return self.channel;
    }

    private void SetChannel(NodeDefinition value)
    {
        channel = value;
    }

    internal bool IsEnabled()
    {
        var self = this;

        return self.enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Each With method changes the duww instance from ValueHolder and returns this builder, so
    /// calls can be chained.
    /// </summary>
    internal sealed class RenderOptionsBuilder: NamedElement2.ValueHolder<RenderOptions4>
    {
        public RenderOptions4.RenderOptionsBuilder WithName(string name)
        {
            var self = this;

            self.duww.SetName(name);

            return self;
        }

        public RenderOptions4.RenderOptionsBuilder WithChannel(NodeDefinition channel)
        {
            var self = this;

            self.duww.SetChannel(channel);

            return self;
        }

        public RenderOptions4.RenderOptionsBuilder WithEnabled(bool enabled)
        {
            var self = this;

            self.duww.SetEnabled(enabled);

            return self;
        }

        public RenderOptions4.RenderOptionsBuilder WithChannel<T>(byte channelId)
        {
            var self = this;

            // Gets or creates a binding for type T and the given id from the registry returned by
            // DocumentSession2.dzok, then passes it to the other WithChannel overload.
            var registry = DocumentSession2.dzok();

            var id = channelId;

            var lchap = self.WithChannel(registry.GetOrCreateBinding<T>(id));

            return lchap;
        }
    }
}
