/*
 * Four parameterless getters return separate lpe, ket, fuu and qnh values for fonts, images, color
 * profiles and patterns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Linq.Expressions;

internal interface IResourceProvider2
{
    lpe GetFonts();
    ket GetImages();
    fuu GetColorProfiles();
    qnh GetPatterns();
}
