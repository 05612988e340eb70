/*
 * Moves a color that fails the caller's test along a fixed line in lightness–chroma space, keeping
 * its hue. It maps the first three components to Lab and then LCh, bisects over lightness for two
 * points on the curve that math.Lerp gives for that hue, and writes back where those points' line
 * crosses the line from the color to the pivot.
 */
using System;

internal sealed class BisectionSolver : ColorOperation
{
	public void Refine(float[] color, FloatArrayPredicate isAcceptable, IVectorMath math)
	{
		if (isAcceptable(color))
		{
			return;
		}
		if (math == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580214966));
		}
		// Only the first three components are read and written back; any further entries of color
		// are left alone.
		float[] array = new float[3];
		Array.Copy(color, array, array.Length);
		LabPcsConverter.UnitRangeToLab(array);
		float[] lch = LabPcsConverter.LabToLch(array);
		float lightness = lch[0];
		float chroma = lch[1];
		float hue = lch[2];
		// The pivot sits at zero chroma, and the result always lies on the line joining the pivot
		// and the original color.
		float pivotLightness = math.Abs(hue);
		// Target direction in degrees from the pivot to the color; each probe's direction is
		// compared with it.
		float targetAngle = (float)(Math.Atan2(chroma, pivotLightness - lightness) * 180.0 / 3.1415926535897931);
		// A -1 chroma means that side has no point within tolerance yet.
		float lowerChroma = -1f;
		float lowerLightness = -1f;
		float upperChroma = -1f;
		float upperLightness = -1f;
		float previousLightness = pivotLightness;
		float probeLightness = lightness;
		float probeChroma = math.Lerp(hue, probeLightness);
		if (probeChroma < 0f)
		{
			return;
		}
		while (true)
		{
			// A side is recorded only within 0.005 degrees of the target, and the loop ends only
			// once both sides have a point.
			double angleDelta = (float)Math.Atan2(probeChroma, pivotLightness - probeLightness) * 180.0 / 3.1415926535897931 - targetAngle;
			if (angleDelta <= 0.0)
			{
				if (Math.Abs(angleDelta) <= 0.0049999998882412910)
				{
					lowerChroma = probeChroma;
					lowerLightness = probeLightness;
					if (upperChroma >= 0f)
					{
						break;
					}
				}
				float current = probeLightness;
				// Each step moves half the gap to the previous probe: with L=60 and pivot 40 the
				// first step is 10 (to 70), the next 5.
				probeLightness += (float)(Math.Abs(previousLightness - probeLightness) / 2.0);
				previousLightness = current;
			}
			else
			{
				if (Math.Abs(angleDelta) <= 0.0049999998882412910)
				{
					upperChroma = probeChroma;
					upperLightness = probeLightness;
					if (lowerChroma >= 0f)
					{
						break;
					}
				}
				float current = probeLightness;
				probeLightness -= (float)(Math.Abs(previousLightness - probeLightness) / 2.0);
				previousLightness = current;
			}
			probeChroma = math.Lerp(hue, probeLightness);
		}
		// Example: C=80, L=60, pivot 40 give slope 0.25 and intercept 40; edge points (70,55) and
		// (60,58) give edgeSlope -0.3, so the result is C≈65.45, L≈56.36.
		double slope = (pivotLightness - lightness) / (0.0 - chroma);
		double intercept = lightness - slope * chroma;
		double edgeSlope = (upperLightness - lowerLightness) / (upperChroma - lowerChroma);
		double resultChroma = (lowerLightness - edgeSlope * lowerChroma - intercept) / (slope - edgeSlope);
		double resultLightness = slope * resultChroma + intercept;
		lch[0] = (float)resultLightness;
		lch[1] = (float)resultChroma;
		lch[2] = hue;
		array = LabPcsConverter.LchToLab(lch);
		LabPcsConverter.LabToUnitRange(array);
		Array.Copy(array, color, array.Length);
	}
}
