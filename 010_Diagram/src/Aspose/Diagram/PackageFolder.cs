/*
 * A sorted map from names to entries, where each entry is either a MemoryStream or a nested
 * PackageFolder. Names are ordered by LengthThenOrdinalComparer. Each folder also carries a Guid
 * id, which defaults to Guid.Empty.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
namespace Aspose.Diagram
{
	internal sealed class PackageFolder : SortedList
	{
		public PackageFolder() : this(Guid.Empty)
		{
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Guid folderId = Guid.Empty;

		public PackageFolder(Guid id) : base(new LengthThenOrdinalComparer())
		{
			this.folderId = id;
		}

		public void AddStream(string name, MemoryStream stream)
		{
			// SortedList.Add throws ArgumentException on a duplicate name, so streams and folders
			// share one namespace and a name cannot be reused.
			base.Add(name, stream);
		}

		public void AddFolder(string name, PackageFolder folder)
		{
			base.Add(name, folder);
		}

		public void RemoveEntry(string name)
		{
			if (!base.ContainsKey(name))
			{
				throw new InvalidOperationException(string.Format(StringTable.GetString2(-231308137), name));
			}
			base.Remove(name);
		}

		public MemoryStream GetStream(string name)
		{
			// Returns null when the name is absent or maps to a folder. A stream that is found is
			// rewound to position 0, so every caller reads it from the start.
			MemoryStream ms = base[name] as MemoryStream;
			if (ms != null)
			{
				ms.Position = 0L;
			}
			return ms;
		}

		public MemoryStream GetRequiredStream(string name)
		{
			MemoryStream memoryStream = this.GetStream(name);
			if (memoryStream == null)
			{
				throw new InvalidOperationException(string.Format(StringTable.GetString2(-231308137), name));
			}
			return memoryStream;
		}

		public PackageFolder GetFolder(string name)
		{
			// Returns null for an absent name, but the cast throws InvalidCastException when the
			// name maps to a stream.
			return (PackageFolder)base[name];
		}

		public PackageFolder GetRequiredFolder(string name)
		{
			PackageFolder folder = this.GetFolder(name);
			if (folder == null)
			{
				throw new InvalidOperationException(string.Format(StringTable.GetString2(-231308474), name));
			}
			return folder;
		}

		public Guid GetFolderId()
		{
			return this.folderId;
		}

		public void SetFolderId(Guid id)
		{
			this.folderId = id;
		}
	}
}
