using System;
using System.Threading;

// Base class for steps that produce pixel buffers, optionally applying the sRGB transfer curve
internal class ColorSpace6
{

	// Whether the sRGB transfer curve is applied
	private readonly bool useGamma;

	// Label under which the step is registered for deferred execution
	private string label;

	// Position at which the step was registered
	private int index;

	protected ColorSpace6(string renderDetails, bool willRender)
	{
		label = renderDetails;
		useGamma = willRender;
	}

	// Check if the sRGB transfer curve is applied
	protected bool GetUseGamma()
	{
		return useGamma;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal void SetIndex(int A_0)
	{
		index = A_0;
	}

	// Virtual method to prepare the pixel buffer
	protected virtual PixelBuffer BuildResult(RenderContext canvas, Bounds4 bbox, Bounds4 ctm)
	{
		// Create the pixel buffer for the intersected area
		PixelBuffer renderingInstruction = new PixelBuffer(Bounds4.Intersect(bbox, ctm));
		// The curve flag travels with the buffer so later conversions know whether its values are
		// sRGB-encoded or already linear.
		renderingInstruction.SetSrgbCurve(useGamma);

		return renderingInstruction;
	}

	// Build the result and let derived steps process it
	public virtual PixelBuffer Process(RenderContext canvas, Bounds4 bbox, Bounds4 ctm, CancellationToken token)
	{
		// The result is built first, so derived steps only ever see a finished buffer in
		// OnProcessed.
		PixelBuffer renderingInstruction = BuildResult(canvas, bbox, ctm);
		OnProcessed(canvas, bbox, renderingInstruction, token);

		return renderingInstruction;
	}

	// Add the step for delayed execution
	internal virtual void Register(RenderContext canvas, Bounds4 bbox, Bounds4 ctm, CancellationToken token)
	{
		// Set the registration index
		SetIndex(canvas.GetFactories().Count);

		// Add the step to be executed later
		canvas.GetFactories().Add(new Tuple<string, Func<PixelBuffer>>(GetLabel(), () => Process(canvas, bbox, ctm, token)));
	}

	// Hook called after the result has been built
	protected virtual void OnProcessed(RenderContext canvas, Bounds4 bbox, PixelBuffer renderingInstruction, CancellationToken token)
	{
	}

	// Applies the function to the three colour channels and keeps the fourth one
	internal static float[] ApplyChannels(float[] operand, Func<float, float> func)
	{
		float[] res = new float[operand.Length];
		// Index 3 is copied unchanged, so the operand must hold at least four values; a shorter
		// array throws here.
		res[3] = operand[3];
		for (int ch = 0; ch < 3; ++ch)
		{
			res[ch] = func(operand[ch]);
		}
		return res;
	}

	// Converts the colour to linear space when the transfer curve is applied
	internal float[] ConvertColor(float[] operand)
	{
		if (!useGamma)
		{
			// With the curve off, the same array is returned rather than a copy, so changing the
			// result also changes the input.
			return operand;
		}
		else
		{
			return ApplyChannels(operand, SrgbToLinear);
		}
	}

	// Converts an sRGB channel value in range [0; 1] to linear space
	internal static float SrgbToLinear(float value)
	{
		// Transfer function that convert to linear colorspace
		if (value <= 0.04045F)
		{
			// Below the threshold the curve is linear, e.g. 0.04 becomes about 0.0031.
			return value / 12.92f;
		}
		else
		{
			// Above the threshold the power curve applies, e.g. 0.5 becomes about 0.214 and 1
			// stays 1.
			return (float)Math.Pow((value + 0.055F) / 1.055F, 2.4F);
		}
	}

	// Function that convert color back from linear colorspace
	internal static float LinearToSrgb(float value)
	{
		// This threshold is the linear image of 0.04045, so the two conversion functions meet at
		// the same point.
		if (value <= 0.0031308f)
		{
			return 12.92f * value;
		}
		else
		{
			// Inverse of the power branch in SrgbToLinear, e.g. 0.214 returns to about 0.5.
			return (float)(1.055F * Math.Pow(value, 1.0F / 2.4F)) - 0.055F;
		}
	}
}
