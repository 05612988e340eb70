/*
 * Content operators, drawing values, a kind-name table, a binary record, a resource factory and a
 * region wrapper each connect one piece of parsed data to rendering or to serialization. The two
 * OperatorBase classes take numeric operands from a list and write them back through
 * OperatorBase.gvhu. They pass those operands to the graphics state when rendered, and wrap
 * themselves in a public operator object. The two ValueBase3 values split content with a Tokenizer
 * after skipping its two-character prefix, replay the numbers into a render context, and rebuild
 * the text in ToString. RegionWrapper owns one System.Drawing.Region, which Intersect narrows in
 * place and Clone copies into a new wrapper.
 */
using System.Collections.Generic;

/// <summary>
/// The two operands are set only by the constructor or by ReadOperands, because both setters are
/// private.
/// </summary>
internal sealed class MoveTextOperator : OperatorBase
{
	private double firstOperand;

	private double secondOperand;

	public MoveTextOperator(double first, double second)
	{
		SetFirstOperand(first);
		SetSecondOperand(second);
	}

	public double GetFirstOperand()
	{
		return firstOperand;
	}

	private void SetFirstOperand(double value)
	{
		firstOperand = value;
	}

	public double GetSecondOperand()
	{
		return secondOperand;
	}

	private void SetSecondOperand(double value)
	{
		secondOperand = value;
	}

	public override void ReadOperands(IList<OperandValue> operands)
	{
		// Exactly two operands are required. Any other count leaves the previous values untouched
		// and clears the inherited gvhk flag instead of throwing.
		if (operands.Count == 2)
		{
			double value = operands[0].efuk();
			SetFirstOperand(value);
			value = operands[1].efuk();
			SetSecondOperand(value);
		}
		else
		{
			gvhk = false;
		}
	}

	protected override void WriteOperands(IBinaryStream stream)
	{
		// Operands are written first then second, the same order ReadOperands takes them in.
		OperatorBase.gvhu(stream, GetFirstOperand());
		OperatorBase.gvhu(stream, GetSecondOperand());
	}

	protected override void Render(GraphicsState4 state)
	{
		// Both operands are narrowed from double to float for this call, so values finer than
		// float precision are rounded; for example, 0.1 becomes about 0.100000001.
		state.ebve().__na5a5a4c57010865f3924b3b4((float)GetFirstOperand(), (float)GetSecondOperand());
	}

	public override DraneZo.Operator CreateOperator(int index)
	{
		// The index is passed through unchanged together with this instance, so the public
		// operator wraps this object rather than a copy of its values.
		return new DraneZo.Operators.MoveTextPosition(index, this);
	}
}

internal sealed class LineWidthOperator : OperatorBase
{
	private double lineWidth;

	public LineWidthOperator(double width)
	{
		SetLineWidth(width);
	}

	public double GetLineWidth()
	{
		return lineWidth;
	}

	private void SetLineWidth(double value)
	{
		lineWidth = value;
	}

	public override void ReadOperands(IList<OperandValue> operands)
	{
		// Only a single operand is accepted. A count of zero or two keeps the width from
		// construction and clears gvhk.
		if (operands.Count == 1)
		{
			double value = operands[0].efuk();
			SetLineWidth(value);
		}
		else
		{
			gvhk = false;
		}
	}

	protected override void WriteOperands(IBinaryStream stream)
	{
		OperatorBase.gvhu(stream, GetLineWidth());
	}

	protected override void Render(GraphicsState4 state)
	{
		state.ebve().__nbacb9efea5ff1278733866ee().MiterLimit((float)GetLineWidth());
	}

	public override DraneZo.Operator CreateOperator(int index)
	{
		return new DraneZo.Operators.SetLineWidth(index, this);
	}

	public override void AppendTo(System.Text.StringBuilder builder)
	{
		// The text form is the width formatted by gvic, one space, then whatever
		// __n66c50a9713a01a8922d97bdf returns.
		builder.Append(OperatorBase.gvic(GetLineWidth())).Append(' ');
		builder.Append(__n66c50a9713a01a8922d97bdf());
	}
}

/// <summary>
/// Holds one x,y pair read from content and passes it to __n2aa543cded39acc2666a9bba on the object
/// that GetColor returns.
/// </summary>
internal sealed class PointValue2 : ValueBase3
{
	private float y;

	/// <summary>
	/// x starts at 1 and y at 0, so a value whose content is too short to parse renders at (1, 0).
	/// </summary>
	private float x = 1f;

	[System.Runtime.CompilerServices.SpecialName]
	public override string OperatorName()
	{
		return StringTable5.Lookup(-844203918);
	}

	public float GetX()
	{
		return x;
	}

	public void SetX(float value)
	{
		x = value;
	}

	public float GetY()
	{
		return y;
	}

	public void SetY(float value)
	{
		y = value;
	}

	public override int ParseContent(string content)
	{
		// The first two characters are a prefix and are skipped. Content of length two or less
		// parses nothing, does not set bmmr and keeps the current x and y. The return value is
		// always 0.
		if (content.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(content.Substring(2), StringTable5.Lookup(-844202225));
			x = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
			y = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
			// bmmr records that the coordinates came from content, and ToString writes them only
			// when it is set.
			bmmr = true;
		}
		return 0;
	}

	public override void Render(RenderContext2 context)
	{
		context.__nb905b5d755922750d24dffae().GetColor().__n2aa543cded39acc2666a9bba(x, y);
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-844203918));
		if (bmmr)
		{
			stringBuilder.Append(__n7504658cfab83d4f65d4ef0a(x, null));
			stringBuilder.Append(',');
			stringBuilder.Append(__n7504658cfab83d4f65d4ef0a(y, null));
		}
		// The semicolon is appended even when no coordinates are written, so an unparsed point
		// yields just the name followed by ';'.
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}

/// <summary>
/// Holds a flat sequence of floats read from content and drawn as one polygon.
/// </summary>
internal sealed class FloatArrayOperator2 : ValueBase3
{
	private float[] values;

	[System.Runtime.CompilerServices.SpecialName]
	public override string OperatorName()
	{
		return StringTable5.Lookup(-844203946);
	}

	public float[] GetValues()
	{
		return values;
	}

	public void SetValues(float[] newValues)
	{
		values = newValues;
	}

	public override int ParseContent(string content)
	{
		// Content of two characters or fewer leaves values as it was and still returns 0.
		if (content.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(content.Substring(2), StringTable5.Lookup(-844202225));
			// The array is sized from tokenizer.gwtj() before any token is read. One float is then
			// stored per token while gwth() reports more, so num walks from 0 up to that count.
			values = new float[tokenizer.gwtj()];
			int num = 0;
			while (tokenizer.gwth())
			{
				values[num++] = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
			}
		}
		return 0;
	}

	public override void Render(RenderContext2 context)
	{
		context.__nb905b5d755922750d24dffae().DrawPolygon(values, true);
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-844203946));
		float[] array = GetValues();
		foreach (float num in array ?? new float[0])
		{
			stringBuilder.Append(__n7504658cfab83d4f65d4ef0a(num, null));
			stringBuilder.Append(',');
		}
		// Removes the comma left after the last number, so two values give the name, the first,
		// ',', the second, then ';'.
		if (array != null && array.Length > 0)
		{
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}

internal static class ElementKindNames
{
	/// <summary>
	/// Maps each ElementKind to its name in StringTable5. byte17 maps to null, and any value
	/// outside byte0 to byte17 throws ArgumentException.
	/// </summary>
	public static string ToName(ProfileOptions.ElementKind kind)
	{
		return kind switch
		{
			ProfileOptions.ElementKind.byte0 => StringTable5.Lookup(-844728220), 
			ProfileOptions.ElementKind.byte1 => StringTable5.Lookup(-844728216), 
			ProfileOptions.ElementKind.byte2 => StringTable5.Lookup(-844701655), 
			ProfileOptions.ElementKind.byte3 => StringTable5.Lookup(-844698220), 
			ProfileOptions.ElementKind.byte4 => StringTable5.Lookup(-844700831), 
			ProfileOptions.ElementKind.byte5 => StringTable5.Lookup(-844728285), 
			ProfileOptions.ElementKind.byte6 => StringTable5.Lookup(-844728279), 
			ProfileOptions.ElementKind.byte7 => StringTable5.Lookup(-844728260), 
			ProfileOptions.ElementKind.byte8 => StringTable5.Lookup(-845099813), 
			ProfileOptions.ElementKind.byte9 => StringTable5.Lookup(-845099796), 
			ProfileOptions.ElementKind.byte10 => StringTable5.Lookup(-845099779), 
			ProfileOptions.ElementKind.byte11 => StringTable5.Lookup(-845099891), 
			ProfileOptions.ElementKind.byte12 => StringTable5.Lookup(-845099877), 
			ProfileOptions.ElementKind.byte13 => StringTable5.Lookup(-845099859), 
			ProfileOptions.ElementKind.byte14 => StringTable5.Lookup(-845099844), 
			ProfileOptions.ElementKind.byte15 => StringTable5.Lookup(-845099699), 
			ProfileOptions.ElementKind.byte16 => StringTable5.Lookup(-844747028), 
			ProfileOptions.ElementKind.byte17 => null, 
			_ => throw new System.ArgumentException(StringTable5.Lookup(-845015779)), 
		};
	}

	/// <summary>
	/// Compares name with ordinal, case-sensitive equality against the entries ToName uses, in enum
	/// order, and returns on the first match. byte17 has its own entry here even though ToName
	/// gives null for it. A null or unmatched name sets kind to byte0 and returns false, so callers
	/// must check the return value rather than kind.
	/// </summary>
	public static bool TryParse(string name, out ProfileOptions.ElementKind kind)
	{
		if (name != null)
		{
			if (name == StringTable5.Lookup(-844728220))
			{
				kind = ProfileOptions.ElementKind.byte0;
				return true;
			}
			if (name == StringTable5.Lookup(-844728216))
			{
				kind = ProfileOptions.ElementKind.byte1;
				return true;
			}
			if (name == StringTable5.Lookup(-844701655))
			{
				kind = ProfileOptions.ElementKind.byte2;
				return true;
			}
			if (name == StringTable5.Lookup(-844698220))
			{
				kind = ProfileOptions.ElementKind.byte3;
				return true;
			}
			if (name == StringTable5.Lookup(-844700831))
			{
				kind = ProfileOptions.ElementKind.byte4;
				return true;
			}
			if (name == StringTable5.Lookup(-844728285))
			{
				kind = ProfileOptions.ElementKind.byte5;
				return true;
			}
			if (name == StringTable5.Lookup(-844728279))
			{
				kind = ProfileOptions.ElementKind.byte6;
				return true;
			}
			if (name == StringTable5.Lookup(-844728260))
			{
				kind = ProfileOptions.ElementKind.byte7;
				return true;
			}
			if (name == StringTable5.Lookup(-845099813))
			{
				kind = ProfileOptions.ElementKind.byte8;
				return true;
			}
			if (name == StringTable5.Lookup(-845099796))
			{
				kind = ProfileOptions.ElementKind.byte9;
				return true;
			}
			if (name == StringTable5.Lookup(-845099779))
			{
				kind = ProfileOptions.ElementKind.byte10;
				return true;
			}
			if (name == StringTable5.Lookup(-845099891))
			{
				kind = ProfileOptions.ElementKind.byte11;
				return true;
			}
			if (name == StringTable5.Lookup(-845099877))
			{
				kind = ProfileOptions.ElementKind.byte12;
				return true;
			}
			if (name == StringTable5.Lookup(-845099859))
			{
				kind = ProfileOptions.ElementKind.byte13;
				return true;
			}
			if (name == StringTable5.Lookup(-845099844))
			{
				kind = ProfileOptions.ElementKind.byte14;
				return true;
			}
			if (name == StringTable5.Lookup(-845099699))
			{
				kind = ProfileOptions.ElementKind.byte15;
				return true;
			}
			if (name == StringTable5.Lookup(-844747028))
			{
				kind = ProfileOptions.ElementKind.byte16;
				return true;
			}
			if (name == StringTable5.Lookup(-844714411))
			{
				kind = ProfileOptions.ElementKind.byte17;
				return true;
			}
		}
		kind = ProfileOptions.ElementKind.byte0;
		return false;
	}

	public static bool TryParseIgnoreCase(string name, out ProfileOptions.ElementKind kind)
	{
		// Lowercases name with the current culture before comparing, so only table entries already
		// in lowercase can ever match. byte0 to byte7, byte16 and byte17 use the same entries as
		// TryParse, while byte8 to byte15 use different ones.
		string text = name?.ToLower();
		if (text != null)
		{
			if (text == StringTable5.Lookup(-844728220))
			{
				kind = ProfileOptions.ElementKind.byte0;
				return true;
			}
			if (text == StringTable5.Lookup(-844728216))
			{
				kind = ProfileOptions.ElementKind.byte1;
				return true;
			}
			if (text == StringTable5.Lookup(-844701655))
			{
				kind = ProfileOptions.ElementKind.byte2;
				return true;
			}
			if (text == StringTable5.Lookup(-844698220))
			{
				kind = ProfileOptions.ElementKind.byte3;
				return true;
			}
			if (text == StringTable5.Lookup(-844700831))
			{
				kind = ProfileOptions.ElementKind.byte4;
				return true;
			}
			if (text == StringTable5.Lookup(-844728285))
			{
				kind = ProfileOptions.ElementKind.byte5;
				return true;
			}
			if (text == StringTable5.Lookup(-844728279))
			{
				kind = ProfileOptions.ElementKind.byte6;
				return true;
			}
			if (text == StringTable5.Lookup(-844728260))
			{
				kind = ProfileOptions.ElementKind.byte7;
				return true;
			}
			if (text == StringTable5.Lookup(-844701634))
			{
				kind = ProfileOptions.ElementKind.byte8;
				return true;
			}
			if (text == StringTable5.Lookup(-844701489))
			{
				kind = ProfileOptions.ElementKind.byte9;
				return true;
			}
			if (text == StringTable5.Lookup(-844701443))
			{
				kind = ProfileOptions.ElementKind.byte10;
				return true;
			}
			if (text == StringTable5.Lookup(-844701522))
			{
				kind = ProfileOptions.ElementKind.byte11;
				return true;
			}
			if (text == StringTable5.Lookup(-844701323))
			{
				kind = ProfileOptions.ElementKind.byte12;
				return true;
			}
			if (text == StringTable5.Lookup(-845099683))
			{
				kind = ProfileOptions.ElementKind.byte13;
				return true;
			}
			if (text == StringTable5.Lookup(-844701460))
			{
				kind = ProfileOptions.ElementKind.byte14;
				return true;
			}
			if (text == StringTable5.Lookup(-844697966))
			{
				kind = ProfileOptions.ElementKind.byte15;
				return true;
			}
			if (text == StringTable5.Lookup(-844747028))
			{
				kind = ProfileOptions.ElementKind.byte16;
				return true;
			}
			if (text == StringTable5.Lookup(-844714411))
			{
				kind = ProfileOptions.ElementKind.byte17;
				return true;
			}
		}
		// A null or unmatched name leaves kind as byte0 and returns false, as TryParse does.
		kind = ProfileOptions.ElementKind.byte0;
		return false;
	}
}

internal sealed class MetadataRecord2 : RecordBase
{
	/// <summary>
	/// Created with the record and never replaced, so GetMetadata always hands out the same
	/// instance that ReadContent fills.
	/// </summary>
	private FlagsRecord metadata = new FlagsRecord();

	private byte version;

	internal FlagsRecord GetMetadata()
	{
		return metadata;
	}

	public byte GetVersion()
	{
		return version;
	}

	public void SetVersion(byte value)
	{
		version = value;
	}

	protected override void ReadContent(System.IO.BinaryReader reader)
	{
		// The metadata block comes before the single version byte, and WriteContent keeps that
		// order so a written record reads back in step.
		metadata.__ncc97784028a2a2ffc65b1930(reader);
		version = reader.ReadByte();
	}

	protected override void WriteContent(System.IO.BinaryWriter writer)
	{
		metadata.__ne615c8d6406eccdde53b4a9c(writer);
		writer.Write(version);
	}
}

internal sealed class RecordFactory2 : FactoryBase, IResourceFactory
{
	public ILayerState CreateResource(CreationContext context, ushort kind, string value)
	{
		// Kind 2 is sent to ErrorHelper.ThrowErrorCode9 first. Every other kind, including 0,
		// yields a RecordEntry3 whose RecordType is always 1, so kind does not select the type.
		if (kind == 2)
		{
			ErrorHelper.ThrowErrorCode9();
		}
		uint num = 1u;
		return new RecordEntry3((RecordType)(ushort)num, context, value);
	}

	public ISerializer GetDefaultResource()
	{
		// Each of these getters builds a new instance per call, and nothing is cached.
		return new RegistryImpl();
	}

	public ITextSink2 GetSource()
	{
		return new BufferImpl();
	}

	public IStreamWriter2 __n32ffef1e4ef03e84cd0e4dd1()
	{
		return new CollectionImpl();
	}
}

internal sealed class RegionWrapper : RegionBase, IProducer<System.Drawing.Region>
{
	/// <summary>
	/// Intersect changes this region in place and Produce returns it directly, so anyone holding
	/// the result of Produce sees later intersections.
	/// </summary>
	private System.Drawing.Region region;

	public RegionWrapper()
	{
		// A Region built with no arguments is infinite, so the first Intersect reduces it to
		// exactly the intersected area.
		region = new System.Drawing.Region();
	}

	/// <summary>
	/// Stores source as given without copying it. Clone relies on this by passing in a fresh
	/// Region.Clone().
	/// </summary>
	private RegionWrapper(System.Drawing.Region source)
	{
		region = source;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Region Produce()
	{
		return region;
	}

	/// <summary>
	/// Later Intersect, Produce and Clone calls act on the replacement region.
	/// </summary>
	public void SetRegion(System.Drawing.Region value)
	{
		region = value;
	}

	public void Intersect(IPathContext path)
	{
		// A null path is ignored and leaves the region unchanged. Otherwise the region shrinks to
		// its overlap with the shape that the path produces.
		if (path != null)
		{
			region.Intersect((path as GraphicsPathBuilder).Produce());
		}
	}

	public void Intersect(RegionBase other)
	{
		// A null other is ignored. Otherwise only this region shrinks, and the other wrapper's
		// region is left as it was.
		if (other != null)
		{
			region.Intersect((other as RegionWrapper).Produce());
		}
	}

	public bool __n31919b8edba8481cf0e07013(RenderedPage page)
	{
		if (page == null)
		{
			throw new System.ArgumentNullException(StringTable5.Lookup(-844357068));
		}
		throw new System.NotSupportedException();
	}

	public bool Overlaps(RenderedPage page)
	{
		if (page == null)
		{
			throw new System.ArgumentNullException(StringTable5.Lookup(-844357063));
		}
		throw new System.NotSupportedException();
	}

	public RegionBase Clone()
	{
		// Region.Clone gives an independent copy, so intersecting the clone does not change this
		// wrapper.
		return new RegionWrapper(region.Clone());
	}
}

internal sealed class ToggleNode : ValueValidator2
{
	public override void Accept(OperandStack stack)
	{
		// Always pushes false, whatever the stack already holds.
		stack.Push((VariantValue)false);
	}
}
