/*
 * Models JPEG image resource blocks as metadata packages. Each ImageResourceBlock stores its
 * signature, ID, name and data as named values, and keeps a position and a length as plain fields
 * for the size helpers. ImageResourcePackage stores a set of blocks keyed by their ID text and
 * rebuilds a list from them in ToList.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents Image Resource Block (IRB) of JPEG image.
	/// </summary>
	public sealed class ImageResourceBlock : CustomPackage
	{
		/// <summary>
		/// Returned unchanged by GetDataOffset.
		/// </summary>
		private long _imagePosition;
		/// <summary>
		/// Returned as-is by GetHeaderLength and added to the padded data length in GetTotalLength.
		/// </summary>
		private int _totalLength;

		internal ImageResourceBlock(string signature,
									ImageResourceID id,
									string name,
									byte[] data,
									long imagePosition,
									int totalLength) : base(MetadataType.ImageResourceBlock)
		{
			// A null data array is rejected before any value is set.
			ArgumentGuard.ThrowIfNull(data, "indexTable");

			this.Signature = signature;
			this.ID = id;
			this.Data = data;
			this._imagePosition = imagePosition;
			this._totalLength = totalLength;
			this.Name = name;
        }

		/// <summary>
		/// Gets signature.
		/// </summary>
		public string Signature
		{
			get { return GetValue("Signature").ToClass<string>(); }
            private set { SetValue("Signature", (object)value); }
        }

        /// <summary>
        /// Gets resource id.
        /// </summary>
        public ImageResourceID ID
        {
            get { return (ImageResourceID)GetValue("ID").ToStruct<int>(0); }
            private set { SetValue("ID", (object)(int)value); }
        }

        /// <summary>
        /// Gets name.
        /// </summary>
        public string Name
        {
            get { return GetValue("Name").ToClass<string>(); }
            private set { SetValue("Name", (object)value); }
        }

        /// <summary>
        /// Gets data.
        /// </summary>
        public byte[] Data
        {
            get { return GetValue("Data").ToArray<byte>(); }
            private set { SetValue("Data", (object)value); }
        }

        internal long GetDataOffset()
        {
            return _imagePosition;
        }

        internal bool IsDataOdd()
        {
            return Data.Length % 2 != 0;
        }

        internal int GetPaddedDataLength()
        {
            // Odd-length data counts one padding byte, so 5 bytes give 6 while 4 stay 4.
            if (IsDataOdd())
            {
                return Data.Length + 1;
            }

            return Data.Length;
        }

        internal int GetHeaderLength()
        {
            return _totalLength;
		}

        internal int GetTotalLength()
        {
            // Padded data plus the stored length. With 5 data bytes and a stored length of 12, the
            // result is 6 + 12 = 18.
            return (GetPaddedDataLength() + GetHeaderLength());
        }
    }

    /// <summary>
    /// Represents Image Resource Package (IRP) of JPEG image.
    /// </summary>
    public sealed class ImageResourcePackage : CustomPackage
	{
		internal ImageResourcePackage(IEnumerable<ImageResourceBlock> irbs) : base(MetadataType.ImageResourceBlock)
		{
			// prepare resource blocks
			foreach (var field in irbs)
			{
				// The key is the ID's enum name, or its number text when no name matches, so
				// blocks with equal IDs map to the same key.
				SetValue(field.ID.ToString(), (object)field);
			}
		}

		/// <summary>
		/// Gets resource blocks.
		/// </summary>
		/// <returns>Returns a readonly list of resource blocks.</returns>
		public GalnoRas.Metadata.Common.IReadOnlyList<ImageResourceBlock> ToList()
		{
			ReadOnlyList<ImageResourceBlock> irbs = new ReadOnlyList<ImageResourceBlock>();
			foreach (var field in this)
			{
				// Entries with no value or an empty value are skipped, so only stored blocks reach
				// the returned list.
				if (field.Value == null)
				{
					continue;
				}
				if (!field.Value.IsEmpty())
				{
					irbs.AddItem(field.Value.ToClass<ImageResourceBlock>());
				}
			}

			return irbs;
		}
	}
}
