/*
 * Writes a property bag to a text writer and returns a write result.
 */
using System.IO;

internal interface ITextSerializer
{
    WriteResult Write(IPropertyBag4 properties, TextWriter writer);
}
