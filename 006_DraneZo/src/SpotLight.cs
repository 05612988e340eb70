/*
 * Models a spot light. The constructor precomputes the cutoff cosine and the unit direction from
 * position to target. ComputeIntensity writes the unit vector from a point to the light into a
 * caller array and returns the intensity. FillComponents scales that vector by the intensity, and
 * SampleLights computes it along a row of points.
 */
using System;
using System.Drawing;

internal sealed class SpotLight : NormalizedColor
{
	private float m_location_x;

	private float m_location_y;

	private float m_location_z;

	private float m_x;

	private float m_y;

	private float m_z;

	private float m_exponent;

	private float m_cutoff;

	private float m_cosAngleCutoff;

	private float[] m_dir = new float[3];

	public SpotLight(float location_x, float location_y, float location_z, float x, float y, float z, float exponent,
		float cutoff, Color specularColor)
		: base(specularColor)
	{
		m_location_x = location_x;
		m_location_y = location_y;
		m_location_z = location_z;
		m_x = x;
		m_y = y;
		m_z = z;
		m_exponent = exponent;
		m_cutoff = cutoff;
		// The cutoff is in degrees; only points within that angle of the axis receive light.
		m_cosAngleCutoff = (float)Math.Cos(NormalizedColor.DegreesToRadians(cutoff));
		m_dir[0] = x - location_x;
		m_dir[1] = y - location_y;
		m_dir[2] = z - location_z;
		// Position and target must differ, or the length is zero and the direction becomes NaN.
		float num = (float)(1.0 / Math.Sqrt(m_dir[0] * m_dir[0] + m_dir[1] * m_dir[1] + m_dir[2] * m_dir[2]));
		m_dir[0] *= num;
		m_dir[1] *= num;
		m_dir[2] *= num;
	}

	internal float ComputeIntensity(float x, float y, float z, float[] lightPos)
	{
		float num = m_location_x - x;
		float num2 = m_location_y - y;
		float num3 = m_location_z - z;
		float num4 = (float)(1.0 / Math.Sqrt(num * num + num2 * num2 + num3 * num3));
		num *= num4;
		num2 *= num4;
		num3 *= num4;
		// This is the cosine of the angle between the spot axis and the ray from the light to the
		// point.
		float num5 = 0f - (num * m_dir[0] + num2 * m_dir[1] + num3 * m_dir[2]);
		lightPos[0] = num;
		lightPos[1] = num2;
		lightPos[2] = num3;
		float num6 = 0f;
		if (num5 > m_cosAngleCutoff)
		{
			// Six squarings raise the ratio to the 64th power to soften the edge. At cosine 0.9
			// with cutoff cosine 0.8, (0.8/0.9)^64 is about 0.0005, so the factor is nearly 1, and
			// it falls to 0 at the cutoff.
			double num7 = m_cosAngleCutoff / num5;
			num7 *= num7;
			num7 *= num7;
			num7 *= num7;
			num7 *= num7;
			num7 *= num7;
			num7 *= num7;
			num7 = 1.0 - num7;
			num6 = (float)(num7 * Math.Pow(num5, m_exponent));
		}

		return num6;
	}

	internal override void FillComponents(float x, float y, float z, float[] values)
	{
		float num = ComputeIntensity(x, y, z, values);
		values[0] *= num;
		values[1] *= num;
		values[2] *= num;
	}

	internal override bool IsValid()
	{
		return false;
	}

	public float[][] SampleLights(float startX, float minY, float step, int count, float[][] pointsOnCircumference)
	{
		float[][] array = new float[count][];
		for (int i = 0; i < count; i++)
		{
			array[i] = new float[4];
		}

		for (int j = 0; j < count; j++)
		{
			// Row j holds the unit vector in slots 0 to 2 and the intensity in slot 3. Its point
			// has x = startX + j*step, y = minY, and z taken from slot 3 of the j-th circumference
			// point.
			array[j][3] = ComputeIntensity(startX, minY, pointsOnCircumference[j][3], array[j]);
			startX += step;
		}

		return array;
	}
}
