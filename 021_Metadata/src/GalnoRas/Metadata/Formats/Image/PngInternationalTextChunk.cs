using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents PNG international text chunk with declared language.
	/// </summary>
	public class PngInternationalTextChunk : PngCompressedTextChunk
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="PngCompressedTextChunk"/> is compressed.
		/// </summary>
		/// <value>
		///   <c>true</c> if compressed otherwise, <c>false</c>.
		/// </value>
		public new bool IsCompressed
		{
            // Hides the inherited property. A reference typed as PngCompressedTextChunk calls the
            // base getter instead. An unset value reads as false.
            get { return GetValue("IsCompressed").ToStruct<bool>(false); }
        }

        internal void SetIsCompressed(bool isCompressed)
        {
            SetValue("IsCompressed", (object)isCompressed);
        }

        /// <summary>
        /// Gets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language
        {
            get { return GetValue("Language").ToClass<string>(); }
        }

        /// <summary>
        /// Language and TranslatedKeyword are set only through these internal setters. The public
        /// properties have no setter.
        /// </summary>
        internal void SetLanguage(string language)
        {
            SetValue("Language", (object)language);
        }

        /// <summary>
        /// Gets the translated keyword.
        /// </summary>
        /// <value>
        /// The translated keyword.
        /// </value>
        public string TranslatedKeyword
        {
            get { return GetValue("TranslatedKeyword").ToClass<string>(); }
        }

        internal void SetTranslatedKeyword(string translatedKeyword)
        {
            SetValue("TranslatedKeyword", (object)translatedKeyword);
        }
	}
}
