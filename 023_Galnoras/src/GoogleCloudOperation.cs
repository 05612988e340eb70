using SaaSpose.API.Data.Google;

/// <summary>
/// Holds the container name apart from the object path; every derived operation passes both to the
/// provider.
/// </summary>
internal abstract class GoogleCloudOperation<T> : S3Operation<GoogleCloudProvider, T>
{
    /// <summary>
    /// Container name
    /// </summary>
    private string containerName;

    public GoogleCloudOperation()
    {
    }

    /// <summary>
    /// Constructor of objects for Google Cloud Storage realization
    /// </summary>
    /// <param name="provider"> Provider</param>
    /// <param name="path">Path to object</param>
    public GoogleCloudOperation(GoogleCloudProvider provider, string path)
        : base(provider, path)
    {
    }

    /// <summary>
    /// Gets the path prefix
    /// </summary>
    /// <param name="path">Path</param>
    /// <returns>Path prefix, empty for the root</returns>
    public override string FormatPrefix(string path)
    {
        string str = base.FormatPrefix(path);
        // Treats a prefix of one character or less as the root. For example, "/" gives "" and
        // "docs/" stays "docs/".
        if (str.Length <= 1)
        {
            return string.Empty;
        }

        return str;
    }

    /// <summary>
    /// Container name getter
    /// </summary>
    /// <returns>Container name</returns>
    public string FolderPath()
    {
        // Null until set; operations pass it to the client as given.
        return this.containerName;
    }

    /// <summary>
    /// Container name setter
    /// </summary>
    /// <param name="value">Container name</param>
    public void FolderPath(string value)
    {
        this.containerName = value;
    }
}
