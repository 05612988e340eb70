/*
 * Deletes each object returned by ListAllObjects(true) from the configured bucket, one
 * DeleteObject request per key, and returns false on the first S3 error.
 */
using System.Collections.Generic;
using Amazon.S3;
using Amazon.S3.Model;

internal sealed class S3DeleteAllObjects : S3BucketOperation<bool>, IOperation<bool>, IClientOperation<AmazonS3, bool>, IFolderDeleter<AmazonS3>
{
	public S3DeleteAllObjects()
	{
	}

	public S3DeleteAllObjects(AmazonS3 dataStorage, string path) : base(dataStorage, path)
	{
	}

	public override bool Execute()
	{
		List<S3Object> objects;
		// The listing sits outside the try, so its exceptions propagate rather than becoming
		// false.
		objects = ListAllObjects(true);
		try
		{
			foreach (S3Object s3Object in objects)
			{
				DeleteObjectRequest request;
				request = new DeleteObjectRequest();
				request.WithBucketName(GetBucketName()).WithKey(s3Object.Key);
				using (GetClient().DeleteObject(request))
				{
				}
			}
			return true;
		}
		catch (AmazonS3Exception)
		{
			// Objects deleted before the failure stay deleted.
			return false;
		}
	}
}
