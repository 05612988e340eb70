/// <summary>
/// Performs four-dimensional multilinear interpolation over Table, which has GridSize points per
/// axis and OutputCount channels per point. Prepare must run first. It turns the per-axis strides
/// into 16 corner offsets, so offsets[1], [2], [4] and [8] are the strides of axes 0 to 3.
/// Interpolate clamps each input, scales it by GridSize − 1 and splits it into a cell and a
/// fraction; with GridSize 17, input 0.5 gives cell 8 and fraction 0. Each corner's weight is the
/// product of the fractions or their complements, so the weights sum to one. The clamped weighted
/// sums overwrite values.
/// </summary>
internal sealed class HyperCubeInterpolator : InterpolatorBase
{
	public override void Prepare()
	{
		int[] strides = new int[4]
		{
			OutputCount * GridSize * GridSize * GridSize,
			OutputCount * GridSize * GridSize,
			OutputCount * GridSize,
			OutputCount
		};
		offsets = new int[16];
		for (int corner = 0; corner < 16; corner++)
		{
			int offset = 0;
			for (int axis = 0; axis < 4; axis++)
			{
				if ((corner & (1 << axis)) != 0)
				{
					offset += strides[axis];
				}
			}
			offsets[corner] = offset;
		}
	}

	public override void Interpolate(float[] values)
	{
		byte maxIndex = (byte)(GridSize - 1);
		int[] cells = new int[4];
		float[] fractions = new float[4];
		for (int axis = 0; axis < 4; axis++)
		{
			float position = ByteFormatter.Clamp(values[axis]) * maxIndex;
			cells[axis] = (int)position;
			fractions[axis] = position - cells[axis];
		}
		for (int axis = 0; axis < 4; axis++)
		{
			InterpolatorBase.ClampCell(maxIndex, ref cells[axis], ref fractions[axis]);
		}
		int baseIndex = cells[0] * offsets[1] + cells[1] * offsets[2] + cells[2] * offsets[4] + cells[3] * offsets[8];
		float[] weights = new float[16];
		for (int corner = 0; corner < 16; corner++)
		{
			float weight = 1f;
			for (int axis = 3; axis >= 0; axis--)
			{
				weight *= ((corner & (1 << axis)) != 0) ? fractions[axis] : (1f - fractions[axis]);
			}
			weights[corner] = weight;
		}
		for (int channel = 0; channel < OutputCount; channel++)
		{
			float sum = 0f;
			for (int corner = 0; corner < 16; corner++)
			{
				sum += Table[baseIndex + offsets[corner] + channel] * weights[corner];
			}
			values[channel] = ByteFormatter.Clamp(sum);
		}
	}
}
