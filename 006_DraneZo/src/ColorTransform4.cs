internal sealed partial class ColorTransform4 : SampledColorFunction
{
	/// <summary>
	/// Parameter arrays read by ComputeColor: curve holds the input clamp bounds, gammaCurve an
	/// optional one-entry function list, and colorMatrix three scale factors.
	/// </summary>
	private ArrayNode curve;
	private ArrayNode gammaCurve;
	private ArrayNode colorMatrix;
	public ArrayNode GetCurve()
	{
		return curve;
	}
	public void SetCurve(ArrayNode value)
	{
		curve = value;
	}
	public ArrayNode GetGammaCurve()
	{
		return gammaCurve;
	}
	public void SetGammaCurve(ArrayNode value)
	{
		gammaCurve = value;
	}
	public ArrayNode GetColorMatrix()
	{
		return colorMatrix;
	}
	public void SetColorMatrix(ArrayNode value)
	{
		colorMatrix = value;
	}
	/// <summary>
	/// Maps one input value to a colour; a hit in the bjuy cache fills output directly and skips
	/// the computation.
	/// </summary>
	public override System.Drawing.Color ComputeColor(double[] input, ColorTransform5 transform, ExecutionContext context)
	{
		float[] output;
		// Exactly one input component is accepted; null or any other length throws an
		// ArgumentException.
		if (input == null || !(input.Length == 1))
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1580232838));
		}
		if (bjuy == null)
		{
			bjuy = new VectorCache(1, componentCount);
		}
		float[] key = new float[] {(float)input[0]};
		output = new float[3];
		if (!bjuy.TryGet(key, output))
		{
			// The input is clamped to curve[0]..curve[1] and then turned into a level by the gamma
			// function when gammaCurve has exactly one entry. Otherwise the level stays 1.
			double position = Clamp(input[0], curve.GetDouble(0), curve.GetDouble(1));
			double level = 1.0d;
			if (gammaCurve != null && gammaCurve.anrl == 1)
			{
				level = SampleFunction(position, (ArrayNode)gammaCurve.GetElement(0), context);
			}
			// The level is scaled by each colorMatrix factor, and each product is clamped to its
			// pair in inputBuffer: level 0.5 with factor 0.8 and bounds 0..1 gives 0.4.
			double x = level * colorMatrix.GetDouble(0);
			double y = level * colorMatrix.GetDouble(1);
			double z = level * colorMatrix.GetDouble(2);
			x = Clamp(x, inputBuffer.GetDouble(0), inputBuffer.GetDouble(1));
			y = Clamp(y, inputBuffer.GetDouble(2), inputBuffer.GetDouble(3));
			z = Clamp(z, inputBuffer.GetDouble(4), inputBuffer.GetDouble(5));
			double first = 1.0d;
			double second = 1.0d;
			double third = 1.0d;
			// Per-component functions apply only when outputBuffer has exactly three entries;
			// otherwise all three weights stay 1.
			if (outputBuffer != null && outputBuffer.anrl == 3)
			{
				first = SampleFunction(x, (ArrayNode)outputBuffer.GetElement(0), context);
				second = SampleFunction(y, (ArrayNode)outputBuffer.GetElement(1), context);
				third = SampleFunction(z, (ArrayNode)outputBuffer.GetElement(2), context);
			}
			// first, second and third weight the triples domain[0..2], [3..5] and [6..8], so red
			// sums their elements 0, 3 and 6.
			double red = first * domain.GetDouble(0) + second * domain.GetDouble(3) + third * domain.GetDouble(6);
			double green = first * domain.GetDouble(1) + second * domain.GetDouble(4) + third * domain.GetDouble(7);
			double blue = first * domain.GetDouble(2) + second * domain.GetDouble(5) + third * domain.GetDouble(8);
			output = new float[3];
			transform.Transform(new float[] {(float)red, (float)green, (float)blue}, output);
		}
		System.Drawing.Color result = ColorMath2.FromFloatRgb(output[0], output[1], output[2]);
		return result;
	}
	public override object Build()
	{
		// Deep copy: range is cloned unconditionally, so it must be set, while each other array is
		// cloned only when present.
		ColorTransform4 copy = new ColorTransform4(colorSpaceKind, componentCount);
		copy.range = (ArrayNode)range.Clone();
		if (curve != null)
		{
			copy.curve = (ArrayNode)curve.Clone();
		}
		if (gammaCurve != null)
		{
			copy.gammaCurve = (ArrayNode)gammaCurve.Clone();
		}
		if (colorMatrix != null)
		{
			copy.colorMatrix = (ArrayNode)colorMatrix.Clone();
		}
		if (inputBuffer != null)
		{
			copy.inputBuffer = (ArrayNode)inputBuffer.Clone();
		}
		if (outputBuffer != null)
		{
			copy.outputBuffer = (ArrayNode)outputBuffer.Clone();
		}
		if (domain != null)
		{
			copy.domain = (ArrayNode)domain.Clone();
		}
		if (options != null)
		{
			copy.options = (ArrayNode)options.Clone();
		}
		return copy;
	}
}
