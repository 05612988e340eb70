/*
 * Converts an Element4 to a ConvertedElement.
 */
#pragma warning disable 1591

internal interface IConverter
{
    ConvertedElement Convert(Element4 element);
}
