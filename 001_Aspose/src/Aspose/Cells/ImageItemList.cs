/*
 * Keeps a list of ImageSource2 items and reuses an existing entry when the first 16 bytes of its
 * data match. AddOrFindIndex and AddFromBytes give zero-based positions, whereas AddReference and
 * AddReferenceCached give one-based positions with 0 for a null item, so callers must know which
 * scheme they get. Items copied from another list become a PictureRecord or an ImageRecord,
 * depending on compression.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
internal sealed class ImageItemList : CollectionBase<ImageSource2>
	{
		internal ImageItemList()
		{
		}

		internal int GetValueAt(int itemIndex, int valueIndex)
		{
			// An out-of-range item index yields 0 instead of throwing.
			if (itemIndex < 0 || itemIndex >= this.Count)
			{
				return 0;
			}
			return this[itemIndex].ReadIndex(valueIndex);
		}

		[IndexerName("ImageItem")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public new ImageSource2 this[int index]
		{
			get
			{
				return this.InnerList[index];
			}
		}

		internal void AddItem(ImageSource2 item)
		{
			this.InnerList.Add(item);
		}

		internal int AddOrFindIndex(ImageSource2 item, bool add)
		{
			byte[] array = item.GetData();
			for (int i = 0; i < this.Count; i++)
			{
				ImageSource2 existing = this[i];
				bool flag = true;
				byte[] array2 = existing.GetData();
				// Only the first 16 bytes are compared, so both data arrays need at least 16
				// bytes.
				for (int j = 0; j < 16; j++)
				{
					if (array[j] != array2[j])
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					// On a match with add set, the existing item's count goes up and the new item
					// is not stored.
					if (add)
					{
						existing.SetCount(existing.GetCount() + 1);
					}
					return i;
				}
			}
			if (add)
			{
				this.InnerList.Add(item);
				return this.InnerList.Count - 1;
			}
			return -1;
		}

		internal void AddRange(ImageItemList items)
		{
			foreach (ImageSource2 item in items)
			{
				this.AddCopy(item);
			}
		}

		private void AddCopy(ImageSource2 item)
		{
			// The cast must fit: a compressed item has to be a PictureRecord and any other an
			// ImageRecord, or InvalidCastException is thrown.
			if (item.IsCompressed())
			{
				PictureRecord picture = new PictureRecord();
				picture.CopyFrom((PictureRecord)item);
				picture.ReadIndex(1);
				this.InnerList.Add(picture);
				return;
			}
			ImageRecord image = new ImageRecord();
			image.CopyFrom((ImageRecord)item);
			image.ReadIndex(1);
			this.InnerList.Add(image);
		}

		internal int AddReference(ImageSource2 item, int index, bool reuse)
		{
			if (item == null)
			{
				return 0;
			}
			// With reuse, the caller's index comes back unchanged after ReadIndex(1) on the item.
			if (reuse)
			{
				item.ReadIndex(1);
				return index;
			}
			int num = this.AddOrFindIndex(item, false);
			if (num != -1)
			{
				return num + 1;
			}
			this.AddCopy(item);
			return this.Count;
		}

		internal int AddReferenceCached(ImageSource2 item, int index, bool reuse, Hashtable cache)
		{
			if (item == null)
			{
				return 0;
			}
			if (reuse)
			{
				item.ReadIndex(1);
				return index;
			}
			// cache maps a caller's index to a one-based position stored earlier, and a hit calls
			// ReadIndex(1) on that entry. A miss that matches existing data returns its position
			// without caching it.
			object obj = cache[index];
			int num = -1;
			if (obj != null)
			{
				num = (int)obj;
			}
			else
			{
				int num2 = this.AddOrFindIndex(item, false);
				if (num2 != -1)
				{
					return num2 + 1;
				}
			}
			if (num != -1)
			{
				this[num - 1].ReadIndex(1);
			}
			else
			{
				this.AddCopy(item);
				num = this.Count;
			}
			cache[index] = num;
			return num;
		}

		[BoolFlag(false)]
		internal int AddFromBytes(byte[] data, string name)
		{
			int result;
			try
			{
				ImageSource2 item = null;
				if (ImageFormatHelper.IsMetafile(data))
				{
					item = new PictureRecord();
				}
				else
				{
					item = new ImageRecord();
				}
				item.WriteChunk(data, UnitConverter3.GetDpi(), UnitConverter3.GetDpi(), name);
				result = this.AddOrFindIndex(item, true);
			}
			catch (Exception innerException)
			{
				// Any failure while building or matching the item is rethrown as CellsException
				// with InvalidData, keeping the original as inner exception.
				throw new CellsException(ExceptionType.InvalidData, StringTable.Get(-301418618), innerException);
			}
			return result;
		}
	}
}
