/*
 * Takes four operands from the evaluation stack. When the segment operand is non-empty, it builds
 * a glyph shape whose drawing procedure holds one image sized from the bounds operand. The shape
 * is then stored in a sub-section of the section operand under the integer key, and the image is
 * linked back to it.
 */
using System;

[Serializable]
internal sealed class PatternImageFactory : FontEmbedder
{
	private bool initialized;

	/// <summary>
	/// initialized is an instance field and is false for every new object, so the type list is set
	/// on each construction.
	/// </summary>
	public PatternImageFactory()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	private void InitializeTypes()
	{
		coxn = new Type[4]
		{
			typeof(ArrayNode),
			typeof(TextSegment6),
			typeof(IntegerValue),
			typeof(ConfigSection)
		};
	}

	public override string GetSurrogateName()
	{
		return StringTable5.Lookup(-845034683);
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		ConfigSection section = stack.PeekAsBinding();
		IntegerValue key = stack.PeekAsIntValue();
		TextSegment6 segment = stack.PeekAsArrayRef();
		ValueList3 bounds = stack.PeekAsOperation();
		if (segment.GetCount() > 0)
		{
			if (bounds.Length != 6 && bounds.Length != 10)
			{
				DocumentItem.ReportError(stack, new DisplayNameProvider());
			}
			int num = bounds.GetInt(0);
			int num2 = bounds.GetInt(1);
			int num3 = bounds.GetInt(2);
			int num4 = bounds.GetInt(3);
			int num5 = bounds.GetInt(4);
			int num6 = bounds.GetInt(5);
			if (num5 < num3 || num6 < num4)
			{
				DocumentItem.ReportError(stack, new DisplayNameProvider());
			}
			// Width and height are differences of bounds values: with bounds {0, 0, 10, 20, 110,
			// 70}, the image is 100 by 50.
			int width = num5 - num3;
			int height = num6 - num4;
			ValueList3 matrix = new ValueList3(new double[6]
			{
				1.0,
				0.0,
				0.0,
				1.0,
				0.0,
				0.0
			}, stack.IsBusy());
			DocumentItem[] drawnBy = new DocumentItem[1] { segment };
			ValueList3 decode = new ValueList3(new int[2] { 1, 0 }, stack.IsBusy());
			ShadingImage image = new ShadingImage(true, width, height, 1, matrix, drawnBy, decode, true, IsFontObject(stack));
			DocumentItem[] value = new ActionBase2[1] { image };
			ValueList3 procedure = new ValueList3(value, stack.IsBusy());
			procedure.Disable();
			// The sub-section is created and attached on first use, so later calls add to the same
			// entries.
			ConfigSection entries = section.GetNode(StringTable5.Lookup(-845036422));
			if (entries == null)
			{
				entries = new ConfigSection(stack.IsBusy());
				section.SetEntryByName(StringTable5.Lookup(-845036422), entries);
			}
			string name = section.GetText(StringTable5.Lookup(-845034666));
			GlyphShape shape = new GlyphShape(key.AsInt32(), name, (float)num, (float)num2, (float)num3, (float)num4, (float)num5, (float)num6, procedure);
			entries.SetEntry(key, shape);
			image.SetHost(shape);
		}
		// Returns true whether or not a shape was built.
		return true;
	}
}
