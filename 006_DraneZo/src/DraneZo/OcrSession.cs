/*
 * Holds one OCR engine from ChannelFactory.CreateChannel and a language fixed at construction, and
 * passes each image to the engine together with that language. Recognize throws
 * ObjectDisposedException after Dispose and ArgumentNullException for a null image, before the
 * engine is called.
 */
using System.Drawing;
using DraneZo.Ocr;

using System.Runtime;
using System;

namespace DraneZo
{
    internal sealed class OcrSession : IDisposable
    {
        private readonly IOcrEngine engine;
        private bool disposed;
        private readonly OcrLanguage language;
        internal OcrSession(OcrLanguage language, bool useChannel)
        {
            this.engine = ChannelFactory.CreateChannel(useChannel);
            this.language = language;
        }

        internal string Recognize(Image image)
        {
            ThrowIfDisposed();
            if (image == null)
                throw new ArgumentNullException(global::DraneZo.StringDecoder2.GetString(1580950602));

            return engine.__nf8feaad9ad594b8fef33bfb6(image, this.language);
        }

        /// <summary>
        /// A second call returns early. disposed is set only after engine.Dispose returns, so if
        /// that throws, a later Dispose tries again.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            engine.Dispose();
            disposed = true;
        }

        private void ThrowIfDisposed()
        {
            if (!disposed)
                return;

            throw new ObjectDisposedException(global::DraneZo.StringDecoder2.GetString(1580950623));
        }
    }
}
