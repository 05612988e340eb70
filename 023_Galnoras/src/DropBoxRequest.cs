/*
 * Implements S3 storage operations as command objects over an Amazon.S3.AmazonS3 client: callers
 * set the client, path and per-operation fields, then call Execute. S3Operation holds the client
 * and path and normalizes keys. S3BucketOperation adds a bucket name, bucket creation and a paged
 * listing that walks prefixes breadth first. UploadStreamOperation writes a stream to the
 * normalized path, and CopyObjectsOperation copies one object or every object under a prefix
 * within the same bucket; both turn an AmazonS3Exception into false.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal abstract class S3Operation<TClient, TResult>: IOperation<TResult>, IClientOperation<TClient, TResult>
{
    private TClient client;
    private string path;

    public abstract TResult Execute();

    public S3Operation()
    {
    }

    public S3Operation(TClient client, string path)
    {
        SetClient(client);
        SetPath(path);
    }

    /// <summary>
    /// Collapses each run of slashes to one, then trims slashes from both ends: "//a//b/" becomes
    /// "a/b", and "/" becomes "".
    /// </summary>
    public virtual string NormalizeKey(string path)
    {
        return System.Text.RegularExpressions.Regex.Replace(path, @"//+", '/'.ToString()).Trim('/');
    }

    /// <summary>
    /// Normalizes and appends one slash to form a listing prefix, so "a//b/" gives "a/b/".
    /// </summary>
    public virtual string FormatPrefix(string path)
    {
        return string.Format("{0}/",
            NormalizeKey(path), '/');
    }

    public TClient GetClient()
    {
        return client;
    }

    public void SetClient(TClient client)
    {
        this.client = client;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string path)
    {
        this.path = path;
    }
}

internal abstract class S3BucketOperation<TResult>: S3Operation<Amazon.S3.AmazonS3, TResult>
{
    private string bucketName;

    public S3BucketOperation()
    {
    }

    public S3BucketOperation(Amazon.S3.AmazonS3 session, string sourcePath):
        base(session, sourcePath)
    {
    }

    /// <summary>
    /// An empty or slash-only path formats as "/", which becomes "" so the listing starts at the
    /// bucket root; any longer prefix is kept.
    /// </summary>
    public override string FormatPrefix(string path)
    {
        var result = base.FormatPrefix(path);

        return result.Length > 1 ? result : string.Empty;
    }

    /// <summary>
    /// Each queued prefix is listed with '/' as delimiter, so a response holds only that level's
    /// objects, and its subfolder prefixes are queued for later passes.
    /// </summary>
    protected virtual List<Amazon.S3.Model.S3Object> ListAllObjects(bool recursichek)
    {
        var path = FormatPrefix(GetPath());

        var result = new List<Amazon.S3.Model.S3Object>();
        var queue = new Queue<string>();
        queue.Enqueue(path);

        do
        {
            var nextPath = queue.Dequeue();
            string marker = null;
            bool truncated;

            do
            {
                var request = new Amazon.S3.Model.ListObjectsRequest
                {
                    BucketName = GetBucketName(),
                    Delimiter = '/'.ToString(),
                    Prefix = nextPath,
                    Marker = marker,
                };

                using (var response = GetClient().ListObjects(request))
                {
                    response.CommonPrefixes.ForEach(queue.Enqueue);
                    result.AddRange(response.S3Objects);

                    // Paging follows NextMarker and stops when a response isn't truncated or gives
                    // no marker to continue from.
                    truncated = response.IsTruncated && !string.IsNullOrEmpty(response.NextMarker);
                    marker = response.NextMarker;
                }
            } while (truncated);
        } while (queue.Count > 0 & recursichek);

        return result;
    }

    /// <summary>
    /// Treats the BucketAlreadyOwnedByYou error code as success; any other S3 error is rethrown.
    /// </summary>
    protected void EnsureBucket()
    {
        try
        {
            var request = new Amazon.S3.Model.PutBucketRequest();
            request.BucketName = GetBucketName();

            using (GetClient().PutBucket(request))
            {
            }
        }
        catch (Amazon.S3.AmazonS3Exception ex)
        {
            if (ex.ErrorCode != "BucketAlreadyOwnedByYou")
            {
                throw;
            }
        }
    }

    public string GetBucketName()
    {
        return bucketName;
    }

    public void SetBucketName(string bucketName)
    {
        this.bucketName = bucketName;
    }
}

internal sealed class UploadStreamOperation: S3BucketOperation<bool>, IDropboxClientHolder<Amazon.S3.AmazonS3>
{
    private System.IO.Stream inputStream;

    public UploadStreamOperation()
    {
    }

    public UploadStreamOperation(Amazon.S3.AmazonS3 session, string sourcePath):
        base(session, sourcePath)
    {
    }

    public override bool Execute()
    {
        try
        {
            // Creates the bucket first so an upload into a missing bucket still works; an S3 error
            // there also yields false.
            EnsureBucket();

            var transferUtility = new Amazon.S3.Transfer.TransferUtility(GetClient());

            // The key is the normalized path, so "/docs//a.txt" is stored as "docs/a.txt";
            // SetInputStream must be called before Execute.
            var uploadRequest =
                (Amazon.S3.Transfer.TransferUtilityUploadRequest)new Amazon.S3.Transfer.TransferUtilityUploadRequest()
                    .WithTimeout(300000)
                    .WithBucketName(GetBucketName())
                    .WithKey(NormalizeKey(GetPath()))
                    .WithInputStream(GetInputStream());

            transferUtility.Upload(uploadRequest);

            return true;
        }
        catch (Amazon.S3.AmazonS3Exception)
        {
            // Only S3 service errors become false; other exception types reach the caller.
            return false;
        }
    }

    public System.IO.Stream GetInputStream()
    {
        return inputStream;
    }

    public void SetInputStream(System.IO.Stream inputStream)
    {
        this.inputStream = inputStream;
    }
}

internal sealed class CopyObjectsOperation: S3BucketOperation<bool>, IDropboxCopyTarget<Amazon.S3.AmazonS3>
{
    private string destinationPath;
    private bool recursive;

    public CopyObjectsOperation()
    {
    }

    public CopyObjectsOperation(Amazon.S3.AmazonS3 session, string sourcePath):
        base(session, sourcePath)
    {
    }

    public override bool Execute()
    {
        try
        {
            // The explicit Action on one branch gives the conditional operator a type, since a
            // method group alone has none.
            Action action =
                IsRecursive() ?
                    CopyDirectory :
                    new Action(CopySingleObject);

            action.Invoke();

            return true;
        }
        catch (Amazon.S3.AmazonS3Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Скопировать файл
    /// </summary>
    protected void CopySingleObject()
    {
        // Source and destination share the bucket, and both keys are normalized, so the source
        // path must name one object.
        var request =
            new Amazon.S3.Model.CopyObjectRequest()
                .WithTimeout(-1)
                .WithReadWriteTimeout(300000)
                .WithSourceBucket(GetBucketName())
                .WithSourceKey(NormalizeKey(GetPath()))
                .WithDestinationBucket(GetBucketName())
                .WithDestinationKey(NormalizeKey(GetDestinationPath()));

        using (GetClient().CopyObject(request))
        {
        }
    }

    /// <summary>
    /// Скопировать каталог
    /// </summary>
    protected void CopyDirectory()
    {
        // An empty source path gives an empty prefix, so the whole bucket is listed and copied.
        var files = ListAllObjects(true);

        foreach (var file in files)
        {
            // The formatted listing prefix of GetPath() is cut from each key. For example, path
            // "src" and key "src/a.txt" give "a.txt".
            var path = GetDestinationPath() + "/" + file.Key.Substring(FormatPrefix(GetPath()).Length);

            // Collapses a doubled slash, so destination "dst/" with "a.txt" gives key "dst/a.txt".
            // If one copy fails, earlier copies remain and Execute returns false.
            var request =
                new Amazon.S3.Model.CopyObjectRequest()
                    .WithSourceBucket(GetBucketName())
                    .WithSourceKey(file.Key)
                    .WithDestinationBucket(GetBucketName())
                    .WithDestinationKey(NormalizeKey(path));
            
            using (GetClient().CopyObject(request))
            {
            }
        }
    }

    public string GetDestinationPath()
    {
        return destinationPath;
    }

    public void SetDestinationPath(string destinationPath)
    {
        this.destinationPath = destinationPath;
    }

    public bool IsRecursive()
    {
        return recursive;
    }

    public void SetRecursive(bool recursive)
    {
        this.recursive = recursive;
    }
}
