/*
 * Turns three input components into a System.Drawing.Color through a fixed chain of stages. Each
 * input is clamped, optionally sampled, and passed through a 3x3 matrix. The result is clamped
 * again, optionally sampled again, passed through a second matrix, and finally handed to the
 * caller's ColorTransform5. The three curve fields and the inherited inputBuffer, outputBuffer and
 * domain arrays hold the data for these stages. Results are looked up in a VectorCache keyed by
 * the components cast to float.
 */
using System;

using System.Drawing;

internal sealed partial class CurveColorConverter : SampledColorFunction
{
	private ArrayNode redCurve;

	private ArrayNode greenCurve;

	private ArrayNode blueCurve;

	public ArrayNode GetRedCurve()
	{
		return redCurve;
	}

	public void SetRedCurve(ArrayNode value)
	{
		redCurve = value;
	}

	public ArrayNode GetGreenCurve()
	{
		return greenCurve;
	}

	public void SetGreenCurve(ArrayNode value)
	{
		greenCurve = value;
	}

	public ArrayNode GetBlueCurve()
	{
		return blueCurve;
	}

	public void SetBlueCurve(ArrayNode value)
	{
		blueCurve = value;
	}

	/// <summary>
	/// Throws ArgumentException unless exactly three components are given. On a cache hit no stage
	/// runs, and result is used as TryGet left it.
	/// </summary>
	public override System.Drawing.Color ComputeColor(double[] components, ColorTransform5 transform, ExecutionContext context)
	{
		if (components == null || components.Length != 3)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1580233545));
		}
		if (bjuy == null)
		{
			bjuy = new VectorCache(3, componentCount);
		}
		float[] key = new float[3]
		{
			(float)components[0],
			(float)components[1],
			(float)components[2]
		};
		float[] result = new float[3];
		if (!bjuy.TryGet(key, result))
		{
			// Each input is limited by Clamp to its own pair from redCurve: indices 0-1, 2-3 and
			// 4-5.
			double first = Clamp(components[0], redCurve.GetDouble(0), redCurve.GetDouble(1));
			double second = Clamp(components[1], redCurve.GetDouble(2), redCurve.GetDouble(3));
			double third = Clamp(components[2], redCurve.GetDouble(4), redCurve.GetDouble(5));
			double decodedFirst = first;
			double decodedSecond = second;
			double decodedThird = third;
			// Sampling runs only when greenCurve holds exactly three entries (anrl == 3), one
			// function array per component; otherwise the clamped values go straight to the
			// matrix.
			if (greenCurve != null && greenCurve.anrl == 3)
			{
				decodedFirst = SampleFunction(first, (ArrayNode)greenCurve.GetElement(0), context);
				decodedSecond = SampleFunction(second, (ArrayNode)greenCurve.GetElement(1), context);
				decodedThird = SampleFunction(third, (ArrayNode)greenCurve.GetElement(2), context);
			}
			// blueCurve is read as nine values, and each output takes one column: l uses indices
			// 0, 3 and 6. With [1,0,0, 0,1,0, 0,0,1] the values pass unchanged; with [2,0,0,
			// 0,1,0, 0,0,1], l is twice decodedFirst.
			double l = decodedFirst * blueCurve.GetDouble(0) + decodedSecond * blueCurve.GetDouble(3) + decodedThird * blueCurve.GetDouble(6);
			double m = decodedFirst * blueCurve.GetDouble(1) + decodedSecond * blueCurve.GetDouble(4) + decodedThird * blueCurve.GetDouble(7);
			double n = decodedFirst * blueCurve.GetDouble(2) + decodedSecond * blueCurve.GetDouble(5) + decodedThird * blueCurve.GetDouble(8);
			l = Clamp(l, inputBuffer.GetDouble(0), inputBuffer.GetDouble(1));
			m = Clamp(m, inputBuffer.GetDouble(2), inputBuffer.GetDouble(3));
			n = Clamp(n, inputBuffer.GetDouble(4), inputBuffer.GetDouble(5));
			double decodedL = l;
			double decodedM = m;
			double decodedN = n;
			if (outputBuffer != null && outputBuffer.anrl == 3)
			{
				decodedL = SampleFunction(l, (ArrayNode)outputBuffer.GetElement(0), context);
				decodedM = SampleFunction(m, (ArrayNode)outputBuffer.GetElement(1), context);
				decodedN = SampleFunction(n, (ArrayNode)outputBuffer.GetElement(2), context);
			}
			// domain uses the same column layout as blueCurve. Before this step, inputBuffer
			// supplied the second set of clamp pairs and outputBuffer the optional second
			// sampling.
			double x = decodedL * domain.GetDouble(0) + decodedM * domain.GetDouble(3) + decodedN * domain.GetDouble(6);
			double y = decodedL * domain.GetDouble(1) + decodedM * domain.GetDouble(4) + decodedN * domain.GetDouble(7);
			double z = decodedL * domain.GetDouble(2) + decodedM * domain.GetDouble(5) + decodedN * domain.GetDouble(8);
			transform.Transform(new float[3]
			{
				(float)x,
				(float)y,
				(float)z
			}, result);
		}
		System.Drawing.Color color = ColorMath2.FromFloatRgb(result[0], result[1], result[2]);
		System.Drawing.Color computed = color;
		return computed;
	}

	public override object Build()
	{
		// range is cloned unconditionally and the other arrays only when non-null; the cache bjuy
		// is not carried over.
		object obj = new CurveColorConverter(colorSpaceKind, componentCount);
		(obj as CurveColorConverter).range = (ArrayNode)range.Clone();
		if (redCurve != null)
		{
			(obj as CurveColorConverter).redCurve = (ArrayNode)redCurve.Clone();
		}
		if (greenCurve != null)
		{
			(obj as CurveColorConverter).greenCurve = (ArrayNode)greenCurve.Clone();
		}
		if (blueCurve != null)
		{
			(obj as CurveColorConverter).blueCurve = (ArrayNode)blueCurve.Clone();
		}
		if (inputBuffer != null)
		{
			(obj as CurveColorConverter).inputBuffer = (ArrayNode)inputBuffer.Clone();
		}
		if (outputBuffer != null)
		{
			(obj as CurveColorConverter).outputBuffer = (ArrayNode)outputBuffer.Clone();
		}
		if (domain != null)
		{
			(obj as CurveColorConverter).domain = (ArrayNode)domain.Clone();
		}
		if (options != null)
		{
			(obj as CurveColorConverter).options = (ArrayNode)options.Clone();
		}
		return obj;
	}
}
