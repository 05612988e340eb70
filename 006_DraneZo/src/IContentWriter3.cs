/// <summary>
/// Writes content to a stream, to a file path, or to a stream with Options2 settings.
/// </summary>
internal interface IContentWriter3 {
    void Save(System.IO.Stream stream);
    void SaveToFile(string path);
    void Export(System.IO.Stream stream, Options2 options);
}
