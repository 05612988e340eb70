/// <summary>
/// Orders LevelNode entries by depm descending, then depl ascending, returning -1, 1, or 0 when
/// both match. Each node comes from its object argument, or from the double itself when that
/// argument is NoteService.amwi. Example: depm 5 sorts before depm 3.
/// </summary>
sealed class DepthComparer : ComparerBase
{
    public static DepthComparer Instance;

    public override double __n40bbd77767c2eafd2448b00d(double x, object xObject, double y, object yObject)
    {
        LevelNode primitiveXObject2 = yObject == NoteService.amwi ? (LevelNode)(object)y : (LevelNode)yObject;
        LevelNode primitiveXObject1 = xObject == NoteService.amwi ? (LevelNode)(object)x : (LevelNode)xObject;

        if (primitiveXObject1.depm > primitiveXObject2.depm)
            return -1;
        if (primitiveXObject1.depm < primitiveXObject2.depm)
            return 1;
        if (primitiveXObject1.depm == primitiveXObject2.depm)
        {
            if (primitiveXObject1.depl < primitiveXObject2.depl)
            {
                return -1;
            }
            if (primitiveXObject1.depl > primitiveXObject2.depl)
            {
                return 1;
            }
        }

        return 0;
    }
}
