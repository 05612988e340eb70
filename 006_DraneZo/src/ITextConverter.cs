/*
 * COM-visible contract that converts a sheet collection into ConvertedText.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Methods)]
internal interface ITextConverter
{
    ConvertedText ConvertText(ISheetCollection sheets);
}
