/*
 * Tells whether a folder-like prefix in the bucket holds anything directly beneath it. It lists
 * with a "/" delimiter, so only one level is returned.
 */
using System.Linq;
using Amazon.S3.Model;
using Amazon.S3;

internal sealed class S3PrefixListCheck : S3BucketOperation<bool>, IOperation<bool>, IClientOperation<AmazonS3, bool>, IDirectoryChecker<AmazonS3>
{
    #region Constructors

    public S3PrefixListCheck()
        : base()
    {
    }

    public S3PrefixListCheck(AmazonS3 client, string path)
        : base(client, path)
    {
    }

    #endregion


    public override bool Execute()
    {
        // Only list files in the current directory
        ListObjectsRequest request = new ListObjectsRequest();
        request.BucketName = this.GetBucketName();
        request.Delimiter = ('/').ToString();
        // If the normalized key is "docs", the prefix becomes "docs/", which keeps keys such as
        // "docs2/x" out of the result.
        request.Prefix = string.Format("{0}{1}",
            this.NormalizeKey(this.GetPath()), ('/'));

        try
        {
            using (ListObjectsResponse response = this.GetClient().ListObjects(request))
            {
                // Subfolders arrive as CommonPrefixes and files as S3Objects, and either being
                // non-empty counts. Only the first page of the listing is examined, which is
                // enough for Any.
                return response.CommonPrefixes.Any() || response.S3Objects.Any();
            }
        }
        catch (AmazonS3Exception)
        {
            return false;
        }
    }
}
