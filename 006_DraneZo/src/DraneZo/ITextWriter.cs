/*
 * Text writer with length, position, clear and trim, plus writes of text, single characters and
 * newlines.
 */
namespace DraneZo
{
    internal interface ITextWriter
    {
        int GetLength();
        int GetPosition();
        void Clear();
        void Trim();
        void WriteText(string text);
        void Write(string text);
        void Write(char value);
        void NewLine();
    }
}
