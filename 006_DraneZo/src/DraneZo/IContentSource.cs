/*
 * Content that loads from a stream or a file path and returns its text.
 */
using System.IO;

namespace DraneZo
{
    internal interface IContentSource
    {
        string GetContent();
        void Load(Stream stream);
        void Load(string path);
    }
}
