/*
 * Renames an object within its folder: it copies the object to FileName in the same directory,
 * then deletes the original. It returns false if either step fails or S3 throws.
 */
using Amazon.S3;
using Amazon.S3.Model;

internal sealed class S3DeleteRelatedFile : S3BucketOperation<bool>, IOperation<bool>, IClientOperation<AmazonS3, bool>, IFileRenamer<AmazonS3>
{
	private string fileName;

	public S3DeleteRelatedFile()
	{
	}

	public S3DeleteRelatedFile(AmazonS3 dataStorage, string path) : base(dataStorage, path)
	{
	}

	public override bool Execute()
	{
		try
		{
			string destination;
			// The source's directory is kept; path docs/a.txt with FileName b.txt yields directory
			// docs joined with b.txt by Path.Combine.
			destination = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(GetPath()), FileName);
			CopyObjectsOperation newCopy;
			newCopy = new CopyObjectsOperation();
			newCopy.SetClient(GetClient());
			newCopy.SetPath(GetPath());
			newCopy.SetDestinationPath(destination);
			newCopy.SetBucketName(GetBucketName());
			CopyObjectsOperation copy;
			copy = newCopy;
			if (!copy.Execute())
			{
				return false;
			}
			// The delete runs only after a successful copy, so the original is never removed
			// before its copy exists.
			S3DeleteFile newDelete;
			newDelete = new S3DeleteFile(GetClient(), GetPath());
			newDelete.SetBucketName(GetBucketName());
			S3DeleteFile deleteFile;
			deleteFile = newDelete;
			return deleteFile.Execute();
		}
		catch (AmazonS3Exception)
		{
			return false;
		}
	}

	public string FileName
	{
		get
		{
			return fileName;
		}
		set
		{
			fileName = value;
		}
	}
}
