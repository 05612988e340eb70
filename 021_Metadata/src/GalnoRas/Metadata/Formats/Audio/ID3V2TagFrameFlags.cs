using System;

namespace GalnoRas.Metadata.Formats.Audio
{
	/// <summary>
	/// Stores ID3V2 frame attributes.
	/// </summary>
	public sealed class ID3V2TagFrameFlags : IEquatable<ID3V2TagFrameFlags>
	{
	    private readonly Int32 version;
	    private Byte statusByte;
	    private Byte formatByte;

	    /// <summary>
	    /// Reads data[0] as the status byte and data[1] as the format byte, so data needs at least
	    /// 2 bytes. The raw bytes are always kept. For any version other than 3 or 4, every flag
	    /// property stays false.
	    /// </summary>
	    internal ID3V2TagFrameFlags(Byte[] data, Int32 fileVersion, BinaryStreamCodec codec)
		{
	        version = fileVersion;
	        SetStatusByte(data[0]);
	        SetFormatByte(data[1]);

	        // In v2.3 the three status flags take the top bits and the three format flags take the
	        // top bits. The positions used here are 8, 7 and 6.
	        if (fileVersion == 3)//v2.3
	        {
	            SetTagAlterPreservation(codec.IsBitSet(GetStatusByte(), 8));
	            SetFileAlterPreservation(codec.IsBitSet(GetStatusByte(), 7));
	            SetReadOnly(codec.IsBitSet(GetStatusByte(), 6));
				SetCompression(codec.IsBitSet(GetFormatByte(), 8));
				SetEncryption(codec.IsBitSet(GetFormatByte(), 7));
				SetGroupingIdentity(codec.IsBitSet(GetFormatByte(), 6));
			}
	        else if (fileVersion == 4)//v2.4
	        {
	            SetTagAlterPreservation(codec.IsBitSet(GetStatusByte(), 7));
	            SetFileAlterPreservation(codec.IsBitSet(GetStatusByte(), 6));
	            SetReadOnly(codec.IsBitSet(GetStatusByte(), 5));
	            SetGroupingIdentity(codec.IsBitSet(GetFormatByte(), 7));
				SetCompression(codec.IsBitSet(GetFormatByte(), 4));
				SetEncryption(codec.IsBitSet(GetFormatByte(), 3));
		        SetUnsynchronisation(codec.IsBitSet(GetFormatByte(), 2));
				SetDataLengthIndicator(codec.IsBitSet(GetFormatByte(), 1));
	        }
	    }

	    #region Flags Properties
	    
		/// <summary>
		/// If this flag is set the tag should be discarded if it was altered by the changes of the file content.
		/// Otherwise the tag should be preserved.
		/// </summary>
		public Boolean TagAlterPreservation { get; private set; }

	    private void SetTagAlterPreservation(Boolean value)
	    {
	        TagAlterPreservation = value;
	    }

	    /// <summary>
	    /// If this flag is set the frame should be discarded if it was altered by the changes of the tag content.
	    /// Otherwise the frame should be preserved.
	    /// </summary>
	    public Boolean FileAlterPreservation { get; private set; }
	    
	    private void SetFileAlterPreservation(Boolean value)
	    {
	        FileAlterPreservation = value;
	    }

		/// <summary>
		/// If this flag is set the frame should be preserved after special changes of the tag.
		/// </summary>
		public Boolean ReadOnly { get; private set; }

	    private void SetReadOnly(Boolean value)
	    {
	        ReadOnly = value;
	    }

		/// <summary>
		/// If this flag is set the frame is compressed by a predefined way.
		/// </summary>
		public Boolean Compression { get; private set; }

	    private void SetCompression(Boolean value)
	    {
	        Compression = value;
	    }

		/// <summary>
		/// If this flag is set the frame is encrypted by a predefined way.
		/// </summary>
		public Boolean Encryption { get; private set; }

	    private void SetEncryption(Boolean value)
	    {
	        Encryption = value;
	    }

		/// <summary>
		/// If this flag is set the frame is a part of group.
		/// </summary>
		public Boolean GroupingIdentity { get; private set; }

	    private void SetGroupingIdentity(Boolean value)
	    {
	        GroupingIdentity = value;
	    }

		/// <summary>
		/// If this flag is set the frame is unsynchronised according to the ID3 specification.
		/// </summary>
		public Boolean Unsynchronisation { get; private set; }

	    private void SetUnsynchronisation(Boolean value)
	    {
	        Unsynchronisation = value;
	    }

		/// <summary>
		/// If this flag is set the length of the frame data is indicated.
		/// </summary>
		public Boolean DataLengthIndicator { get; private set; }

	    private void SetDataLengthIndicator(Boolean value)
	    {
	        DataLengthIndicator = value;
	    }

	    internal Byte GetStatusByte()
	    {
	        return statusByte;
	    }

	    private void SetStatusByte(Byte value)
		{
			statusByte = value;
		}

	    internal Byte GetFormatByte()
	    {
	        return formatByte;
	    }

	    private void SetFormatByte(Byte value)
		{
			formatByte = value;
		}

	    public Boolean Equals(ID3V2TagFrameFlags other)
	    {
	        if (other == null) return false;
	        if (this == other) return true;
	        // The version is compared as well, so equal bytes read from a v2.3 and a v2.4 file are
	        // not equal flags.
	        return version == other.version && GetStatusByte() == other.GetStatusByte() && GetFormatByte() == other.GetFormatByte();
	    }

	    #endregion

	    public override Boolean Equals(Object obj)
	    {
	        return Equals(obj as ID3V2TagFrameFlags);
	    }

	    public override int GetHashCode()
	    {
	        unchecked
	        {
	            // The hash uses the same three fields as Equals, which keeps equal flags hashing
	            // alike.
	            int hashCode = version;
	            hashCode = (hashCode * 397) ^ GetStatusByte().GetHashCode();
	            hashCode = (hashCode * 397) ^ GetFormatByte().GetHashCode();
				return hashCode;
	        }
	    }
	}
}
