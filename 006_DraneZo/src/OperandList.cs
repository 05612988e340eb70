/*
 * Wraps a dictionary node whose children hold an image processor's resources, optional colour
 * components and one or more double series. The constructor checks its arguments and writes these
 * children. The getters read them back through PdfObjectFactory and cache most results in fields.
 * GetInfo calls GetPages, so the processor is resolved before the components become a colour.
 * Series given to the constructor are kept as given, so GetOperands parses the stored child only
 * for nodes built without them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class OperandList : DictionaryNode, IDocumentDictionary, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	private IDataSource2 info;

	private IAxisRange range;

	private IImageProcessor imageProcessor;

	private IDoubleSeries[] operands;

	public OperandList(DocumentContext context, IImageProcessor processor, IDataSource2 source, IDoubleSeries[] functions)
		: base(context)
	{
		// A null processor is rejected before anything is written. A source is accepted only when
		// its root is the very filter of the processor, since != on these interface types compares
		// references.
		if (processor == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581180190));
		}
		if (source != null && processor.GetFilter() != source.GetRoot())
		{
			throw new ArgumentException(StringDecoder2.GetString(1581180179));
		}
		SetChild(StringDecoder2.GetString(1580231921), processor.GetResources());
		if (source != null)
		{
			SetChild(StringDecoder2.GetString(1580723001), PdfObjectFactory.CreateArrayFromEnumerable(context, source.GetComponents()));
		}
		operands = functions;
		// One series is stored directly under the key, and any other count is stored as an array;
		// an empty array gives an empty list with no checks.
		if (operands.Length == 1)
		{
			if (operands[0] == null || (operands[0].DimensionCount() != 1 && operands[0].DimensionCount() != 2))
			{
				throw new ArgumentException(StringDecoder2.GetString(1581160690));
			}
			SetChild(StringDecoder2.GetString(1580461394), (IStreamObject)operands[0]);
			return;
		}
		IMutableNodeList list = PdfObjectFactory.CreateArray(context);
		for (int i = 0; i < operands.Length; i++)
		{
			// Each entry needs one or two dimensions. A bad entry throws before the list is
			// stored, but the children written above stay on the node.
			if (operands[i] == null || (operands[i].DimensionCount() != 1 && operands[i].DimensionCount() != 2))
			{
				throw new ArgumentException(StringDecoder2.GetString(1581160690));
			}
			list.Add((IStreamObject)operands[i]);
		}
		SetChild(StringDecoder2.GetString(1580461394), list);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ShadingType2 GetCatalog()
	{
		// Casts the integer under its key to ShadingType2 with no caching, so every call reads the
		// child again.
		return (ShadingType2)GetChild(StringDecoder2.GetString(1580231911)).GetSm().ToInt32();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IImageProcessor GetPages()
	{
		// Resolved once through CachedLookup and kept; a null result is resolved again on the next
		// call.
		if (imageProcessor == null)
		{
			IStreamObject operand = GetChild(StringDecoder2.GetString(1580231921));
			imageProcessor = CachedLookup.Resolve(GetResolvedSettings(), operand);
		}
		return imageProcessor;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDataSource2 GetInfo()
	{
		// Built only when the key exists, from that child's list and the processor from GetPages;
		// while the key is missing, each call returns null.
		if (info == null && ContainsKey(StringDecoder2.GetString(1580723001)))
		{
			info = PdfObjectFactory.CreateColorFromComponents(GetChild(StringDecoder2.GetString(1580723001)).GetSdl(), GetPages());
		}
		return info;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAxisRange GetRange()
	{
		if (range == null && ContainsKey(StringDecoder2.GetString(1580232462)))
		{
			range = PdfObjectFactory.CreateRectangle(GetChild(StringDecoder2.GetString(1580232462)).GetSdl());
		}
		return range;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IFlagValue GetFlagValue()
	{
		// A missing key yields a new false boolean on each call rather than null.
		if (ContainsKey(StringDecoder2.GetString(1581180218)))
		{
			return GetChild(StringDecoder2.GetString(1581180218)).GetFwk();
		}
		return PdfObjectFactory.CreateBoolean(false);
	}

	public IDoubleSeries[] GetOperands()
	{
		// Series from the constructor are returned as they are; otherwise the stored child is
		// parsed, and a missing child throws.
		if (operands == null)
		{
			IStreamObject operand = GetChild(StringDecoder2.GetString(1580461394));
			if (operand == null)
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1581161399));
			}
			// Array form: every element must become a function with exactly one dimension and one
			// upper bound, which is stricter than the constructor's one-or-two rule.
			if (operand.HasSdl())
			{
				IMutableNodeList list = operand.GetSdl();
				operands = new IDoubleSeries[list.GetCount()];
				for (int i = 0; i < list.GetCount(); i++)
				{
					operands[i] = PdfObjectFactory.CreateFunction(list[i].GetWav());
					if (operands[i].DimensionCount() != 1 || operands[i].UpperBoundCount() != 1)
					{
						throw new InvalidOperationException(StringDecoder2.GetString(1581161051));
					}
				}
			}
			else
			{
				// Single form: the child must answer true to HasWav or HasOsu.
				if (!operand.HasWav() && !operand.HasOsu())
				{
					throw new NotSupportedException(StringDecoder2.GetString(1581161059));
				}
				IChannelState channel = operand.GetWav();
				if (channel == null)
				{
					// With no result from GetWav, a channel is built from the child's map, its
					// content length, zero and the child itself.
					channel = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)operand.GetNamedValueMap(), operand.GetNamedValueMap().GetContent()
						.GetLength(), 0, operand);
				}
				operands = new IDoubleSeries[1];
				operands[0] = PdfObjectFactory.CreateFunction(channel);
				// Only the dimension count is checked here; the upper bound count may be anything.
				if (operands[0].DimensionCount() != 1)
				{
					throw new InvalidOperationException(StringDecoder2.GetString(1581161051));
				}
			}
		}
		return operands;
	}
}
