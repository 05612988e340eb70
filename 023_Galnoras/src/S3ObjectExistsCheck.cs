/*
 * Tells whether an object exists at the normalized path in the bucket by requesting only its
 * metadata, so no object body is downloaded. An AmazonS3Exception, such as the not-found error,
 * yields false.
 */
using Amazon.S3.Model;
using Amazon.S3;

internal sealed class S3ObjectExistsCheck : S3BucketOperation<bool>, IOperation<bool>, IClientOperation<AmazonS3, bool>, IFileChecker<AmazonS3>
{
    #region Constructors

    public S3ObjectExistsCheck()
        : base()
    {
    }

    public S3ObjectExistsCheck(AmazonS3 client, string path)
        : base(client, path)
    {
    }

    #endregion

    public override bool Execute()
    {
        try
        {
            GetObjectMetadataRequest request = new GetObjectMetadataRequest();
            request.WithBucketName(this.GetBucketName());
            request.WithKey(this.NormalizeKey(this.GetPath()));

            using (GetObjectMetadataResponse response = this.GetClient().GetObjectMetadata(request))
            {
                // The null test is the only check made; none of the returned metadata is read.
                return response != null;
            }
        }
        catch (AmazonS3Exception)
        {
            return false;
        }
    }
}
