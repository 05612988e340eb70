/*
 * Output buffer for PDF-style content with nested object and array begin and end calls, a depth
 * value, stream items by index, font size, and character writes that carry codes and widths.
 */
namespace DraneZo
{
    internal interface IPdfWriter : IOutputBuffer
    {
        IGraphicsState2 GetStream();
        int GetDepth();
        IGraphicsState2 GetItem(int index);
        void BeginObject();
        void EndObject();
        void BeginArray();
        void EndArray();
        void SetFontSize(int size);
        void WriteName();
        void WriteValue(int index, kop value);
        void Flush2();
        void WriteChars(char[] chars, int[] codes, int[] widths, bool isVertical);
    }
}
