/// <summary>
/// Returns the current FontConfig of the factory.
/// </summary>
internal interface IReaderFactory {
    FontConfig GetCurrentFont();
}
