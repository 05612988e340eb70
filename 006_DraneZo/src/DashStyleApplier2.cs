/*
 * Copies the context's samples with each zero replaced by 1, passes them with the frame count to
 * the state as a Waveform, then casts the frame count to a DashStyle for bcpb and bcoo.
 */
using System.Drawing.Drawing2D;

internal sealed class DashStyleApplier2 : GuardedOperation
{
	protected override void Execute()
	{
		// The context must be a SampleData, or the as-cast yields null and the next line throws.
		SampleData sampleData = GetContext() as SampleData;
		float[] array = new float[sampleData.GetSamples().Length];
		for (int i = 0; i < sampleData.GetSamples().Length; i++)
		{
			float num = sampleData.GetSamples()[i];
			// Samples {0, 2.5, 0} become {1, 2.5, 1}, and the source samples are not written.
			if (num == 0f)
			{
				num = 1f;
			}
			array[i] = num;
		}
		Waveform lineDashComponents = new Waveform(sampleData.GetFrameCount(), array);
		GetState().bcrj().anaz(lineDashComponents);
		DashStyle dashStyle = (DashStyle)sampleData.GetFrameCount();
		GetState().bcpb(dashStyle);
		GetState().bcoo(dashStyle);
	}
}
