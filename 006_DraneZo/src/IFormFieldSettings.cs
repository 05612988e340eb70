/// <summary>
/// Holds a form field's settings as get and set pairs: name, read-only and required flags, format,
/// serializer, store and resource context.
/// </summary>
internal interface IFormFieldSettings
{
    ResourceContext GetResourceContext();

    void SetResourceContext(ResourceContext context);

    mxq GetStore();

    void SetStore(mxq store);

    bool IsReadOnly();

    void SetReadOnly(bool value);

    ISerializer GetSerializer();

    void SetSerializer(ISerializer serializer);

    bool IsRequired();

    void SetRequired(bool value);

    www GetFormat();

    void SetFormat(www format);

    string GetName();

    void SetName(string name);
}
