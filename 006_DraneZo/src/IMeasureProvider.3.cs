/*
 * Measures a text string and returns its size as a double.
 */
using System.Resources;

internal interface IMeasureProvider
{
    double MeasureText(string text);
}
