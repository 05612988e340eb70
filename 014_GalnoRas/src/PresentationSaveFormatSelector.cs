/*
 * Picks the presentation library's save format for the requested presentation output type. When
 * the load options ask to show hidden slides, it first unhides every hidden slide. These slide
 * changes are made on the passed document itself. A requested type outside the twelve mapped
 * formats raises FileTypeNotSupportedException.
 */
using System.Collections.Generic;

using Aspose.Slides.Export;

using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

using Presentation = Aspose.Slides.Presentation;

/// <summary>
/// <see cref="Presentation"/> save format selector.
/// </summary>
internal sealed class PresentationSaveFormatSelector : ImageConverterBase<Presentation, SaveFormat>
{
    public PresentationSaveFormatSelector(GalnoRas.Conversion.Options.Load.LoadOptions loadingOptions) : base(loadingOptions)
    {
    }

    /// <inheritdoc/>
    public override SaveFormat SelectSaveFormat(Presentation document, ConvertOptions convertOptions)
    {
        // When LoadOptions are not presentation load options, a new default instance supplies the
        // flag.
        if ((this.LoadOptions as GalnoRas.Conversion.Options.Load.PresentationLoadOptions ?? new GalnoRas.Conversion.Options.Load.PresentationLoadOptions()).ShowHiddenSlides)
        {
            foreach (var slide in document.Slides)
            {
                if (slide.Hidden)
                {
                    // Runs only for hidden slides, so this sets Hidden to false.
                    slide.Hidden = !slide.Hidden;
                }
            }
        }

        var saveFormats = new Dictionary<PresentationFileType, SaveFormat>
        {
            { PresentationFileType.Pptx, SaveFormat.Pptx },
            { PresentationFileType.Pps, SaveFormat.Pps },
            { PresentationFileType.Ppt, SaveFormat.Ppt },
            { PresentationFileType.Odp, SaveFormat.Odp },
            { PresentationFileType.Otp, SaveFormat.Otp },
            { PresentationFileType.Ppsx, SaveFormat.Ppsx },
            { PresentationFileType.Potx, SaveFormat.Potx },
            { PresentationFileType.Potm, SaveFormat.Potm },
            { PresentationFileType.Ppsm, SaveFormat.Ppsm },
            { PresentationFileType.Pptm, SaveFormat.Pptm },
            { PresentationFileType.Fodp, SaveFormat.Fodp },
            { PresentationFileType.Pot, SaveFormat.Pot }
        };

        // convertOptions must be PresentationConvertOptions; any other type throws
        // InvalidCastException at this cast.
        var format = ((PresentationConvertOptions)convertOptions).Format;
        // A type such as Pptx returns SaveFormat.Pptx. A type missing from the table falls through
        // to the throw.
        if (saveFormats.ContainsKey(format))
        {
            return saveFormats[format];
        }

        throw new FileTypeNotSupportedException(format);
    }
}
