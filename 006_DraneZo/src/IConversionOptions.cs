/*
 * Read-only context for a PDF format conversion: target format, document, strict and
 * validation-only flags, and shared helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IConversionOptions
{
DraneZo.PdfFormat GetFormat();
DraneZo.Document GetDocument();
bool IsStrict();
bool IsValidationOnly();
PageTree GetPageTree();
DraneZo.PdfFormatConversionOptions GetConversionOptions();
ConverterBase3 GetConverter();
IAnnotationCollection GetAnnotations();
PropertyBag GetProperties();
FontIndexBuilder GetFontIndexBuilder();
}
