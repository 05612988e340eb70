/// <summary>
/// Registers hlk items, optionally together with a FontContext.
/// </summary>
internal interface IRegistry
{
    void Register(hlk item);
    void RegisterWith(hlk item, FontContext context);
}
