/// <summary>
/// Writes itself to a supplied wml writer.
/// </summary>
internal interface IWritable {
    void WriteTo(wml writer);
}
