/*
 * Parses text into a double through one method that implementers provide.
 */
namespace DraneZo
{
    internal interface INumberParser
    {
        double ParseDouble(string text);
    }
}
