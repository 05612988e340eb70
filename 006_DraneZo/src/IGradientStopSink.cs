/*
 * Sets a gradient stop from an integer, a color and a float position.
 */
using System.Drawing;

internal interface IGradientStopSink
{
	void SetStop(int stops, Color color, float position);
}
