/*
 * Kinds of path segments: lines, moves, Bezier curves, arcs and their poly forms.
 */
namespace Aspose.Cells.Ods.DataInfo
{
	internal enum ODSSegmentType
	{
		SegmentNone,
		SegmentLine,
		SegmentMove,
		SegmentBezier,
		SegmentQuadraticBezier,
		SegmentArc,
		SegmentPolyLine,
		SegmentPolyBezier,
		SegmentPolyQuadraticBezier,
		/// <summary>
		/// At -1 this sits outside the 0 to 8 range used by the real segment kinds.
		/// </summary>
		SEGMENT_TYPE_FORCE_DWORD = -1
	};
}
