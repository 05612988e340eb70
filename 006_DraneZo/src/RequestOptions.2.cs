/// <summary>
/// Options object holding a config owner and an enabled flag. Both setters are private, so these
/// values are set only through the nested Builder, whose With methods write into its Target and
/// return the same builder for chaining.
/// </summary>
internal sealed class RequestOptions : OptionsBase
{
    private ElementOwner config;

    private bool enabled;

    internal ElementOwner GetConfig()
    {
        RequestOptions self = this;
        return self.config;
    }

    private void SetConfig(ElementOwner a)
    {
        this.config = a;
    }

    internal bool IsEnabled()
    {
        RequestOptions self = this;
        return self.enabled;
    }

    private void SetEnabled(bool a)
    {
        this.enabled = a;
    }

    internal sealed class Builder : OptionsBase.BuilderBase<RequestOptions>
    {
        public RequestOptions.Builder WithName(string a)
        {
            RequestOptions.Builder self = this;
            self.Target.SetName(a);
            return this;
        }

        public RequestOptions.Builder WithConfig(ElementOwner a)
        {
            RequestOptions.Builder self = this;
            self.Target.SetConfig(a);
            return this;
        }

        public RequestOptions.Builder WithEnabled(bool a)
        {
            RequestOptions.Builder self = this;
            self.Target.SetEnabled(a);
            return this;
        }

        /// <summary>
        /// Creates the config through the shared factory for type T with the byte argument, then
        /// stores it as WithConfig does.
        /// </summary>
        public RequestOptions.Builder WithConfigOf<T>(byte a)
        {
            return this.WithConfig(CreationContext.GetFactory().Create<T>(a));
        }
    }
}
