/// <summary>
/// Binds itself to an extended node and reports its name.
/// </summary>
internal interface ICommandSink {
    void Bind(ExtendedNodeBase node);
    string Name();
}
