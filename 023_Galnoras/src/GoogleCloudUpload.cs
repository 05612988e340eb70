using System.IO;
using SaaSpose.API.Data.Google;

/// <summary>
/// This class provides functionality to upload content to storage
/// </summary>
internal sealed class GoogleCloudUpload : GoogleCloudOperation<bool>, IOperation<bool>, IDropboxClientHolder<GoogleCloudProvider>, IClientOperation<GoogleCloudProvider, bool>
{
    /// <summary>
    /// Content stream
    /// </summary>
    private Stream streamStream;

    public GoogleCloudUpload()
    {
    }

    /// <summary>
    /// Constructor of objects for Google Cloud Storage realization
    /// </summary>
    /// <param name="provider"> Provider</param>
    /// <param name="path">Path to object</param>
    public GoogleCloudUpload(GoogleCloudProvider provider, string path)
        : base(provider, path)
    {
    }

    /// <summary>
    /// Upload content to storage
    /// </summary>
    /// <returns>True if operation is successful</returns>
    public override bool Execute()
    {
        try
        {
            // UploadStream must be set first. The stream is neither rewound nor closed here; the
            // caller owns it.
            string key = NormalizeKey(this.GetPath());
            this.GetClient().Upload(this.UploadStream(), this.FolderPath(), key);

            return true;
        }
        catch (GoogleCloudExc)
        {
            return false;
        }
    }

    /// <summary>
    /// Content getter
    /// </summary>
    /// <returns>Content stream</returns>
    public Stream UploadStream()
    {
        return this.streamStream;
    }

    /// <summary>
    /// Content setter
    /// </summary>
    /// <param name="value">Content stream</param>
    public void UploadStream(Stream value)
    {
        this.streamStream = value;
    }
}
