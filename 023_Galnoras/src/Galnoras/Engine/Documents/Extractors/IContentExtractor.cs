/*
 * Extracts content as a string, or writes it to a stream or writer.
 */
namespace Galnoras.Engine.Documents.Extractors
{
    using System.IO;

    public interface IContentExtractor
    {
        string Extract();

        void ExtractTo(Stream stream);

        void ExtractTo(StreamWriter writer);
    }
}
