sealed partial class DefaultHostPrototype : DictionaryRegistration
{
    /// <summary>
    /// Creates the shared ColorMapType once, when the type is first used.
    /// </summary>
    static DefaultHostPrototype()
    {
        mapType = new ColorMapType();
    }
}
