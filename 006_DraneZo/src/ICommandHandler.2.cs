/// <summary>
/// Command contract that reports whether it is enabled, holds an ArrayItem state with a default,
/// resolves items, and executes with a source, context and item array.
/// </summary>
internal interface ICommandHandler {
    bool IsEnabled();
    ArrayItem GetState();
    void SetState(ArrayItem state);
    CommandContext GetContext();
    IPdfObjectFactory GetOptions();
    ArrayItem GetDefault();
    ArrayItem Resolve(ArrayItem item);
    void Execute(CommandSource source, CommandContext context, ArrayItem[] items);
}
