using System.Collections.Generic;

internal sealed class SampleData : Pair6
{
	private int frameCount;

	private double duration;

	private float[] samples;

	public double GetDuration()
	{
		return duration;
	}

	public int GetFrameCount()
	{
		return frameCount;
	}

	public float[] GetSamples()
	{
		return samples;
	}

	/// <summary>
	/// Reads the frame count and duration, then numbers until the stream ends, so the sample count
	/// depends on the stream length, not on frameCount.
	/// </summary>
	public static SampleData ReadFrom(ReaderStream stream)
	{
		SampleData sampleData = new SampleData();
		sampleData.frameCount = stream.CreateListReader().ReadInt();
		sampleData.duration = stream.CreateItemReader(ReaderOptions.None).ReadDouble();
		List<float> values = new List<float>();
		while (!stream.IsAtEnd())
		{
			values.Add((float)stream.CreateLengthReader().ReadNumber());
		}
		sampleData.samples = values.ToArray();
		return sampleData;
	}
}
