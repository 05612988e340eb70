using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Audio
{
	/// <summary>
	/// Represents a frame that has only one text field.
	/// </summary>
	public class ID3V2TextFrame : ID3V2TagFrame
	{
	    /// <summary>
	    /// Initializes a new instance of the <see cref="ID3V2TextFrame"/> class.
	    /// </summary>
	    /// <param name="id">The identifier.</param>
	    /// <param name="encoding">The encoding.</param>
	    /// <param name="value">The value.</param>
	    /// <exception cref="T:System.ArgumentException"></exception>
	    public ID3V2TextFrame(String id, ID3V2EncodingType encoding, String value) : base(id)
	    {
	        // The base constructor has already checked the length. This adds the frame-id rule for
	        // text frames.
	        if (!FrameIdValidator.IsValidFrameId(id))
	        {
	            throw new ArgumentException(StringTable.GetTagName(-510282010));
	        }
			SetId(id);
			Set(encoding, value);
	    }

	    #region Tag properties

	    /// <summary>
		/// Gets text encoding.
		/// </summary>
		public ID3V2EncodingType TextEncoding => (ID3V2EncodingType)(Byte)GetValue(StringTable.GetTagName(-510282055)).ToStruct<Int32>(0);

	    /// <summary>
		/// Gets the text value.
		/// </summary>
		public String Text => GetValue(StringTable.GetTagName(-510282098)).ToClass<String>();

	    #endregion

	    /// <summary>
	    /// This path takes no id, so neither the length check nor the validator runs here.
	    /// </summary>
	    internal ID3V2TextFrame(ID3V2EncodingType encoding, String value)
	    {
	        Set(encoding, value);
	    }

	    #region Implementation

	    internal override Byte[] Serialize()
		{
			// Layout: one encoding byte, then the text encoded with that same encoding. The two
			// must match for the bytes to read back.
			List<Byte> bytes = new List<Byte>();
			bytes.Add((Byte)TextEncoding);
			bytes.AddRange(Id3TextCodec.EncodeText(Text, TextEncoding));

			return bytes.ToArray();
	    }
	    
		private void Set(ID3V2EncodingType encoding, String value)
		{
			// The encoding is stored as Int32, which is why TextEncoding casts it back.
			SetValue(StringTable.GetTagName(-510282055), (Int32)encoding);
			SetValue(StringTable.GetTagName(-510282098), value);
		}

		#endregion
	}
}
