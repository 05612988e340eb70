/// <summary>
/// Builds an IReaderWriter from scheme, host, path, query and fragment strings.
/// </summary>
internal interface IUrlBuilder {
    IReaderWriter BuildUrl(string scheme, string host, string path, string query, string fragment);
}
