/*
 * Reads three vertex indices from a binary stream when built, and later turns the matching
 * vertices into a solid-filled triangle that is added to the recorder's container.
 */
using System.Drawing;

internal sealed class TriangleFill : SegmentRenderer
{
	private long firstIndex;

	private long secondIndex;

	private long thirdIndex;

	private GraphicsRecorder recorder;

	internal TriangleFill(ExtendedBinaryInput reader, GraphicsRecorder recorder)
	{
		firstIndex = reader.ReadUInt32();
		secondIndex = reader.ReadUInt32();
		thirdIndex = reader.ReadUInt32();
		this.recorder = recorder;
	}

	internal override void RenderSegments(jep[] vertices)
	{
		PointF first = new PointF((float)vertices[(int)firstIndex].brup, (float)vertices[(int)firstIndex].bruq);
		PointF second = new PointF((float)vertices[(int)secondIndex].brup, (float)vertices[(int)secondIndex].bruq);
		PointF third = new PointF((float)vertices[(int)thirdIndex].brup, (float)vertices[(int)thirdIndex].bruq);
		FilledShape triangle = FilledShape.qkl(first, second, third);
		// The fill uses only the first vertex's colour, with alpha forced to 255.
		triangle.qkl(new SolidBrush(Color.FromArgb(255, vertices[(int)firstIndex].brur)));
		// Takes a value from the recorder's current state, so the triangle follows the state at
		// render time.
		triangle.qkn(recorder.GetState().byrs());
		recorder.GetContainer().ahqk(triangle);
	}
}
