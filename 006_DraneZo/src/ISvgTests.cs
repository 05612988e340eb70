/*
 * Exposes requiredFeatures, requiredExtensions and systemLanguage to scripts as read-only members,
 * each typed as wxo.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface ISvgTests
{
    [DomName("requiredFeatures")]
    wxo RequiredFeatures { get; }
    [DomName("requiredExtensions")]
    wxo RequiredExtensions { get; }
    [DomName("systemLanguage")]
    wxo SystemLanguage { get; }
}
