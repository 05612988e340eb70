using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Memory stream as a font source
    /// </summary>
    public sealed class MemoryFontSource : FontSource, System.IDisposable
    {
        private byte[] fontData;
        private FontProgram[] fontBaseCollection;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="fontBytes">Byte array which consists font</param>
        public MemoryFontSource(byte[] fontBytes)
        {
            // The array is held by reference, so later changes by the caller show through
            // FontBytes and any later load.
            fontData = fontBytes;
        }

        /// <summary>
        /// Byte array
        /// </summary>
        public byte[] FontBytes { get { return fontData; } }

        /// <summary>
        /// Gets font programs
        /// </summary>
        /// <returns>Font programs</returns>
        internal override FontProgram[] GetFontPrograms()
        {
            try
            {
                // The font is loaded once, always as TrueType, and then reused.
                if (fontBaseCollection == null)
                    fontBaseCollection = new FontProgram[] { FontProgram.Load(new ByteArrayDataSource(fontData), FontFileFormat.TTF) };
                return fontBaseCollection;
            }
            catch (Exception)
            {
                // A failed load returns an empty set and caches nothing, so the next call tries
                // again.
                return new FontProgram[0];
            }
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current MemoryFontSource
        /// </summary>
        /// <param name="obj">The Object to compare with the current MemoryFontSource</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Another MemoryFontSource is judged by AngleMath.ArraysEqual on both byte arrays; any
            // other object falls back to base equality.
            if (obj is MemoryFontSource) return AngleMath.ArraysEqual(((MemoryFontSource)obj).FontBytes, FontBytes);
            return base.Equals(obj);
        }

        /// <summary>
        /// Free resources
        /// </summary>
        public void Dispose()
        {
            // Only the byte reference is dropped. Font programs already loaded stay cached and are
            // still returned.
            fontData = null;
        }
    }
}
