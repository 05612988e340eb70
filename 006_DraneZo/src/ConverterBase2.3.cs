/*
 * Turns the converter's settings into the options object that conversion uses. Most getters and
 * setters read and write one PdfFormatConversionOptions held in a field. The format code and error
 * log are kept in their own fields, and BuildOptions copies them into that object. BuildOptions
 * fills in the target format and the log destination, then returns the same object. A caller that
 * keeps that reference will therefore see any setter calls made afterwards.
 */
using System.Collections.Generic;
using DraneZo;
#pragma warning disable 1591

internal abstract class ConverterBase2 : ConversionBase, IItemCollection4
{
	/// <summary>
	/// GetListeners hands out this list itself, so callers can add or remove entries directly.
	/// AddListener appends without checking for null or duplicates.
	/// </summary>
	private readonly List<IResultProvider2> listeners = new List<IResultProvider2>();

	/// <summary>
	/// Every options-backed setter writes straight into this object, and BuildOptions returns this
	/// same reference rather than building a new one.
	/// </summary>
	private readonly PdfFormatConversionOptions options = PdfFormatConversionOptions.Default;

	/// <summary>
	/// BuildOptions treats PdfFormatCode.None as "use the format detected in the document". Any
	/// other code is translated through ToPdfFormat.
	/// </summary>
	private PdfFormatCode format;

	/// <summary>
	/// BuildOptions reads the result of this object to decide whether a log file name or a log
	/// stream goes into the options.
	/// </summary>
	private IResultProvider2 errorLog;

	protected ConverterBase2()
	{
	}

	public List<IResultProvider2> GetListeners()
	{
		return listeners;
	}

	public void AddListener(IResultProvider2 listener)
	{
		GetListeners().Add(listener);
	}

	public PdfFormatCode GetFormat()
	{
		return format;
	}

	public void SetFormat(PdfFormatCode value)
	{
		format = value;
	}

	public bool GetLowMemoryMode()
	{
		return options.IsLowMemoryMode;
	}

	public void SetLowMemoryMode(bool value)
	{
		options.IsLowMemoryMode = value;
	}

	public IResultProvider2 GetErrorLog()
	{
		return errorLog;
	}

	public void SetErrorLog(IResultProvider2 value)
	{
		errorLog = value;
	}

	public ConvertErrorAction GetErrorAction()
	{
		return options.ErrorAction;
	}

	public void SetErrorAction(ConvertErrorAction value)
	{
		options.ErrorAction = value;
	}

	public ConvertSoftMaskAction GetSoftMaskAction()
	{
		return options.ConvertSoftMaskAction;
	}

	public void SetSoftMaskAction(ConvertSoftMaskAction value)
	{
		options.ConvertSoftMaskAction = value;
	}

	public PdfANonSpecificationFlags GetNonSpecificationFlags()
	{
		return options.NonSpecificationCases;
	}

	public PdfASymbolicFontEncodingStrategy GetSymbolicFontEncodingStrategy()
	{
		return options.SymbolicFontEncodingStrategy;
	}

	public void SetSymbolicFontEncodingStrategy(PdfASymbolicFontEncodingStrategy value)
	{
		options.SymbolicFontEncodingStrategy = value;
	}

	public bool GetAlignText()
	{
		return options.AlignText;
	}

	/// <summary>
	/// AlignStrategy is kept in step with the flag. True selects RestoreSegmentBounds and false
	/// selects None, so this call always overwrites any strategy set before.
	/// </summary>
	public void SetAlignText(bool alignText)
	{
		options.AlignText = alignText;
		if (alignText)
		{
			options.AlignStrategy = PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds;
		}
		else
		{
			options.AlignStrategy = PdfFormatConversionOptions.SegmentAlignStrategy.None;
		}
	}

	public PdfFormatConversionOptions.PuaProcessingStrategy GetPuaProcessingStrategy()
	{
		return options.PuaTextProcessingStrategy;
	}

	public void SetPuaProcessingStrategy(PdfFormatConversionOptions.PuaProcessingStrategy value)
	{
		options.PuaTextProcessingStrategy = value;
	}

	public bool GetOptimizeFileSize()
	{
		return options.OptimizeFileSize;
	}

	public void SetOptimizeFileSize(bool value)
	{
		options.OptimizeFileSize = value;
	}

	public PdfFormatConversionOptions.RemoveFontsStrategy GetExcludeFontsStrategy()
	{
		return options.ExcludeFontsStrategy;
	}

	public void SetExcludeFontsStrategy(PdfFormatConversionOptions.RemoveFontsStrategy value)
	{
		options.ExcludeFontsStrategy = value;
	}

	public PdfAOptionClasses.FontEmbeddingOptions GetFontEmbeddingOptions()
	{
		return options.FontEmbeddingOptions;
	}

	public PdfAOptionClasses.ToUnicodeProcessingRules GetUnicodeProcessingRules()
	{
		return options.UnicodeProcessingRules;
	}

	public void SetUnicodeProcessingRules(PdfAOptionClasses.ToUnicodeProcessingRules value)
	{
		options.UnicodeProcessingRules = value;
	}

	public string GetIccProfileFileName()
	{
		return options.IccProfileFileName;
	}

	public void SetIccProfileFileName(string value)
	{
		options.IccProfileFileName = value;
	}

	/// <summary>
	/// Maps each of the eight PDF/A codes to the matching PdfFormat value. Any other code, None
	/// included, falls back to PDF_A_1B.
	/// </summary>
	private static PdfFormat ToPdfFormat(PdfFormatCode format)
	{
		switch (format)
		{
			case PdfFormatCode.PdfA1A:
				return PdfFormat.PDF_A_1A;
			case PdfFormatCode.PdfA1B:
				return PdfFormat.PDF_A_1B;
			case PdfFormatCode.PdfA2A:
				return PdfFormat.PDF_A_2A;
			case PdfFormatCode.PdfA2B:
				return PdfFormat.PDF_A_2B;
			case PdfFormatCode.PdfA2U:
				return PdfFormat.PDF_A_2U;
			case PdfFormatCode.PdfA3A:
				return PdfFormat.PDF_A_3A;
			case PdfFormatCode.PdfA3B:
				return PdfFormat.PDF_A_3B;
			case PdfFormatCode.PdfA3U:
				return PdfFormat.PDF_A_3U;
			default:
				return PdfFormat.PDF_A_1B;
		}
	}

	/// <summary>
	/// This is the inverse of ToPdfFormat, so a round trip keeps the value: PdfA2U becomes PDF_A_2U
	/// and maps back to PdfA2U. Unmatched values come back as PdfA1B.
	/// </summary>
	internal static PdfFormatCode ToFormatCode(PdfFormat format)
	{
		switch (format)
		{
			case PdfFormat.PDF_A_1A:
				return PdfFormatCode.PdfA1A;
			case PdfFormat.PDF_A_1B:
				return PdfFormatCode.PdfA1B;
			case PdfFormat.PDF_A_2A:
				return PdfFormatCode.PdfA2A;
			case PdfFormat.PDF_A_3A:
				return PdfFormatCode.PdfA3A;
			case PdfFormat.PDF_A_2B:
				return PdfFormatCode.PdfA2B;
			case PdfFormat.PDF_A_2U:
				return PdfFormatCode.PdfA2U;
			case PdfFormat.PDF_A_3B:
				return PdfFormatCode.PdfA3B;
			case PdfFormat.PDF_A_3U:
				return PdfFormatCode.PdfA3U;
			default:
				return PdfFormatCode.PdfA1B;
		}
	}

	/// <summary>
	/// The document is only dereferenced when the format code is None, and in that case it must not
	/// be null.
	/// </summary>
	internal PdfFormatConversionOptions BuildOptions(Document document)
	{
		if (GetFormat() == PdfFormatCode.None)
		{
			// If detection yields null, the format falls back to PDF_A_1B, the same default the
			// mapping helpers use.
			options.Format = document.GetDetectedFormat() ?? PdfFormat.PDF_A_1B;
		}
		else
		{
			options.Format = ToPdfFormat(GetFormat());
		}

		// Both log fields are cleared first. Without this, a file name or stream from an earlier
		// call would stay in the shared options after the error log is removed or switched to
		// another target.
		options.LogFileName = null;
		options.LogStream = null;
		if (GetErrorLog() != null)
		{
			// The casts expect a File result to come from a FileLogger and a Stream result from a
			// StreamLogger, and throw InvalidCastException for any other type. Any other result
			// leaves both log fields null.
			switch (GetErrorLog().GetResult())
			{
				case LogTarget.File:
					options.LogFileName = ((FileLogger)GetErrorLog()).GetFileName();
					break;
				case LogTarget.Stream:
					options.LogStream = ((StreamLogger)GetErrorLog()).GetStream();
					break;
			}
		}

		return options;
	}
}
