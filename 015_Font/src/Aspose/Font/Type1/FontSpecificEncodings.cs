using System.Collections.Generic;

namespace Aspose.Font.Type1
{
    /// <summary>
	/// FontSpecificEncodings class
	/// </summary>
    public class FontSpecificEncodings
    {
        /// <summary>
        /// Each registered font name maps to its code table; the array index of a registered name
        /// becomes its character code.
        /// </summary>
        private Dictionary<string, StringLookup> encodings;
        private object lockObject = new object();

        /// <summary>
		/// Initializes a new instance of the <see cref="T:Aspose.Font.Type1.FontSpecificEncodings" /> class.
		/// </summary>
        internal FontSpecificEncodings()
        {
            this.encodings = new Dictionary<string, StringLookup>();
        }

        /// <summary>
        /// Register font specific encoding
        /// </summary>
        /// <param name="fontName">Font name</param>
        /// <param name="encoding">String collection of charcodes, for example, "space", "exclam", and so on.</param>
        public void RegisterEncoding(string fontName, string[] encoding)
        {
            // Only the first registration for a font name is kept. Later calls with the same name
            // are ignored without error.
            lock (this.lockObject)
            {
                if (!this.encodings.ContainsKey(fontName))
                {
                    if (!this.encodings.ContainsKey(fontName))
                    {
                        StringLookup enc = new StringLookup();
                        // For example, encoding[32] = "space" maps code 32 to "space".
                        for (int i = 0; i < encoding.Length; ++i)
                            enc.AddEntry(i, encoding[i]);

                        this.encodings.Add(fontName, enc);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a font name that was never registered.
        /// </summary>
        internal StringLookup FindEncoding(string fontName)
        {
            lock (this.lockObject)
            {
                if (this.encodings.ContainsKey(fontName))
                    return this.encodings[fontName];
                return null;
            }
        }
    }
}
