/*
 * Builds curve objects from a configuration section. ReadElement reads an integer kind and
 * dispatches to a sampled, exponential or stitching reader. The stitching reader calls ReadElement
 * again for each sub-function, so definitions can nest. Each reader first takes a required domain
 * array and an optional range.
 */
using System;
using System.IO;

internal sealed class ElementReader2
{
	public static GradientSource ReadElement(ConfigSection section)
	{
		NodeKind7 kind = (NodeKind7)section.GetInt(StringTable5.Lookup(-845037518));
		// Any kind other than sampled or exponential is read as stitching.
		if (kind != NodeKind7.Sampled)
		{
			if (kind == NodeKind7.Exponential)
			{
				return ReadExponential(section);
			}
			return ReadStitching(section);
		}
		return ReadSampled(section);
	}

	private static InterpolatedCurve ReadSampled(ConfigSection section)
	{
		float[] domain = section.GetArray(StringTable5.Lookup(-845037540)).ToFloatArray();
		ValueList3 rangeList = section.GetArray(StringTable5.Lookup(-845037361));
		float[] range = null;
		// Optional arrays that are missing or empty are passed on as null rather than as empty
		// arrays.
		if (rangeList != null && rangeList.Length > 0)
		{
			range = rangeList.ToFloatArray();
		}
		byte[] samples = ReadAllBytes((IStreamSource)section.GetEntryByName(StringTable5.Lookup(-845033608)));
		int bitsPerSample = section.GetInt(StringTable5.Lookup(-845033705));
		int[] size = section.GetArray(StringTable5.Lookup(-844739591)).ToIntArray();
		int order = section.GetInt(StringTable5.Lookup(-845033693));
		// An order of 0 is replaced by 1.
		if (order == 0)
		{
			order = 1;
		}
		ValueList3 encodeList = section.GetArray(StringTable5.Lookup(-845033673));
		float[] encode = null;
		if (encodeList != null && encodeList.Length > 0)
		{
			encode = encodeList.ToFloatArray();
		}
		ValueList3 decodeList = section.GetArray(StringTable5.Lookup(-845037291));
		float[] decode = null;
		if (decodeList != null && decodeList.Length > 0)
		{
			decode = decodeList.ToFloatArray();
		}
		return new InterpolatedCurve(domain, range, samples, bitsPerSample, size, order, encode, decode);
	}

	private static ExtendedElement ReadExponential(ConfigSection section)
	{
		float[] domain = section.GetArray(StringTable5.Lookup(-845037540)).ToFloatArray();
		ValueList3 rangeList = section.GetArray(StringTable5.Lookup(-845037361));
		float[] range = null;
		if (rangeList != null && rangeList.Length > 0)
		{
			range = rangeList.ToFloatArray();
		}
		// The exponent is required: it is read as a number from a group entry and narrowed to
		// float.
		float exponent = (float)section.GetGroup(StringTable5.Lookup(-844883899)).GetNumber();
		float[] startValues = null;
		ValueList3 startList = section.GetArray(StringTable5.Lookup(-845037357));
		if (startList != null && startList.Length > 0)
		{
			startValues = startList.ToFloatArray();
		}
		float[] endValues = null;
		ValueList3 endList = section.GetArray(StringTable5.Lookup(-844778655));
		if (endList != null && endList.Length > 0)
		{
			endValues = endList.ToFloatArray();
		}
		return new ExtendedElement(domain, range, exponent, startValues, endValues);
	}

	private static PiecewiseCurve ReadStitching(ConfigSection section)
	{
		float[] domain = section.GetArray(StringTable5.Lookup(-845037540)).ToFloatArray();
		ValueList3 rangeList = section.GetArray(StringTable5.Lookup(-845037361));
		float[] range = null;
		if (rangeList != null && rangeList.Length > 0)
		{
			range = rangeList.ToFloatArray();
		}
		ValueList3 functionList = section.GetArray(StringTable5.Lookup(-845033670));
		// The functions array is required here, unlike the optional arrays, and each entry is
		// resolved to its target section.
		GradientSource[] functions = new GradientSource[functionList.Length];
		for (int i = 0; i < functionList.Length; i++)
		{
			GradientSource function = ReadElement(functionList.GetTarget(i));
			functions[i] = function;
		}
		float[] bounds = null;
		ValueList3 boundsList = section.GetArray(StringTable5.Lookup(-845033526));
		if (boundsList != null && boundsList.Length > 0)
		{
			bounds = boundsList.ToFloatArray();
		}
		else
		{
			// Without bounds, the section must hold exactly one sub-function, and the bounds
			// become the two domain endpoints. For example, domain [0,1] gives bounds [0,1].
			if (functions.Length != 1)
			{
				throw new Exception(StringTable5.Lookup(-845033507));
			}
			bounds = new float[2] { domain[0], domain[1] };
		}
		// Encode is read directly, so stitching requires it even though sampled curves treat it as
		// optional.
		float[] encode = section.GetArray(StringTable5.Lookup(-845033673)).ToFloatArray();
		return new PiecewiseCurve(domain, range, functions, bounds, encode);
	}

	/// <summary>
	/// Reads values from the source until it returns -1, keeping the low byte of each, then resets
	/// the source and returns the collected bytes.
	/// </summary>
	private static byte[] ReadAllBytes(IStreamSource source)
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			for (int value = source.GetVersion(); value != -1; value = source.GetVersion())
			{
				memoryStream.WriteByte((byte)value);
			}
			memoryStream.Flush();
			source.Reset();
			return memoryStream.ToArray();
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}
}
