/*
 * Holds font bytes in memory as a font source; it can clone itself with its own copy of the bytes,
 * or expose them as a one-element list holding a ByteSource.
 */
using System;
using System.Collections;

#pragma warning disable 1591, 0618
namespace Aspose.Diagram {
    public class MemoryFontSource : FontSourceBase {
        private byte[] fontData;

        public MemoryFontSource(byte[] fontData) {
            this.fontData = fontData;
        }

        public byte[] FontData {
            get { return this.fontData; }
        }

        public override FontSourceType Type {
            get { return FontSourceType.MemoryFont; }
        }

        /// <summary>
        /// Copies every byte into a new array, so the clone never shares this instance's buffer; a
        /// null buffer throws at the Length read.
        /// </summary>
        internal override FontSourceBase __n2e701266b0990c04fd0dbba9() {
            byte[] copy = new byte[fontData.Length];
            Array.Copy(fontData, 0, copy, 0, copy.Length);
            return new MemoryFontSource(copy);
        }

        internal override ArrayList __n710256d36b9afef3a3444ce2() {
            ArrayList sources = new ArrayList();
            sources.Add(new ByteSource(fontData));

            return sources;
        }
    }
}
