using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Aspose.Note;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.FileTypes;
using Aspose.Note.Saving;

internal sealed class NoteImageConverter : ImageConverterBase<Document, ImageSaveOptions>
{
    public NoteImageConverter(GalnoRas.Conversion.Options.Load.LoadOptions a) : base(a)
    {
    }

    /// <summary>
    /// Maps the image target to a Note save format. Jpg and Tif map to the same formats as Jpeg and
    /// Tiff.
    /// </summary>
    public override ImageSaveOptions CreateSaveOptions(Document a, ConvertOptions b)
    {
        var a_ = new Dictionary<ImageFileType, SaveFormat>
        {
            { ImageFileType.Bmp, SaveFormat.Bmp }, { ImageFileType.Jpeg, SaveFormat.Jpeg }, { ImageFileType.Jpg, SaveFormat.Jpeg },
            { ImageFileType.Gif, SaveFormat.Gif }, { ImageFileType.Tiff, SaveFormat.Tiff }, { ImageFileType.Tif, SaveFormat.Tiff },
            { ImageFileType.Png, SaveFormat.Png }
        };
        
        // Any target that is not in the map falls back to save format 1.
        return new ImageSaveOptions(a_.ContainsKey((ImageFileType)b.Format) ? a_[(ImageFileType)b.Format] : (SaveFormat)1);
    }
}
