/// <summary>
/// Interpolates a four-input lookup table. BuildOffsets precomputes the flat-array offsets of a
/// grid cell's 16 corners, and must run before Interpolate. Interpolate clamps the inputs, finds
/// their cell, blends the corner entries with multilinear weights, and writes Channels outputs back
/// into the same array.
/// </summary>
internal sealed class QuadLinearInterpolator : CubeLut
{
	public override void BuildOffsets()
	{
		Offsets = new int[16];
		Offsets[0] = 0;
		// The strides are Channels·GridSize³ for the first input, Channels·GridSize² for the
		// second, Channels·GridSize for the third and Channels for the fourth. For example, 3
		// channels on a 2-point grid give 24, 12, 6 and 3.
		Offsets[1] = Channels * GridSize * GridSize * GridSize;
		Offsets[2] = Channels * GridSize * GridSize;
		// Bit 0 of the corner index steps the first input, bit 1 the second, bit 2 the third and
		// bit 3 the fourth, which matches the weight order below.
		Offsets[3] = Offsets[2] + Offsets[1];
		Offsets[4] = Channels * GridSize;
		Offsets[5] = Offsets[4] + Offsets[1];
		Offsets[6] = Offsets[4] + Offsets[2];
		Offsets[7] = Offsets[4] + Offsets[3];
		Offsets[8] = Channels;
		Offsets[9] = Offsets[8] + Offsets[1];
		Offsets[10] = Offsets[8] + Offsets[2];
		Offsets[11] = Offsets[8] + Offsets[3];
		Offsets[12] = Offsets[8] + Offsets[4];
		Offsets[13] = Offsets[8] + Offsets[5];
		Offsets[14] = Offsets[8] + Offsets[6];
		Offsets[15] = Offsets[8] + Offsets[7];
	}

	public override void Interpolate(float[] values)
	{
		byte maxX = (byte)(GridSize - 1);
		byte maxY = (byte)(GridSize - 1);
		byte maxZ = (byte)(GridSize - 1);
		byte maxW = (byte)(GridSize - 1);
		// Scales each input to grid units; for example, 0.6 on a 5-point grid gives 2.4, that is
		// cell 2 with a fraction of 0.4.
		float x = ColorMath3.Clamp01(values[0]) * (float)(int)maxX;
		float y = ColorMath3.Clamp01(values[1]) * (float)(int)maxY;
		float z = ColorMath3.Clamp01(values[2]) * (float)(int)maxZ;
		float w = ColorMath3.Clamp01(values[3]) * (float)(int)maxW;
		int ix = (int)x;
		int iy = (int)y;
		int iz = (int)z;
		int iw = (int)w;
		float fx = x - (float)ix;
		float fy = y - (float)iy;
		float fz = z - (float)iz;
		float fw = w - (float)iw;
		CubeLut.SplitCoordinate(maxX, ref ix, ref fx);
		CubeLut.SplitCoordinate(maxY, ref iy, ref fy);
		CubeLut.SplitCoordinate(maxZ, ref iz, ref fz);
		CubeLut.SplitCoordinate(maxW, ref iw, ref fw);
		float gw = 1f - fw;
		float gz = 1f - fz;
		float gy = 1f - fy;
		float gx = 1f - fx;
		int baseIndex = ix * Offsets[1] + iy * Offsets[2] + iz * Offsets[4] + iw * Offsets[8];
		float[] weights = new float[16]
		{
			gw * gz * gy * gx,
			gw * gz * gy * fx,
			gw * gz * fy * gx,
			gw * gz * fy * fx,
			gw * fz * gy * gx,
			gw * fz * gy * fx,
			gw * fz * fy * gx,
			gw * fz * fy * fx,
			fw * gz * gy * gx,
			fw * gz * gy * fx,
			fw * gz * fy * gx,
			fw * gz * fy * fx,
			fw * fz * gy * gx,
			fw * fz * gy * fx,
			fw * fz * fy * gx,
			fw * fz * fy * fx
		};
		// Outputs overwrite values in place, so the array needs at least four entries and at least
		// Channels entries.
		for (int i = 0; i < Channels; i++)
		{
			float sum = 0f;
			for (int j = 0; j < 16; j++)
			{
				sum += Table[baseIndex + Offsets[j] + i] * weights[j];
			}
			values[i] = ColorMath3.Clamp01(sum);
		}
	}
}
