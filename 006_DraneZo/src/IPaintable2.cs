/// <summary>
/// Paints itself into a given ILogWriter.
/// </summary>
internal interface IPaintable2 {
    void Paint(ILogWriter writer);
}
