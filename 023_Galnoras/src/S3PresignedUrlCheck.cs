/*
 * Builds a pre-signed download link for the object at the normalized path, valid for one day from
 * now. An AmazonS3Exception is swallowed and an empty string is returned instead.
 */
using System;
using Amazon.S3;
using Amazon.S3.Model;

internal sealed class S3PresignedUrlCheck : S3BucketOperation<string>, IOperation<string>, IDownloadLinkProvider<AmazonS3>, IClientOperation<AmazonS3, string>
{
    #region Constructors

    public S3PresignedUrlCheck()
        : base()
    {
    }

    public S3PresignedUrlCheck(AmazonS3 client, string path)
        : base(client, path)
    {
    }

    #endregion

    public override string Execute()
    {
        string link = string.Empty;

        try
        {
            GetPreSignedUrlRequest request = new GetPreSignedUrlRequest();
            request.WithBucketName(this.GetBucketName()).WithKey(this.NormalizeKey(this.GetPath()));


            // Create Link for 1 day.
            request.WithExpires(DateTime.Now.AddSeconds((1 * 60) * 60 * 24));

            // The expiry is 60 * 60 * 24 = 86400 seconds after the local time at which the request
            // was built. The client signs the link itself.
            link = this.GetClient().GetPreSignedURL(request);
        }
        catch (AmazonS3Exception)
        {
        }

        // An empty string means no link could be produced.
        return link;
    }
}
