/*
 * Lists the contents of one remote folder as FileSystemEntity records. It resolves the operation's
 * path with FindFolder and fetches that folder's items from the client. It then fetches each item
 * again by Id to fill in its name, size and modification time.
 */
using BoxApi.V2;
using BoxApi.V2.Model;
using BoxApi.V2.Model.Enum;
using Galnoras.Storage;
using System;
using System.Collections.Generic;

internal sealed class BoxEntityLoader : OperationBase<FileSystemEntity[]>, IOperation<FileSystemEntity[]>, IDirectoryLister<BoxManager>, IClientOperation<BoxManager, FileSystemEntity[]>
{
	public BoxEntityLoader()
	{
	}

	public BoxEntityLoader(BoxManager client, string path) : base(client, path)
	{
	}

	public override FileSystemEntity[] ListEntities()
	{
		// A null folder yields an empty array rather than an exception.
		Folder folder = this.FindFolder(base.GetPath(), false);
		FileSystemEntity[] result;
		if (folder == null)
		{
			result = new FileSystemEntity[0];
		}
		else
		{
			ItemCollection items = base.GetClient().GetItems(folder, null, null, null);
			List<FileSystemEntity> list = new List<FileSystemEntity>();
			foreach (Folder current in items.Entries)
			{
				if (current.Type == ResourceType.Folder)
				{
					// There is one client call per listed entry, since only Type and Id are read
					// from the listing; a missing ModifiedAt becomes the current UTC time.
					Folder folder2 = base.GetClient().GetFolder(current.Id, null, null, null, null);
					list.Add(new FileSystemEntity
					{
						Guid = folder2.Id,
						Name = folder2.Name,
						Size = (long)folder2.Size,
						DateModified = (folder2.ModifiedAt ?? DateTime.UtcNow),
						IsDirectory = true
					});
				}
				else
				{
					BoxApi.V2.Model.File file = base.GetClient().GetFile(current.Id, null, null);
					list.Add(new FileSystemEntity
					{
						Guid = file.Id,
						Name = file.Name,
						Size = (long)file.Size,
						DateModified = (file.ModifiedAt ?? DateTime.UtcNow),
						IsDirectory = false
					});
				}
			}
			result = list.ToArray();
		}
		return result;
	}
}
