/*
 * Geometry context mapping yjk points and zsl lengths, the axis chosen by the horizontal flag,
 * into coordinates, with a translatable origin, a transform lookup, size and visibility.
 * GetPathState and CreateBrush carry idp(true).
 */
using System.Drawing;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IGeometry2
    {
		PointF Map(yjk point);
        double Map(zsl length, bool horizontal);
		void Translate(double dx, double dy);
		PointF GetOrigin();

		void SetOrigin(PointF origin);
		INumberLookup GetTransform();

		[idp(true)]
		hui GetPathState();

		[idp(true)]
		wnz CreateBrush(ITransformer transformer, LineSegment segment);
		double GetWidth();
		double GetHeight();
		bool IsVisible();
		void SetVisible(bool visible);
    }
}
