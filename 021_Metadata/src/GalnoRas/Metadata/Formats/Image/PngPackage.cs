/*
 * Exposes PNG metadata. The root package registers a chunk handler and an EXIF reader on its
 * locator, then binds its XMP, EXIF and PNG properties to reader methods under the same names its
 * getters pass to GetValue. The PNG property is built by reading text chunks from the content
 * stream into PngTextChunk objects, which are gathered in a PngPackage. Each chunk stores its
 * keyword under "Keyword" and its text under a key equal to that keyword, so the keyword must be
 * set before any text.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Standards.Exif;
using System.Xml;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents Png package.
	/// </summary>
	public class PngPackage : CustomPackage
	{
        internal PngPackage(PngTextChunk[] textChunks) : base(MetadataType.Png)
        {
            SetTextChunks(textChunks);
        }

        /// <summary>
        /// The array is stored whole under one key, and TextChunks reads it back under the same
        /// name.
        /// </summary>
        private void SetTextChunks(PngTextChunk[] value) => SetValue("TextChunks", value);

        public PngTextChunk[] TextChunks => GetValue("TextChunks").ToArray<PngTextChunk>();
    }

	/// <summary>
	/// Represents Png root package.
	/// </summary>
	public partial class PngRootPackage : ImageRootPackage, IXmp, IExif
	{
		internal PngRootPackage(Stream data) : base(data)
        {
            GetLocator().Register(new PngPackageHandler(GetContentStream()));
            GetLocator().Register(new ExifMetadata(GetContentStream()));
            RegisterProperty("XmpPackage", ReadXmpPackage, false);
            RegisterProperty("ExifPackage", ReadExifPackage, false);
            RegisterProperty("PngPackage", ReadPngPackage, true);
        }

        /// <summary>
        /// Gets the XMP package.
        /// </summary>
        public XmpPacketWrapper XmpPackage => GetValue("XmpPackage").ToClass<XmpPacketWrapper>();

        /// <summary>
        /// Gets the EXIF package.
        /// </summary>
        public ExifPackage ExifPackage => GetValue("ExifPackage").ToClass<ExifPackage>();

        /// <summary>
        /// Gets the Png package.
        /// </summary>
        public PngPackage PngPackage => GetValue("PngPackage").ToClass<PngPackage>();

        internal override FileFormat FileFormat() => Common.FileFormat.Png;

        internal override string TypeName() => nameof(PngRootPackage);

        internal override ByteOrder ByteOrder() => Common.ByteOrder.BigEndian;

        private PngPackage ReadPngPackage()
        {
            var reader = new PngTextChunkReader(GetContentStream());
            // The reader's full result becomes the package's TextChunks array.
            return new PngPackage(reader.ReadAllTextChunks());
        }
    }
    
	/// <summary>
	/// Represents Png text chunk.
	/// </summary>
	public class PngTextChunk : CustomPackage
	{
		internal PngTextChunk(string keyword) : base(MetadataType.Png)
		{
			// The keyword is set first because Text and SetText use its value as their storage
			// key.
			SetKeyword(keyword);
		}

		/// <summary>
		/// Gets the keyword encoded in ISO/IEC 8859-1 (Latin-1).
		/// </summary>
		public string Keyword => GetValue("Keyword").ToClass<string>();

		private void SetKeyword(string value) => SetValue("Keyword", value);

		/// <summary>
		/// Gets the text string encoded in ISO/IEC 8859-1 (Latin-1).
		/// </summary>
		public string Text => GetValue(Keyword).ToClass<string>();

		/// <summary>
		/// Stores the text under the key named by the current keyword; for example, keyword Title
		/// puts the text at "Title".
		/// </summary>
		internal void SetText(string value) => SetValue(Keyword, value);

		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			yield return new StringPackagePropertyDescriptor(
				"Keyword", GetValue, SetValue,
				"Gets the keyword encoded in ISO/IEC 8859-1 (Latin-1).");

			// The getter ignores the name it is given and reads through the current Keyword, so
			// this descriptor follows any change to the keyword.
			yield return new StringPackagePropertyDescriptor(
				"Text", _ => GetValue(Keyword), SetText,
				"Gets the text string encoded in ISO/IEC 8859-1 (Latin-1).");
		}
	}
}
