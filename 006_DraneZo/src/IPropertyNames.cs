/// <summary>
/// Gives an array of names plus an output sink of metadata.
/// </summary>
interface IPropertyNames {
    string[] GetNames();

    IOutputSink GetMetadata();
}
