/*
 * Ready flag with getter and setter, plus accessors for an lym source and a LineSegment brush.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IReadyState
	{
		lym GetSource();
		LineSegment GetBrush();
		bool IsReady();
		void SetReady(bool ready);
	}
}
