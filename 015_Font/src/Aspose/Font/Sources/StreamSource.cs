using System.IO;

namespace Aspose.Font.Sources
{
    /// <summary> The stream source of a font. </summary>
    public abstract class StreamSource
    {
        private long offset;

        /// <summary> A font file stream, ready to use. </summary>
        /// <remarks> Use "using" to ensure that the stream has been closed. </remarks>
        public abstract Stream GetFontStream();

        internal virtual long GetStreamLength()
        {
            Stream stream = GetFontStream();
            try
            {
                return stream.Length;
            }
            finally
            {
                if (MustCloseAfterUse())
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary> A clone operator to be able to have multiple streams for different thread usage. </summary>
        public abstract object Clone();

        /// <summary> If true it is recommended to call close on internal stream after the operations are complete. </summary>
        public virtual bool MustCloseAfterUse()
        {
            return true;
        }

        /// <summary> Offset in stream (in bytes) for font(s) in TTC/OTC file. </summary>
        public long Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }
    }
}
