/*
 * Same bit values as SnapExtensions member for member, such as SnapToEndPointExtension at 8, so a
 * cast between the two keeps each bit, but this enum has no Flags attribute.
 */
namespace Aspose.Diagram {
    public enum SnapExtensionsValue {
        SnapToNothing = 0,
        SnapToAlignmentBoxExtension = 1,
        SnapToCenterAxisExtension = 2,
        SnapToCurveTangentExtension = 4,
        SnapToEndPointExtension = 8,
        SnapToMidPointExtension = 16,
        SnapToLinearExtension = 32,
        SnapToCurveExtension = 64,
        SnapToEndPointPerpendicularExtension = 128,
        SnapToMidPointPerpendicularExtension = 256,
        SnapToEndPointHorizontalExtension = 512,
        SnapToEndPointVerticalExtension = 1024,
        SnapToEllipseCenterExtension = 2048,
        SnapToIsometricAnglesExtension = 4096,
        /// <summary>
        /// Undefined uses int.MinValue, the sign bit, clear of all thirteen single-bit members.
        /// </summary>
        Undefined = int.MinValue,
    }
}
