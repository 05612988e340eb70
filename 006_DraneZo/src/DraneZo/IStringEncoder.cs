/*
 * Converts between uint codes and text, measuring lengths in both directions and optionally taking
 * explicit lengths.
 */
namespace DraneZo
{
    internal interface IStringEncoder
    {
        int GetLength(uint code);
        string ToText(uint code, int length);
        string ToText(uint code);
        uint ToCode(string text, int length);
        int Measure(string text);
        uint ToCode(string text);
    }
}
