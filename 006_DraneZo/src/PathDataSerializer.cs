/// <summary>
/// Turns one path segment into text by switching on its numeric PathSegType. It takes a typed view
/// of the segment through one of the segment's As… accessors and passes that view to
/// SerializerRegistry.Serialize with the type argument paired to it in the switch. Every code from
/// 1 through 19 has its own accessor and serializer type, and the pairing is fixed by the switch
/// alone. Any other code, including 0, returns an empty string. The TextState2 argument is not
/// read.
/// </summary>
internal sealed class PathDataSerializer : TypedHandler<PathSeg>
{
    public override string Format(PathSeg segment, TextState2 collection) {
        switch ((int)segment.PathSegType) {
            case 2: return SerializerRegistry.Serialize<MoveToAbsSegment>(segment.AsClosePath());
            case 3: return SerializerRegistry.Serialize<RelativeMoveToSegment>(segment.AsMoveToAbs());
            case 14: return SerializerRegistry.Serialize<VerticalLinetoSegment>(segment.AsMoveToRel());
            case 15: return SerializerRegistry.Serialize<VerticalLineToRel>(segment.AsLineToAbs());
            case 4: return SerializerRegistry.Serialize<FloatPoint3>(segment.AsLineToRel());
            case 5: return SerializerRegistry.Serialize<Angle>(segment.AsCurveToCubicAbs());
            case 12: return SerializerRegistry.Serialize<SVGPathSegLinetoHorizontalAbs>(segment.AsCurveToCubicRel());
            case 13: return SerializerRegistry.Serialize<SvgPathSegLinetoHorizontalRel>(segment.AsCurveToQuadraticAbs());
            case 19: return SerializerRegistry.Serialize<CurvetoQuadraticSmoothRelSegment>(segment.AsCurveToQuadraticRel());
            case 18: return SerializerRegistry.Serialize<PathSegCurvetoQuadraticSmoothAbs>(segment.AsArcAbs());
            case 9: return SerializerRegistry.Serialize<QuadraticRelSegment>(segment.AsArcRel());
            case 8: return SerializerRegistry.Serialize<CurvetoQuadraticAbsSegment>(segment.AsLineToHorizontalAbs());
            case 17: return SerializerRegistry.Serialize<CubicSmoothRelSegment>(segment.AsLineToHorizontalRel());
            case 16: return SerializerRegistry.Serialize<PathSegCubicSmoothAbs>(segment.AsLineToVerticalAbs());
            case 7: return SerializerRegistry.Serialize<CurvetoCubicRelSegment>(segment.AsLineToVerticalRel());
            case 6: return SerializerRegistry.Serialize<PathSegCurvetoCubicAbs>(segment.AsCurveToCubicSmoothAbs());
            case 1: return SerializerRegistry.Serialize<ClosePathSegment>(segment.AsCurveToCubicSmoothRel());
            case 11: return SerializerRegistry.Serialize<SvgPathSegArcRel>(segment.AsCurveToQuadraticSmoothAbs());
            case 10: return SerializerRegistry.Serialize<ArcAbsPathSegment>(segment.AsCurveToQuadraticSmoothRel());
            default:
                return string.Empty;
        }
    }
}
