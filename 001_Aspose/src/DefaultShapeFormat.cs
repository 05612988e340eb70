/*
 * Builds a chart layout over a ChartContext2 with a new ElementRenderer and AreaDefaults, sets
 * Solid and White via alqs() and Solid and Black via alqr(), and returns the parts cast back.
 */
using System.Drawing;

internal sealed class DefaultShapeFormat : ChartLayout
{
	internal DefaultShapeFormat(ChartContext2 context)
	{
		alqh = context;
		alqj = new ElementRenderer((ChartElement)context);
		alqi = new AreaDefaults(context);
		alqs().acpr(ChartLayoutOption.Solid);
		alqs().acpq(Color.White);
		alqr().aohy(ChartLayoutOption.Solid);
		alqr().bgxg(Color.Black);
	}

	internal ChartContext2 GetHost()
	{
		return (ChartContext2)alqh;
	}

	internal ElementRenderer GetFillFormat()
	{
		return (ElementRenderer)alqj;
	}

	internal AreaDefaults GetLineFormat()
	{
		return (AreaDefaults)alqi;
	}
}
