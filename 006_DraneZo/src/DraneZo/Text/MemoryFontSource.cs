#pragma warning disable
using System;

namespace DraneZo.Text
{
    public sealed class MemoryFontSource : FontSource, IDisposable
    {
        /// <summary>
        /// Gets the font bytes.
        /// </summary>
        /// <value>The font bytes.</value>
        public byte[] FontBytes => _fontBytes;

        private byte[] _fontBytes;
        private FontFile2[] _loadedFonts;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryFontSource"/> class.
        /// </summary>
        /// <param name="fontBytes">The font bytes.</param>
        public MemoryFontSource(byte[] fontBytes)
        {
            _fontBytes = fontBytes;
        }

        internal override FontFile2[] GetFontPrograms()
        {
            try
            {
                // Loads the font once and reuses the cached array afterwards. A failed load
                // returns an empty array and caches nothing, so the next call tries again.
                return _loadedFonts ??= [FontFile2.Load(new ByteArrayStream2(_fontBytes), FontFormat.TrueType)];
            }
            catch (Exception)
            { return []; }
        }
        /// <summary>
        /// Compares fonts using byte arrays they are made of.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj) => obj is MemoryFontSource arr1 ? PdfUtility.SameBytes(arr1.FontBytes, FontBytes) : base.Equals(obj);
        /// <summary>
        /// Releases the font bytes.
        /// </summary>
        public void Dispose()
        {
            // Drops only the byte array. A font already loaded stays cached and is still returned.
            _fontBytes = null;
        }
    }
}
