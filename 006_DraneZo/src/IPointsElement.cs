/*
 * COM-visible element exposing read-only points and animatedPoints, both typed as wcl.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IPointsElement
{
	[DomProperty("points")]
	wcl Points
	{
		get;
	}

	[DomProperty("animatedPoints")]
	wcl AnimatedPoints
	{
		get;
	}
}
