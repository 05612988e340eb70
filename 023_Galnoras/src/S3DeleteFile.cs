/*
 * Deletes the one object whose key is the normalized operation path from the configured bucket,
 * turning S3 errors into false instead of an exception.
 */
using Amazon.S3;
using Amazon.S3.Model;

internal sealed class S3DeleteFile : S3BucketOperation<bool>, IOperation<bool>, IClientOperation<AmazonS3, bool>, IFileDeleter<AmazonS3>
{
	public S3DeleteFile()
	{
	}

	public S3DeleteFile(AmazonS3 dataStorage, string path) : base(dataStorage, path)
	{
	}

	public override bool Execute()
	{
		try
		{
			DeleteObjectRequest request;
			request = new DeleteObjectRequest();
			request.WithBucketName(GetBucketName()).WithKey(NormalizeKey(GetPath()));
			// The response is disposed at once, since only the call's success is used.
			using (GetClient().DeleteObject(request))
			{
			}
			return true;
		}
		catch (AmazonS3Exception)
		{
			return false;
		}
	}
}
