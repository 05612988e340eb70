/*
 * Declares three sets of numeric switches for page output: scaling choices, smoothing options and
 * render options. Members carry explicit values; in the scaling and smoothing sets these are
 * distinct powers of two, so callers combine them with bitwise OR and test them with AND. None is
 * zero and adds nothing to any combination.
 */
using KViewLib;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Public scaling choices without a Flags attribute, yet 1, 2 and 4 are separate bits:
    /// AutoSelectPageOrientation | KeepAspectRatio gives 3, and (value &amp; UpscaleTinyImages) !=
    /// 0 tests the third choice.
    /// </summary>
    public enum EScalingFlags
    {
        None = 0,
        AutoSelectPageOrientation = 1,
        KeepAspectRatio = 2,
        UpscaleTinyImages = 4
    }

    /// <summary>
    /// Internal smoothing switches; bits 0x08 and 0x10 are unassigned, so text plus image smoothing
    /// is 0x01 | 0x04 = 0x05, and adding linear resampling gives 0x25.
    /// </summary>
    enum ESmoothFlags
    {
        None = 0, // This value is ignored
        kPDPageDrawSmoothText = 0x01,            // PDRenderSmoothType.kPDLXSmoothText
        kPDPageDrawSmoothLineArt = 0x02,
        kPDPageDrawSmoothImage = 0x04,           // PDRenderSmoothType.kPDLXSmoothImage
        kPDPageImageResampleLinear = 0x20,       // PDRenderSmoothType.kPDLXImageResampleLinear
        kPDPageImageAntiAlias = 0x40,            // PDRenderSmoothType.kPDLXImageAntiAlias
    }

    /// <summary>
    /// Internal render switches, each a single bit between 0x0001 and 0x40000000; for example
    /// kPDPageIsPrinting | kPDPageNoDither gives 0x40000080.
    /// </summary>
    enum ERenderFlag
    {
        None = 0, // This value is ignored
        kPDPageIsPrintPreviewing = 0x0002,            // PDRenderFlags.kPDLXFlagIsPrintPreviewing
        kPDPageDoLazyErase = 0x0001,                  // PDRenderFlags.kPDLXShouldDoLazyErase
        kPDPageForceGDIPort = 0x0002,                 // PDRenderFlags.kPDLXForceGDIPort
        kPDPageUseAnnotFaces = 0x00000040,            // PDRenderFlags.kPDLXFlagDrawAnnot
        kPDPageIsPrinting = 0x00000080,               // PDRenderFlags.kPDLXFlagIsPrinting
        kPDPageDisplayOverPrintPreview = 0x00000100,  // PDRenderFlags.kPDLXFlagOverPrintPreview
        kPDPageUsePreciseColorConv = 0x00000200,      // PDRenderFlags.kPDLXFlagPreciseColorConv
        kPDPageUseTrapAnnots = 0x00002000,            // PDRenderFlags.kPDLXFlagUseTrapAnnot
        kPDPageDirectlyImposed = 0x00004000,          // PDRenderFlags.kPDLXFlagDirectlyImposed
        kPDPageIsPSPrinting = 0x00008000,             // PDRenderFlags.kPDLXFlagIsPostscriptPrinting
        kPDPageEmitPageGroup = 0x00010000,            // PDRenderFlags.kPDLXFlagEmitPageGroup
        kPDPageUsePrinterMarkAnnots = 0x00020000,     // PDRenderFlags.kPDLXFlagUsePrinterMarkAnnot
        kPDPagePassOPItoAGMPort = 0x00040000,         // PDRenderFlags.kPDLXFlagPassOPItoAGMPort
        kPDPagePassMetadatatoAGMPort = 0x00080000,     // PDRenderFlags.kPDLXFlagPassMetadatatoAGMPort
        kPDPagePassOCtoAGMPort = 0x00100000,          // PDRenderFlags.kPDLXFlagPassOCtoAGMPort
        kPDPageUseSignatureAnnotsOnly = 0x00200000,   // PDRenderFlags.kPDLXFlagUseSignatureAnnotsOnly
        kPDPageDoNotDownloadFonts = 0x00400000,       // PDRenderFlags.kPDLXFlagDoNotDownloadFonts 
        kPDPageWritingToEMF = 0x00400000,             // PDRenderFlags.kPDLXFlagWritingToEMF
        kPDPageDoNotSubstituteWorkingSpaces = 0x00800000, // PDRenderFlags.kPDLXFlagDoNotSubstituteWorkingSpaces
        kPDPageSwapComponents = 0x01000000,                // PDRenderFlags.kPDLXFlagSwapComponents
        kPDPageSuppressRasterAlpha = 0x02000000,      // PDRenderFlags.kPDLXFlagSuppressRasterAlpha
        kPDPageWorkingSpacesOnlyForChange = 0x04000000, // PDRenderFlags.kPDLXFlagWorkingSpacesOnlyForChange
        kPDPageUseStampAnnotsOnly = 0x08000000,           // PDRenderFlags.kPDLXFlagUseStampAnnotsOnly
        kPDPageNoDither = 0x40000000                 // PDRenderFlags.kPDLXFlagNoDither
    }
}
