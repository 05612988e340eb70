internal sealed class LocalizedStrings : TextResource
{
    /// <summary>
    /// Field initializers run before the base constructor. Four fields start from one shared
    /// lookup, and HintText from another.
    /// </summary>
    public string PrimaryText = ResourceStrings.GetString(643874339);
    public string SecondaryText = ResourceStrings.GetString(643874339);
    public string TertiaryText = ResourceStrings.GetString(643874339);
    public string HintText = ResourceStrings.GetString(644000498);
    public string FallbackText = ResourceStrings.GetString(643874339);

    internal LocalizedStrings(string name, ResourceOwner owner) : base(name, owner)
    {
    }
    /// <summary>
    /// This label is looked up on every call. The name, owner and fields never affect it.
    /// </summary>
    protected override string ResolveLabel()
    {
        return ResourceStrings.GetString(643839116);
    }
}
