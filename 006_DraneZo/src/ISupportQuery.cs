/*
 * Script-facing contract exposing requiredFeatures, requiredExtensions and systemLanguage as
 * read-only koe values.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface ISupportQuery
{
    [DomName("requiredFeatures")]
    koe RequiredFeatures { get; }

    [DomName("requiredExtensions")]
    koe RequiredExtensions { get; }

    [DomName("systemLanguage")]
    koe SystemLanguage { get; }
}
