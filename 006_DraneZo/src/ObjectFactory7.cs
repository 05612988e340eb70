/*
 * Static factory methods that pick a concrete implementation from the runtime type of a font host,
 * a node or a slot's metrics, or from the PDF format of a slot's layout. When nothing matches they
 * return a no-op or accept-all object. The methods share no state and can be called in any order.
 */
using System.Collections.Generic;

internal static class ObjectFactory7
{
	public static TextLayoutBase2 WrapDocument(EntryCache cache)
	{
		return new TableColumnAligner(cache);
	}

	public static IValidatable ResolveSource(IFontHost host)
	{
		if (host.GetMetrics() is OpenTypeFont font)
		{
			return new ValidityChecker(font);
		}
		return new AcceptAllFilter4();
	}

	public static IValidatable ResolveSource(IDocumentNode3 node)
	{
		if (node is OpenTypeFont font)
		{
			return new ValidityChecker(font);
		}
		return new AcceptAllFilter4();
	}

	/// <summary>
	/// The type checks run in order, PdfFontWrapper, SpectrumChannel and then TextMeasurer7, and
	/// GetMetrics is called again for each test; the first match wins.
	/// </summary>
	public static IFlushable5 CreateDescriptor(SignatureSlot slot, string name)
	{
		if (slot.flle.GetMetrics() is PdfFontWrapper)
		{
			return new FallbackMetrics(slot, name);
		}
		if (slot.flle.GetMetrics() is SpectrumChannel)
		{
			return new TextMeasurer3(slot, name);
		}
		if (slot.flle.GetMetrics() is TextMeasurer7)
		{
			return new FontMetricsAdapter(slot, name);
		}
		return new NoOpHandler7();
	}

	/// <summary>
	/// Reads the metrics once. A PdfFontWrapper is screened further by CreateWrapperHandler and can
	/// still yield NoOpRule.
	/// </summary>
	public static IResettable CreateHandler(SignatureSlot slot)
	{
		IFontHost host = slot.flle.GetMetrics();
		if (host is PdfFontWrapper wrapper)
		{
			return CreateWrapperHandler(wrapper, slot);
		}
		if (host is SpectrumChannel)
		{
			return new ApplyChangesCommand(slot);
		}
		return new NoOpRule();
	}

	private static IResettable CreateWrapperHandler(PdfFontWrapper wrapper, SignatureSlot slot)
	{
		if (wrapper.GetWrappedTarget() == null)
		{
			return new NoOpRule();
		}
		// Uses ordinal string equality against one decoded string; a null target or any other
		// value gives NoOpRule.
		if (wrapper.GetWrappedTarget().GetContainer().Resolve().ToString() == StringDecoder2.GetString(1580229009))
		{
			return new SelectionCommand2(wrapper, slot);
		}
		return new NoOpRule();
	}

	public static UnusedFontRemover CreateContext(DraneZo.Document document, Dictionary<int, TextCollector2> collectors, EntryCache cache)
	{
		return new UnusedFontRemover(document, collectors, cache);
	}

	public static IFlushable4 CreateWriter(SignatureSlot slot, string name)
	{
		DraneZo.PdfFormat format = slot.Layout.__n16c67a25fbc97dcdccf5ddf4();
		// The six listed PDF/A values get FontEncodingValidator; every other format value falls to
		// StartupValidator.
		switch (format)
		{
		case DraneZo.PdfFormat.PDF_A_2A:
		case DraneZo.PdfFormat.PDF_A_3A:
		case DraneZo.PdfFormat.PDF_A_2B:
		case DraneZo.PdfFormat.PDF_A_2U:
		case DraneZo.PdfFormat.PDF_A_3B:
		case DraneZo.PdfFormat.PDF_A_3U:
			return new FontEncodingValidator(slot, name);
		default:
			return new StartupValidator(slot, name);
		}
	}

	public static IStateToggle CreateReader(SignatureSlot slot)
	{
		return new FontEncodingProcessor(slot);
	}

	public static IToggleState CreateEmpty()
	{
		return new PaintFlags();
	}

	public static OptionsBase CreateTyped(IFontHost host)
	{
		string postScriptName = host.GetPostScriptName();
		// String == accepts null, so a host whose PostScript name is null gets LocalizationBase.
		if (postScriptName == StringDecoder2.GetString(1581142401) || postScriptName == StringDecoder2.GetString(1581142443))
		{
			return new ReferenceValidator(host);
		}
		return new LocalizationBase(host);
	}
}
