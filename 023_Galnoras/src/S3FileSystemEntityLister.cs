/*
 * Lists the immediate children of a folder in an S3 bucket as FileSystemEntity items. It requests
 * objects under the formatted prefix with '/' as the delimiter, page by page, until a response is
 * no longer truncated. Common prefixes go to ListingContext.AddCommonPrefix. Each object except
 * the folder key itself becomes an entity named relative to the prefix. Entities with empty names
 * are dropped at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.S3;
using Amazon.S3.Model;
using Galnoras.Storage;

internal sealed partial class S3FileSystemEntityLister : S3BucketOperation<FileSystemEntity[]>, IOperation<FileSystemEntity[]>, IDirectoryLister<AmazonS3>, IClientOperation<AmazonS3, FileSystemEntity[]>
{
	public S3FileSystemEntityLister()
	{
	}

	public override FileSystemEntity[] Execute()
	{
		ListingContext context;
		context = new ListingContext();
		context.owner = this;
		context.prefix = FormatPrefix(GetPath());
		context.entities = new List<FileSystemEntity>();
		ListObjectsRequest request;
		request = new ListObjectsRequest();
		request.BucketName = GetBucketName();
		// The delimiter makes S3 group deeper keys into CommonPrefixes instead of listing them.
		request.Delimiter = '/'.ToString();
		request.Prefix = context.prefix;
		ListObjectsRequest listRequest;
		listRequest = request;
		ListObjectsResponse response;
		do
		{
		response = GetClient().ListObjects(listRequest);
		using (response)
		{
			FileSystemEntity entity;
			response.CommonPrefixes.ForEach(context.AddCommonPrefix);
			foreach (S3Object s3 in response.S3Objects)
			{
				if (s3.Key != GetPath())
				{
					FileSystemEntity newEntity;
					newEntity = new FileSystemEntity();
					// Prefix photos/ and key photos/a.jpg give the name a.jpg; a key equal to the
					// prefix gives an empty name, filtered out on return.
					newEntity.Name = s3.Key.Substring(context.prefix.Length);
					newEntity.Size = s3.Size;
					newEntity.DateModified = DateTime.Parse(s3.LastModified);
					// A zero-byte key ending in '/' is treated as a folder marker.
					newEntity.IsDirectory = s3.Size == 0L && s3.Key[s3.Key.Length - 1] == '/';
					entity = newEntity;
					context.entities.Add(entity);
				}
			}
			// NextMarker makes the next request resume after this page.
			listRequest.Marker = response.NextMarker;
		}
		}
		while (response.IsTruncated);
		return context.entities.Where((item) => !string.IsNullOrEmpty(item.Name)).ToArray();
	}

	private sealed partial class ListingContext
	{
		public string prefix;

		public List<FileSystemEntity> entities;

		public S3FileSystemEntityLister owner;

		public ListingContext()
		{
		}
	}
}
