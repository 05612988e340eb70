/// <summary>
/// Builds a relative arc path segment, passing floats 3 and 4 first, then floats 0–2 and both
/// flags.
/// </summary>
internal sealed class SvgMatrixFactory : ParameterTypeBase
{
      protected override PathSeg CreateSegment()
      {
            return new SvgPathSegArcRel(floatValues[3], floatValues[4], floatValues[0], floatValues[1], floatValues[2], boolValues[0], boolValues[1]);
      }
}
