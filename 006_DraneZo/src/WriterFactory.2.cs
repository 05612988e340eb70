/// <summary>
/// Single shared factory, enabled from construction, that wraps each TextWriter in a cic linked
/// back to this factory.
/// </summary>
sealed class WriterFactory : teq {
    bool enabled;
    public WriterFactory() {
        fgll(true);
        SetEnabled(true);
    }
    public static readonly WriterFactory Instance = new WriterFactory();
    internal bool IsEnabled() {
        return enabled;
    }
    void SetEnabled(bool value) {
        enabled = value;
    }
    protected override zrn CreateWriter(System.IO.TextWriter writer) {
        return new cic(writer, this);
    }
}
