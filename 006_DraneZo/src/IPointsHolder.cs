/*
 * Exposes points and animatedPoints, both of type ctv, as read-only DOM properties.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IPointsHolder {
    [DomName("points")]
    ctv Points {
        get;
    }
    [DomName("animatedPoints")]
    ctv AnimatedPoints {
        get;
    }

}
