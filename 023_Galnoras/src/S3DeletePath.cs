/*
 * Moves the objects at the operation path to Path by copying them and then deleting the source. A
 * CopyObjectsOperation gets the same client and bucket plus the destination and Recursive flag.
 * Only if the copy succeeds is the source removed: S3DeleteFile for a single key,
 * S3DeleteAllObjects when Recursive is set. The deletion's result is returned.
 */
using Amazon.S3;
using Amazon.S3.Model;

internal sealed class S3DeletePath : S3BucketOperation<bool>, IOperation<bool>, IClientOperation<AmazonS3, bool>, IBoxManagerHolder<AmazonS3>
{
	/// <summary>
	/// Destination of the copy, separate from the source path held by the base operation.
	/// </summary>
	private string path;

	private bool recursive;

	public S3DeletePath()
	{
	}

	public S3DeletePath(AmazonS3 dataStorage, string path) : base(dataStorage, path)
	{
	}

	public override bool Execute()
	{
		CopyObjectsOperation newCopy;
		newCopy = new CopyObjectsOperation(GetClient(), GetPath());
		newCopy.SetBucketName(GetBucketName());
		CopyObjectsOperation copy;
		copy = newCopy;
		copy.SetDestinationPath(Path);
		copy.SetRecursive(Recursive);
		CopyObjectsOperation copyOperation;
		copyOperation = copy;
		if (copyOperation.Execute())
		{
			IOperation<bool> selected;
			S3DeleteFile deleteFile;
			if (!Recursive)
			{
				deleteFile = new S3DeleteFile(GetClient(), GetPath());
				deleteFile.SetBucketName(GetBucketName());
				selected = deleteFile;
			}
			else
			{
				S3DeleteAllObjects deleteAll;
				deleteAll = new S3DeleteAllObjects(GetClient(), GetPath());
				deleteAll.SetBucketName(GetBucketName());
				selected = deleteAll;
			}
			IOperation<bool> deletion;
			deletion = selected;
			return deletion.Execute();
		}
		// A failed copy leaves the source untouched.
		return false;
	}

	public string Path
	{
		get
		{
			return path;
		}
		set
		{
			path = value;
		}
	}

	public bool Recursive
	{
		get
		{
			return recursive;
		}
		set
		{
			recursive = value;
		}
	}
}
