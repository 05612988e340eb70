using GalnoRas.Metadata.Common;
using System;

namespace GalnoRas.Metadata.Formats.Audio
{
	/// <summary>
	/// Represents a base ID3V2 tag frame.
	/// </summary>
	public partial class ID3V2TagFrame : CustomPackage
	{
	    private ID3V2TagFrameFlags flags;

	    internal ID3V2TagFrame(String id) : this()
		{
			// The id must be exactly 4 characters, so three-character ids are rejected here.
			if (id == null || id.Length != 4)
			{
				throw new ArgumentException(String.Format(StringTable.GetTagName(-510281802), 4), StringTable.GetTagName(-510281860));
			}

			SetId(id);
		}

	    /// <summary>
	    /// Initializes a new instance of the <see cref="ID3V2TagFrame"/> class.
	    /// </summary>
	    /// <param name="frameId">The frame identifier.</param>
	    /// <param name="data">The data.</param>
	    /// <exception cref="T:System.ArgumentException">data</exception>
	    public ID3V2TagFrame(String frameId, byte[] data) : this(frameId)
	    {
	        // Null or empty data is rejected, so a frame built this way always has at least one
	        // byte.
	        if (data == null || data.Length == 0)
	        {
	            throw new ArgumentException(StringTable.GetTagName(-510281911), StringTable.GetTagName(-510281931));
	        }

	        SetData(data);
	    }

	    #region Tag Properties

	    /// <summary>
		/// Gets the frame identifier.
		/// </summary>
		public String Id => GetValue(StringTable.GetTagName(-510265116)).ToClass<String>();
	    internal void SetId(String value) { SetValue(StringTable.GetTagName(-510265116), value); }

	    /// <summary>
		/// Gets the attributes.
		/// </summary>
		public ID3V2TagFrameFlags Flags => flags;

	    /// <summary>
		/// Gets the frame data.
		/// </summary>
		public byte[] Data => GetValue(StringTable.GetTagName(-510267695)).ToArray<byte>();
	    internal void SetData(byte[] value) { SetValue(StringTable.GetTagName(-510267695), value); }

		#endregion

		/// <summary>
		/// Keeps the flags object and also stores its raw status and format bytes as separate
		/// properties.
		/// </summary>
		internal void SetFlags(ID3V2TagFrameFlags flagsValue)
		{
			flags = flagsValue;
			SetValue(StringTable.GetTagName(-510281982), flagsValue.GetStatusByte());
			SetValue(StringTable.GetTagName(-510281968), flagsValue.GetFormatByte());
		}

		/// <summary>
		/// The base frame writes its raw data unchanged. Subclasses rebuild their bytes from their
		/// fields.
		/// </summary>
		internal virtual byte[] Serialize()
		{
			return Data;
		}

	    internal virtual Boolean IsEquivalentTo(ID3V2TagFrame value)
	    {
	        if (value == null || value.Id != Id || GetType() != value.GetType())
	        {
	            return true;
	        }

	        return false;
	    }
	}
}
