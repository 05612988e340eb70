/*
 * Downloads the S3 object at the normalized path of the bucket and returns the stream produced by
 * TempFileStream.Create from the response. If the S3 call throws an AmazonS3Exception, null is
 * returned instead.
 */
using Amazon.S3.Model;
using Amazon.S3;
using System.IO;
using Galnoras.Auxiliary;

internal sealed class S3ObjectDownloadCheck : S3BucketOperation<Stream>, IFileDownloader<AmazonS3>, IClientOperation<AmazonS3, Stream>, IOperation<Stream>
{
    #region Constructors

    public S3ObjectDownloadCheck()
        : base()
    {
    }

    public S3ObjectDownloadCheck(AmazonS3 client, string path)
        : base(client, path)
    {
    }

    #endregion

    public override Stream Execute()
    {
        try
        {
            GetObjectRequest request = new GetObjectRequest();
            // The overall timeout is set to -1, while reading or writing the body gets 300000 ms,
            // which is five minutes.
            request.WithTimeout(-1)
                   .WithReadWriteTimeout(300000)
                   .WithBucketName(this.GetBucketName())
                   .WithKey(this.NormalizeKey(this.GetPath()));

            using (GetObjectResponse response = this.GetClient().GetObject(request))
            {
                // The response is disposed as the using block exits, after TempFileStream.Create
                // has been handed its ResponseStream.
                return TempFileStream.Create(response.ResponseStream);
            }
        }
        catch (AmazonS3Exception)
        {
            return null;
        }
    }
}
