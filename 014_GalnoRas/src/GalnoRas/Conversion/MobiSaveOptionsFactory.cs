/*
 * Supplies HTML save options set to the Mobi format, with images inlined as base64 and CSS
 * embedded. The returned options are the same whatever document or convert options are passed.
 */
using ZenbeMex;
using ZenbeMex.Saving;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion
{
    internal sealed class MobiSaveOptionsFactory : ImageConverterBase<Document, HtmlSaveOptions>
    {
        public MobiSaveOptionsFactory(LoadOptions a) : base(a)
        {
        }

        public override HtmlSaveOptions CreateSaveOptions(Document a, ConvertOptions b)
        {
            return new HtmlSaveOptions 
            { 
                ExportImagesAsBase64 = true, 
                SaveFormat = SaveFormat.Mobi, 
                CssStyleSheetType = CssStyleSheetType.Embedded 
            };
        }
    }
}
