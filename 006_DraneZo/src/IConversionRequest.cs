/*
 * View of one PDF format conversion: target format, source document, optimize and linearize flags,
 * options, and related settings.
 */
using DraneZo;

internal interface IConversionRequest
{
	PdfFormat GetFormat();

	Document GetDocument();

	bool IsOptimized();

	bool IsLinearized();

	IAnnotationManager GetSecurity();

	PdfFormatConversionOptions GetConversionOptions();

	jmg GetMetadata();

	IBindingTarget GetTrace();

	IFlagSet GetSettings();

	cda GetPermissions();

	kuv GetFonts();
}
