/*
 * Connection targets with explicit gaps: 0 to 4, then ToAngle 7 and ConnectionPoint 100.
 */
namespace Aspose.Diagram {
    public enum ToPartValue {
        None = 0,
        GuideX = 1,
        GuideY = 2,
        WholeShape = 3,
        GuideIntersection = 4,
        ToAngle = 7,
        ConnectionPoint = 100,
        Undefined = int.MinValue,
    }
}
