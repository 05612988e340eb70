/// <summary>
/// Builds a relative cubic segment from floatValues, passing entries 4 and 5 first.
/// </summary>
internal sealed class MatrixBuilder : FloatTypeProvider
{
    protected override PathSeg __n8422befc387bcf210241da3d()
    {
        return new CurvetoCubicRelSegment(floatValues[4], floatValues[5], floatValues[0], floatValues[1], floatValues[2], floatValues[3]);
    }
}
