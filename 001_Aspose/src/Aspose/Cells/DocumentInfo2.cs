/*
 * Plain data holder for three strings and four integers; callers set and read the fields directly.
 */
namespace Aspose.Cells
{
    internal sealed class DocumentInfo2
    {
        internal string Title;
        internal string Author;
        internal string Subject;
        internal int Width;
        internal int Height;
        internal int Depth;
        internal int Offset;
    }
}
