/// <summary>
/// Creates style, context and mapping info objects and reports a count.
/// </summary>
internal interface IFactory2
{
    StyleInfo CreateStyle();
    ContextInfo CreateContext();
    int GetCount();
    MappingInfo CreateMapping();
}
