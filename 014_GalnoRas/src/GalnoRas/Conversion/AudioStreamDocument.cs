/*
 * Wraps a source stream as a document that always reports exactly one page. Loading opens the
 * source stream, and the document info carries only the source file type and size.
 */
using System.IO;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion
{
    internal sealed class AudioStreamDocument : LoadedDocument<Stream>
    {
        internal AudioStreamDocument(ConvertRequestBuilder a) : this(a, new ConverterRegistry())
        {
        }

        internal AudioStreamDocument(ConvertRequestBuilder a, LoadSettings b) : base(a,b)
        {
        }

        public override int GetPageCount2()
        {
            // Fixed at one, so page-by-page conversion makes a single pass over the whole stream.
            return 1;
        }

        public override void LoadDocument()
        {
            document = base.OpenSource();
        }

        public override IDocumentInfo GetDocumentInfo()
        {
            return new AudioDocumentInfo(base.GetSourceFileType(), base.GetSourceSize());
        }
    }
}
