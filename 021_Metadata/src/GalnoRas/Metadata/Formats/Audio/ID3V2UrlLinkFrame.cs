using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Audio
{
	/// <summary>
	/// Represents a frame that contains a URL link.
	/// </summary>
	public sealed class ID3V2UrlLinkFrame : ID3V2TagFrame
	{
	    /// <summary>
	    /// Initializes a new instance of the <see cref="ID3V2UrlLinkFrame"/> class.
	    /// </summary>
	    /// <param name="id">The identifier.</param>
	    /// <param name="url">The URL.</param>
	    /// <exception cref="T:System.ArgumentException"></exception>
	    public ID3V2UrlLinkFrame(String id, String url) : base(id)
	    {
	        // URL frames are checked with IsValidTagId rather than the text-frame validator.
	        if (!FrameIdValidator.IsValidTagId(id))
	        {
	            throw new ArgumentException(StringTable.GetTagName(-510282082));
	        }

	        Set(url);
	    }

	    #region Tag Properties

	    /// <summary>
		/// Gets value.
		/// </summary>
		public String Url => GetValue(StringTable.GetTagName(-510282187)).ToClass<String>();
	    
		#endregion


		/// <summary>
		/// This path takes no id and runs no validation.
		/// </summary>
		internal ID3V2UrlLinkFrame(String url)
	    {
	        Set(url);
	    }

	    #region Implementation

	    internal override byte[] Serialize()
		{
			List<Byte> bytes = new List<Byte>();
			// No encoding byte is written. The URL is always encoded as ISO8859_1.
			bytes.AddRange(Id3TextCodec.EncodeText(Url, ID3V2EncodingType.ISO8859_1));

			return bytes.ToArray();
	    }

		private void Set(String url)
		{
			SetValue(StringTable.GetTagName(-510282187), url);
		}

		#endregion
	}
}
