/*
 * Thin static front for type detection. It passes a filename, or a stream with a name and an
 * assumed format, to ImageDetector, and uses TypeTranslator to convert between the IResourceType
 * and enum forms.
 */
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources
{
    public static class ResourceTypeDetector
    {
        public static IResourceType DetectTypeFromFilename(string filename)
            => TypeTranslator.ToInterface(ImageDetector.FromFilenameWithExtension(filename));

        public static IHtmlResource TryDetectResource
            (Stream inputResourceStream, string name, IResourceType assumptiveFormat)
            => TypeTranslator.ToInterface(
                ImageDetector.FromBinaryContent(inputResourceStream, name, 
                                                TypeTranslator.ToEnum(assumptiveFormat))
            );
    }
}
