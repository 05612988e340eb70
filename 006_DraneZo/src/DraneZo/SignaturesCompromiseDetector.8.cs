/*
 * Checks whether a document's signatures still hold and whether together they cover the whole
 * file. Check collects each signature dictionary, runs SignatureVerifier on it and records
 * failures in a fresh CompromiseCheckResult. IsEntirelyCovered then compares four numbers read
 * from each dictionary with the length of the file stream. The shown code sets coverage only to
 * Undefined or PartiallySigned. The return value depends on whether coverage is EntirelySigned and
 * no signature failed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace DraneZo;

public sealed class SignaturesCompromiseDetector
{
	private readonly Document document;

	private readonly SignatureVerifier signatureVerifier;

	public SignaturesCompromiseDetector(Document document)
	{
		this.document = document;
		signatureVerifier = new SignatureVerifier(document.EngineDocument);
	}

	/// <summary>
	/// The PdfFileSignature is disposed in the finally block on every path out of the try,
	/// including the early return for a document with no signatures.
	/// </summary>
	public bool Check(out DraneZo.Signatures.CompromiseCheckResult compromiseCheckResult)
	{
		compromiseCheckResult = new DraneZo.Signatures.CompromiseCheckResult();
		IPdfDictionary signatureDictionary = null;
		List<IPdfDictionary> list = new List<IPdfDictionary>();
		DraneZo.Facades.PdfFileSignature pdfFileSignature = new DraneZo.Facades.PdfFileSignature(document);
		try
		{
			IList<DraneZo.Facades.SignatureName> signatureNames = pdfFileSignature.GetSignatureNames(true);
			// With no signatures, coverage becomes Undefined and the method returns true, even
			// though nothing is signed.
			if (signatureNames.Count == 0)
			{
				compromiseCheckResult.SetSignaturesCoverage(DraneZo.Signatures.SignaturesCoverage.Undefined);
				return true;
			}
			foreach (DraneZo.Facades.SignatureName item in signatureNames)
			{
				signatureDictionary = item.GetSignatureDictionary();
				// A name without a dictionary is neither verified nor counted when coverage is
				// checked.
				if (signatureDictionary == null)
				{
					continue;
				}
				list.Add(signatureDictionary);
				if (!signatureVerifier.Verify(signatureDictionary).IsValid)
				{
					compromiseCheckResult.AddCompromisedSignature(item);
				}
			}
			// Any failed signature sets coverage to Undefined, so the final test returns false.
			if (compromiseCheckResult.HasCompromisedSignatures)
			{
				compromiseCheckResult.SetSignaturesCoverage(DraneZo.Signatures.SignaturesCoverage.Undefined);
			}
			else if (!IsEntirelyCovered(list))
			{
				compromiseCheckResult.SetSignaturesCoverage(DraneZo.Signatures.SignaturesCoverage.PartiallySigned);
			}
		}
		finally
		{
			((IDisposable)pdfFileSignature)?.Dispose();
		}
		if (compromiseCheckResult.SignaturesCoverage == DraneZo.Signatures.SignaturesCoverage.EntirelySigned)
		{
			return !compromiseCheckResult.HasCompromisedSignatures;
		}
		return false;
	}

	/// <summary>
	/// Returns false for an empty list, which happens when every name had no dictionary.
	/// </summary>
	private bool IsEntirelyCovered(List<IPdfDictionary> signatures)
	{
		if (signatures.Count == 0)
		{
			return false;
		}
		long fileLength = document.EngineDocument.GetFile().GetReader().GetStream().Length;
		if (signatures.Count == 1)
		{
			// Reads a four-number array under a resource-string key. A single signature passes
			// when its first number is 0 and its third plus fourth number equals the file length.
			// Example: [0, 1000, 1500, 500] with a 2000-byte file gives 1500 + 500 = 2000, so it
			// returns true. The second number is not checked in this case.
			IPageList range = signatures[0][ResourceStrings.GetText(-924186502)].GetPageList();
			int flag = range[0].GetSize().ToInt32();
			int offset = range[2].GetSize().ToInt32();
			int size = range[3].GetSize().ToInt32();
			return flag == 0 && offset + size == fileLength;
		}
		ByteRange[] array = new ByteRange[signatures.Count];
		int index = 0;
		foreach (IPdfDictionary signature in signatures)
		{
			IPageList range = signature[ResourceStrings.GetText(-924186502)].GetPageList();
			int flag = range[0].GetSize().ToInt32();
			int start = range[1].GetSize().ToInt32();
			int offset = range[2].GetSize().ToInt32();
			int size = range[3].GetSize().ToInt32();
			// One signature whose first number is not 0 fails the whole check at once.
			if (flag != 0)
			{
				return false;
			}
			array[index++] = new ByteRange(flag, start, offset, size);
		}
		// After sorting by end, the last range must end exactly at the file length, and each range
		// must end before the start of the next. Example: in a 1000-byte file, A ends at 500 and B
		// has start 600 and ends at 1000. A ends before 600, so the method returns true. If B's
		// start were 400, 500 >= 400 and it would return false.
		SortByEnd(array);
		if (array[array.Length - 1].EndOffset() != fileLength)
		{
			return false;
		}
		for (int i = 0; i < array.Length - 1; i++)
		{
			if (array[i].EndOffset() >= array[i + 1].start)
			{
				return false;
			}
		}
		return true;
	}

	private static void SortByEnd(ByteRange[] ranges)
	{
		// Sorts in place, ascending by offset + size. Array.Sort is not stable, so ranges with
		// equal ends may come out in either order.
		Array.Sort(ranges, (x, y) => (x.offset + x.size).CompareTo(y.offset + y.size));
	}

	/// <summary>
	/// Holds the four numbers read from one signature. EndOffset is offset + size, the value used
	/// both for sorting and for comparing against the file length.
	/// </summary>
	private struct ByteRange
	{
		internal readonly int flag;

		internal readonly int start;

		internal readonly int offset;

		internal readonly int size;

		internal ByteRange(int flag, int start, int offset, int size)
		{
			this.flag = flag;
			this.start = start;
			this.offset = offset;
			this.size = size;
		}

		internal int EndOffset()
		{
			return offset + size;
		}
	}
}
