/*
 * Lists the blobs of an Azure container under the operation's path, optionally walking into
 * subfolders breadth-first. ListAllBlobs takes the client and path from the base operation and the
 * container from ContainerName, which must be set first. It keeps a queue of directory prefixes
 * and lists each one non-flat, collecting blob items. When recursive, it also enqueues each child
 * directory's prefix until the queue is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Blob.Protocol;
using System;

internal abstract class AzureBlobListerBase<TResult> : S3Operation<CloudBlobClient, TResult>
{
	private string containerName;

	public AzureBlobListerBase()
	{
	}

	public AzureBlobListerBase(CloudBlobClient dataStorage, string path) : base(dataStorage, path)
	{
	}

	protected virtual List<ICloudBlob> ListAllBlobs(bool recursive)
	{
		string startPrefix;
		startPrefix = NormalizeKey(GetPath());
		CloudBlobContainer container;
		container = GetClient().GetContainerReference(ContainerName);
		List<ICloudBlob> blobs;
		blobs = new List<ICloudBlob>();
		Queue<string> pending;
		pending = new Queue<string>();
		pending.Enqueue(startPrefix);
		do
		{
			string current = pending.Dequeue();
			CloudBlobDirectory directory = container.GetDirectoryReference(current);
			// A non-flat listing returns the immediate blobs plus a CloudBlobDirectory entry per
			// subfolder, which IsBlob and IsDirectory then separate.
			IEnumerable<IListBlobItem> items = directory.ListBlobs(false, BlobListingDetails.None, null, null);
			blobs.AddRange(items.Where(IsBlob).Cast<ICloudBlob>());
			if (recursive)
			{
				foreach (IListBlobItem item in items.Where(IsDirectory))
				{
					// The child prefix is the directory URI with the container URI cut off;
					// container .../c and directory .../c/a/b/ give "/a/b/" before NormalizeKey.
					string child = NormalizeKey(item.Uri.AbsoluteUri.Substring(container.Uri.AbsoluteUri.Length));
					pending.Enqueue(child);
				}
			}
		}
		while (pending.Count > 0);
		return blobs;
	}

	public string ContainerName
	{
		get
		{
			return containerName;
		}
		set
		{
			containerName = value;
		}
	}

	private static bool IsBlob(IListBlobItem item)
	{
		return !(item is CloudBlobDirectory);
	}

	private static bool IsDirectory(IListBlobItem item)
	{
		return item is CloudBlobDirectory;
	}
}
