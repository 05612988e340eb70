/*
 * Evaluates a stitching function: the domain from Decode() is cut at the input steps into
 * subdomains, and each subdomain is served by one entry of GetFunctions(). The constructor
 * requires a two-value domain and, when there are several functions, a domain start no greater
 * than the first step. Step and output-range arrays are read from the dictionary once and cached.
 * Interpolate picks a subdomain for each input, remaps the value with that subdomain's
 * output-range pair and evaluates the chosen function.
 */
using System;
using System.Collections.Generic;

internal sealed partial class InterpolatedFunction : InterpolatorBase
{
	public InterpolatedFunction(Host host)
		: base(host)
	{
		if (Decode().Length != 2)
		{
			throw new ArgumentException(StringTable.GetString(-320451006));
		}
		int functionCount = host.GetDictionary().GetElement(StringTable.GetString(-320440519)).GetArray()
			.Size();
		double num = Decode()[0];
		if (functionCount > 1)
		{
			if (num > GetInputSteps()[0])
			{
				throw new ArgumentException(StringTable.GetString(-320451022));
			}
		}
	}

	public EntryList GetFunctions()
	{
		return GetDictionary().GetElement(StringTable.GetString(-320440519)).GetArray();
	}

	public double[] GetInputSteps()
	{
		// The array is cached after the first read; it stays null while the dictionary lacks the
		// key.
		if (inputSteps == null && GetDictionary().ContainsElementWithKeyValue(StringTable.GetString(-320452407)))
		{
			EntryList array = GetDictionary().GetElement(StringTable.GetString(-320452407)).GetArray();
			inputSteps = new double[array.Size()];
			int index = 0;
			foreach (IPdfValue item in array)
			{
				inputSteps[index++] = item.GetBaseValue().ToDouble();
			}
		}
		return inputSteps;
	}

	public double[] GetOutputRanges()
	{
		if (outputRanges == null && GetDictionary().ContainsElementWithKeyValue(StringTable.GetString(-319822868)))
		{
			EntryList array = GetDictionary().GetElement(StringTable.GetString(-319822868)).GetArray();
			outputRanges = new double[array.Size()];
			int index = 0;
			foreach (IPdfValue item in array)
			{
				outputRanges[index++] = item.GetBaseValue().ToDouble();
			}
		}
		return outputRanges;
	}

	public override FunctionKind FunctionType
	{
		get
		{
			return FunctionKind.Stitching;
		}
	}

	public override double[] Interpolate(double[] components)
	{
		// Boundaries are [domain start, steps..., domain end]: with domain 0..1 and steps 0.3 and
		// 0.6 the array is [0, 0.3, 0.6, 1].
		int num = Decode().Length + GetInputSteps().Length;
		double[] array = new double[num];
		array[0] = Decode()[0];
		int index = 0;
		for (; index < GetInputSteps().Length; index++)
		{
			array[index + 1] = GetInputSteps()[index];
		}
		array[num - 1] = Decode()[1];
		double[] array2 = components;
		List<double> list = new List<double>();
		double[] array3 = array2;
		foreach (double num2 in array3)
		{
			double num3 = num2;
			// The loop stops at the first boundary above the value, capped at the last function.
			// In that example 0.45 stops at index 1 (subdomain 0.3..0.6), and any value at or past
			// 0.6 uses index 2.
			for (index = 0; index < GetFunctions().Size() - 1 && !(num3 < array[index + 1]); index++)
			{
			}
			Host item = GetFunctions()[index].AsSelf();
			if (item == null)
			{
				item = CurveFactory.CreateHost((FormContext)GetFunctions()[index].GetDictionary(), ((FormContext)GetFunctions()[index].GetDictionary()).ResolveObject().GetKeys(), 0, GetFunctions()[index]);
			}
			IModelInput item2 = CurveFactory.CreateFunction(item);
			num3 = Remap(num3, array[index], array[index + 1], GetOutputRanges()[2 * index], GetOutputRanges()[2 * index + 1]);
			list.AddRange(item2.Interpolate(new double[1] { num3 }));
			// Results for all inputs are concatenated; with no inputs the original array is
			// returned.
			array2 = list.ToArray();
		}
		return array2;
	}
}
