using System.Collections.Generic;
using DraneZo.Facades;
using DraneZo.Signatures;

namespace DraneZo
{
	/// <summary>
	/// Detects whether a document is compromised (can be misinterpreted) by subsequent incremental updates.
	/// </summary>
	public sealed class SignaturesCompromiseDetector
	{
		private readonly PdfFileSignature fileSignature;

		private readonly Document document;

		private readonly ProviderChain providerChain;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.SignaturesCompromiseDetector" /> class.
		/// </summary>
		/// <param name="document">The document to analyze.</param>
		public SignaturesCompromiseDetector(Document document)
		{
			this.document = document;
			providerChain = new ProviderChain(document.coreDocument);
		}

		/// <summary>
		/// This uses the caller's PdfFileSignature and never disposes it. The public constructor
		/// path in Check creates and disposes its own instead.
		/// </summary>
		internal SignaturesCompromiseDetector(PdfFileSignature signature)
		{
			fileSignature = signature;
			document = fileSignature.Document;
			providerChain = new ProviderChain(document.coreDocument);
		}

		/// <summary>
		/// Checks whether document is compromised (can be misinterpreted) by subsequent incremental updates.
		/// </summary>
		/// <param name="compromiseCheckResult">Extended check results. Is valid only if the method returns false.</param>
		/// <returns>
		/// Returns true if the document is not compromised by subsequent incremental updates, i.e. the document is
		/// signed and all signatures on all pages are valid.
		/// If the method returns false then the <paramref name="compromiseCheckResult" /> parameter should be used.
		/// </returns>
		public bool Check(out CompromiseCheckResult compromiseCheckResult)
		{
			// Each call starts from a fresh result, so repeated checks do not accumulate
			// compromised signatures.
			compromiseCheckResult = new CompromiseCheckResult();
			List<INamedNodeCollection> signatureByteRanges = new List<INamedNodeCollection>();
			if (fileSignature != null)
			{
				// A document with no signatures returns true with Undefined coverage, so true
				// alone does not prove the file is signed.
				if (HasNoSignatures(compromiseCheckResult, fileSignature))
				{
					return true;
				}
				CheckSignatures(compromiseCheckResult, fileSignature, signatureByteRanges);
			}
			else
			{
				using PdfFileSignature signature = new PdfFileSignature(document);
				if (HasNoSignatures(compromiseCheckResult, signature))
				{
					return true;
				}
				CheckSignatures(compromiseCheckResult, signature, signatureByteRanges);
			}
			// CheckSignatures only ever sets Undefined or PartiallySigned, so EntirelySigned can
			// only come from the initial state of CompromiseCheckResult.
			if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned)
			{
				return !compromiseCheckResult.HasCompromisedSignatures;
			}
			return false;
		}

		private bool HasNoSignatures(CompromiseCheckResult checkResult, PdfFileSignature signature)
		{
			if (signature.GetSignatureNames(true).Count == 0)
			{
				checkResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
				return true;
			}
			return false;
		}

		private void CheckSignatures(CompromiseCheckResult checkResult, PdfFileSignature signature, List<INamedNodeCollection> signatureByteRanges)
		{
			foreach (SignatureName currentSignatureName in signature.GetSignatureNames(true))
			{
				INamedNodeCollection currentByteRange = currentSignatureName.GetSignatureContents();
				if (currentByteRange == null)
				{
					continue;
				}
				signatureByteRanges.Add(currentByteRange);
				// A signature whose range the provider chain maps as invalid is recorded, and the
				// loop continues so that every compromised signature is listed.
				if (!providerChain.Map(currentByteRange).IsValid)
				{
					checkResult.AddCompromisedSignature(currentSignatureName);
				}
			}
			// Any compromised signature makes coverage Undefined, and the coverage test is
			// skipped.
			if (checkResult.HasCompromisedSignatures)
			{
				checkResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
			}
			else if (!IsEntireFileCovered(signatureByteRanges))
			{
				checkResult.SetSignaturesCoverage(SignaturesCoverage.PartiallySigned);
			}
		}

		private bool IsEntireFileCovered(List<INamedNodeCollection> brs)
		{
			int num2 = default(int);
			if (brs.Count == 0)
			{
				return false;
			}
			// The file length is read from the underlying source stream and is what the final
			// range must reach.
			long length = document.coreDocument.GetFileSource().GetReader().GetStream().Length;
			if (brs.Count == 1)
			{
				IItemList3 byteRange = brs[0][StringTable5.Lookup(-844125634)].ToArray();
				int num3 = byteRange[0].AsNumber().ToInt32();
				int num4 = byteRange[2].AsNumber().ToInt32();
				int num5 = byteRange[3].AsNumber().ToInt32();
				// With one signature, the range must start at 0 and its second part must end at
				// the file length. For example, 0, 1000, 3000, 500 covers a 3500-byte file.
				return num3 == 0 && num4 + num5 == length;
			}
			PageSpan[] array = new PageSpan[brs.Count];
			int num6 = 0;
			foreach (INamedNodeCollection br in brs)
			{
				IItemList3 byteRange2 = br[StringTable5.Lookup(-844125634)].ToArray();
				int num7 = byteRange2[0].AsNumber().ToInt32();
				// With several signatures, a range that does not start at 0 means the file is not
				// fully covered.
				if (num7 != 0)
				{
					return false;
				}
				array[num6++] = new PageSpan(num7, byteRange2[1].AsNumber().ToInt32(), byteRange2[2].AsNumber().ToInt32(), byteRange2[3].AsNumber().ToInt32());
			}
			PageSpan.SortByEnd(array);
			// After sorting by end, the furthest-reaching span must end exactly at the file
			// length.
			if (array[array.Length - 1].End() != length)
			{
				return false;
			}
			for (num2 = 0; num2 < array.Length - 1; num2++)
			{
				// Each sorted span's End must be below the next span's lengthA; otherwise the file
				// is treated as not fully covered.
				if (array[num2].End() >= array[num2 + 1].lengthA)
				{
					return false;
				}
			}
			return true;
		}
	}
}
