/*
 * Contract that takes a source as a file path or a stream and returns an IContainer document.
 */
using System.IO;

namespace DraneZo
{
    internal interface IDocumentSource2
    {
        IContainer GetDocument();

        void SetSource(string path);

        void SetSource(Stream stream);
    }
}
