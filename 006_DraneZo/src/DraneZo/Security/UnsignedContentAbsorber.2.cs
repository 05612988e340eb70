/*
 * Finds the parts of a signed document that no signature covers. The constructor records one
 * PageSpan for each signature that has contents. TryGetContent first verifies every signature. It
 * then asks SignaturesCompromiseDetector for coverage, and only when coverage is partial does it
 * walk the pages to record unsigned page streams, forms, annotations and fields. A node counts as
 * signed only when every recorded span contains it, and form streams are checked recursively
 * through their drawing operators. The collectors write into the unsignedContent field, which
 * TryGetContent replaces at the start of each call, so they must only run from there.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Operators;
using DraneZo.Signatures;

namespace DraneZo.Security
{
	/// <summary>
	/// Finds content that is not signed by any signature.
	/// </summary>
	public sealed class UnsignedContentAbsorber
	{
		/// <summary>
		/// Collects result of finding unsigned (incremental) content operation.
		/// </summary>
		public sealed class Result
		{
			private bool success;

			private UnsignedContent unsignedContent;

			private string message;

			private SignaturesCoverage coverage;

			/// <summary>
			/// True, if operation is successfull; otherwise false.
			/// </summary>
			public bool Success
			{
				get
				{
					Result obj = this;
					return obj.success;
				}
			}

			internal void SetSuccess(bool value)
			{
				success = value;
			}

			/// <summary>
			/// Instance of <see cref="T:DraneZo.Security.UnsignedContentAbsorber.UnsignedContent" />,
			/// containing info about unsigned content.
			/// </summary>
			public UnsignedContent UnsignedContent
			{
				get
				{
					Result obj = this;
					return obj.unsignedContent;
				}
			}

			internal void SetUnsignedContent(UnsignedContent value)
			{
				unsignedContent = value;
			}

			/// <summary>
			/// User-friendly description of operation result.
			/// </summary>
			public string Message
			{
				get
				{
					Result obj = this;
					return obj.message;
				}
			}

			internal void SetMessage(string value)
			{
				message = value;
			}

			/// <summary>
			/// Determines which areas are signed and which are not.
			/// </summary>
			public SignaturesCoverage Coverage
			{
				get
				{
					Result obj = this;
					return obj.coverage;
				}
			}

			internal void SetCoverage(SignaturesCoverage value)
			{
				coverage = value;
			}

			/// <summary>
			/// Coverage starts as Undefined, while success stays false and message stays null until
			/// TryGetContent sets them.
			/// </summary>
			internal Result()
			{
				SetCoverage(SignaturesCoverage.Undefined);
			}
		}

		/// <summary>
		/// Type that is encapsulating unsigned contents.
		/// </summary>
		public sealed class UnsignedContent
		{
			private List<Page> pages;

			private List<WidgetAnnotation> forms;

			private Dictionary<int, XForm> xForms;

			private Dictionary<int, DraneZo.Annotations.Annotation> annotations;

			/// <summary>
			/// List of pages with top level unsigned content.
			/// </summary>
			public List<Page> Pages
			{
				get
				{
					UnsignedContent obj = this;
					return obj.pages;
				}
			}

			internal void SetPages(List<Page> value)
			{
				pages = value;
			}

			/// <summary>
			/// List of unsigned form fields.
			/// </summary>
			public List<WidgetAnnotation> Forms
			{
				get
				{
					UnsignedContent obj = this;
					return obj.forms;
				}
			}

			internal void SetForms(List<WidgetAnnotation> value)
			{
				forms = value;
			}

			/// <summary>
			/// Dictionary object where key - zero-based page number, value - unsigned forms.
			/// </summary>
			public Dictionary<int, XForm> XForms
			{
				get
				{
					UnsignedContent obj = this;
					return obj.xForms;
				}
			}

			internal void SetXForms(Dictionary<int, XForm> value)
			{
				xForms = value;
			}

			/// <summary>
			/// Dictionary object where key - zero-based page number, value - unsigned annotations.
			/// </summary>
			public Dictionary<int, DraneZo.Annotations.Annotation> Annotations
			{
				get
				{
					UnsignedContent obj = this;
					return obj.annotations;
				}
			}

			internal void SetAnnotations(Dictionary<int, DraneZo.Annotations.Annotation> value)
			{
				annotations = value;
			}

			/// <summary>
			/// Every collection starts empty, so callers never see null. XForms and Annotations are
			/// keyed by page number and filled by assignment, so each page keeps only the last item
			/// written for it.
			/// </summary>
			internal UnsignedContent()
			{
				SetPages(new List<Page>());
				SetForms(new List<WidgetAnnotation>());
				SetXForms(new Dictionary<int, XForm>());
				SetAnnotations(new Dictionary<int, DraneZo.Annotations.Annotation>());
			}
		}

		/// <summary>
		/// Shared by TryGetContent and the Collect methods as their output; each TryGetContent call
		/// creates a fresh one.
		/// </summary>
		private UnsignedContent unsignedContent;

		/// <summary>
		/// One span per signature with non-null contents, fixed at construction; IsSigned checks
		/// nodes against these spans.
		/// </summary>
		private IList<PageSpan> byteRanges;

		/// <summary>
		/// Taken from the owner of the last signature field enumerated, and only read once
		/// byteRanges is non-empty.
		/// </summary>
		private Document document;

		private PdfFileSignature fileSignature;

		/// <summary>
		/// Object constructor.
		/// </summary>
		/// <param name="signature">Instance of the signature to verify the content that is after.
		/// Subsequent signatures are taken into account.</param>
		public UnsignedContentAbsorber(PdfFileSignature signature)
		{
			// Signatures whose contents are null add no span, so they never constrain IsSigned.
			List<INamedNodeCollection> list = new List<INamedNodeCollection>();
			IList<SignatureName> signatureNames = signature.GetSignatureNames(true);
			fileSignature = signature;
			using (IEnumerator<SignatureName> enumerator = signatureNames.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SignatureName current = enumerator.Current;
					document = current.GetSignatureField().OwnerDocument;
					INamedNodeCollection contents = current.GetSignatureContents();
					if (contents != null)
					{
						list.Add(contents);
					}
				}
			}
			byteRanges = GetByteRanges(list);
		}

		/// <summary>
		/// Tries to find unsigned content.
		/// </summary>
		/// <returns>Instance of <see cref="T:DraneZo.Security.UnsignedContentAbsorber.Result" />,
		/// containing the info about content and operation results.</returns>
		public Result TryGetContent()
		{
			SignatureName signatureName = default(SignatureName);
			unsignedContent = new UnsignedContent();
			Result result = new Result();
			result.SetUnsignedContent(unsignedContent);
			// With no spans there is nothing to compare against, so success is reported with
			// Undefined coverage.
			if (byteRanges.Count == 0)
			{
				result.SetSuccess(true);
				result.SetCoverage(SignaturesCoverage.Undefined);
				result.SetMessage(StringTable5.Lookup(-844443053));
				return result;
			}
			// A single failed verification ends the call with failure before any coverage
			// analysis.
			foreach (SignatureName signatureName2 in fileSignature.GetSignatureNames(true))
			{
				signatureName = signatureName2;
				if (!fileSignature.VerifySignature(signatureName))
				{
					result.SetSuccess(false);
					result.SetMessage(StringTable5.Lookup(-844443122));
					result.SetCoverage(SignaturesCoverage.Undefined);
					return result;
				}
			}
			SignaturesCompromiseDetector signaturesCompromiseDetector = new SignaturesCompromiseDetector(fileSignature);
			// The signatures exist at this point, so a true result means full coverage with no
			// compromised signature, and there is nothing left to collect.
			if (signaturesCompromiseDetector.Check(out var compromiseCheckResult))
			{
				result.SetSuccess(true);
				result.SetMessage(StringTable5.Lookup(-844442913));
				result.SetCoverage(SignaturesCoverage.EntirelySigned);
				return result;
			}
			// The detector sets Undefined when at least one signature's byte range fails to map,
			// so content cannot be classified.
			if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.Undefined)
			{
				result.SetSuccess(false);
				result.SetMessage(StringTable5.Lookup(-844443005));
				result.SetCoverage(SignaturesCoverage.Undefined);
				return result;
			}
			result.SetCoverage(SignaturesCoverage.PartiallySigned);
			foreach (Page page in document.Pages)
			{
				// Only pages whose dictionary holds this key are examined; the same key is read
				// inside AddPageIfContentsUnsigned.
				if (page.EnginePage.AsDictionary().Contains(StringTable5.Lookup(-845083830)))
				{
					// Forms drawn by the page are only inspected when its streams are signed,
					// because a listed page already covers them; annotations are checked in both
					// cases.
					if (!AddPageIfContentsUnsigned(page, result))
					{
						CollectUnsignedXForms(page);
					}
					CollectUnsignedAnnotations(page);
				}
			}
			// Fields are gathered once for the whole document after the page loop.
			CollectUnsignedForms();
			result.SetSuccess(true);
			return result;
		}

		/// <summary>
		/// Returns true when the page was added. For an array of streams, the first unsigned
		/// element adds the page once and ends the scan.
		/// </summary>
		private bool AddPageIfContentsUnsigned(Page page, Result result)
		{
			bool result2 = false;
			PdfObject contents = page.EnginePage.AsDictionary()[StringTable5.Lookup(-845083830)];
			if (contents.IsArray())
			{
				foreach (PdfObject item in (IItemList3)contents)
				{
					if (!IsSigned(item.AsFlowNode()))
					{
						result.UnsignedContent.Pages.Add(page);
						result2 = true;
						break;
					}
				}
			}
			else if (!IsSigned(contents.AsFlowNode()))
			{
				result.UnsignedContent.Pages.Add(page);
				result2 = true;
			}
			return result2;
		}

		/// <summary>
		/// Signature fields are skipped. A field that is itself signed is still added once when
		/// any of its appearance streams is unsigned.
		/// </summary>
		private void CollectUnsignedForms()
		{
			DraneZo.Annotations.Annotation annotation = null;
			foreach (WidgetAnnotation form in document.Form)
			{
				annotation = form;
				if (annotation is SignatureField)
				{
					continue;
				}
				if (!IsSigned(annotation.GetFlowNode()))
				{
					unsignedContent.Forms.Add(form);
					continue;
				}
				// Reached only for a signed widget; null appearance entries are skipped.
				using (IEnumerator<XForm> enumerator2 = annotation.Appearance.Values.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						XForm current2 = enumerator2.Current;
						if (current2 != null && !IsXFormSigned(current2))
						{
							unsignedContent.Forms.Add(form);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Widgets are left to CollectUnsignedForms. Because the map is keyed by page number, the
		/// last unsigned annotation on a page replaces earlier ones.
		/// </summary>
		private void CollectUnsignedAnnotations(Page page)
		{
			DraneZo.Annotations.Annotation annotation = null;
			foreach (DraneZo.Annotations.Annotation annotation2 in page.Annotations)
			{
				annotation = annotation2;
				if (annotation is WidgetAnnotation)
				{
					continue;
				}
				if (!IsSigned(annotation.GetFlowNode()))
				{
					unsignedContent.Annotations[page.Number] = annotation;
					continue;
				}
				// This loop has no break, so one annotation with several unsigned appearances is
				// simply written to the same key again.
				using (IEnumerator<XForm> enumerator2 = annotation.Appearance.Values.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						XForm current2 = enumerator2.Current;
						if (current2 != null && !IsXFormSigned(current2))
						{
							unsignedContent.Annotations[page.Number] = annotation;
						}
					}
				}
				// A sound annotation is also unsigned when its sound data stream falls outside the
				// spans, even if its own node and appearances are signed.
				if (annotation is DraneZo.Annotations.SoundAnnotation { SoundData: not null } soundAnnotation && soundAnnotation.SoundData.GetEngineStream() != null && !IsSigned(soundAnnotation.SoundData.GetEngineStream().ToFlowNode()))
				{
					unsignedContent.Annotations[page.Number] = annotation;
				}
			}
		}

		/// <summary>
		/// Null nodes and an empty span list give false. Otherwise every span must accept the node;
		/// with spans A and B, a node accepted by A but rejected by B counts as unsigned.
		/// </summary>
		private bool IsSigned(IFlowNode rect)
		{
			if (rect == null || byteRanges.Count == 0)
			{
				return false;
			}
			foreach (PageSpan item in byteRanges)
			{
				if (!item.ContainsRecord(rect))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Only Do operators matter, and names with no form in resources are skipped, including
		/// when resources is null. Forms of the looked-up subtype only need their own object
		/// signed, while other forms recurse through IsXFormSigned. The first unsigned form returns
		/// false.
		/// </summary>
		private bool AreOperatorsSigned(OperatorCollection operators, Resources resources)
		{
			Do @do = null;
			foreach (Operator @operator in operators)
			{
				Do do2;
				if ((do2 = @operator as Do) == null)
				{
					continue;
				}
				@do = do2;
				string name = @do.Name;
				string text = name;
				if (text == null)
				{
					continue;
				}
				XForm xForm = resources?.Forms[text];
				if (xForm != null)
				{
					if (xForm.Subtype == StringTable5.Lookup(-845004206))
					{
						if (IsSigned(xForm.EngineObject))
						{
							continue;
						}
						return false;
					}
					if (!IsXFormSigned(xForm))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Applies the same per-operator rules as AreOperatorsSigned to the page's own operators,
		/// but records each unsigned form instead of stopping, so the last one per page wins.
		/// </summary>
		private void CollectUnsignedXForms(Page page)
		{
			Do @do = null;
			foreach (Operator content in page.Contents)
			{
				Do do2;
				if ((do2 = content as Do) == null)
				{
					continue;
				}
				@do = do2;
				string name = @do.Name;
				string text = name;
				if (text == null)
				{
					continue;
				}
				XForm xForm = page.Resources?.Forms[text];
				if (xForm == null)
				{
					continue;
				}
				if (xForm.Subtype == StringTable5.Lookup(-845004206))
				{
					if (!IsSigned(xForm.EngineObject))
					{
						unsignedContent.XForms[page.Number] = xForm;
					}
				}
				else if (!IsXFormSigned(xForm))
				{
					unsignedContent.XForms[page.Number] = xForm;
				}
			}
		}

		/// <summary>
		/// A form is signed only if its own object lies in every span and every form it draws is
		/// signed in turn, so the check descends through nested forms.
		/// </summary>
		private bool IsXFormSigned(XForm xform)
		{
			if (xform == null)
			{
				return false;
			}
			if (!IsSigned(xform.EngineObject))
			{
				return false;
			}
			return AreOperatorsSigned(xform.Contents, xform.Resources);
		}

		/// <summary>
		/// Reads the first four numbers of the looked-up array in each contents collection. For
		/// example, values 0, 100, 200 and 50 become PageSpan(0, 100, 200, 50).
		/// </summary>
		private IList<PageSpan> GetByteRanges(List<INamedNodeCollection> brs)
		{
			int num = default(int);
			List<PageSpan> list = new List<PageSpan>();
			if (brs.Count == 0)
			{
				return list;
			}
			foreach (INamedNodeCollection item in brs)
			{
				IItemList3 byteRange = item[StringTable5.Lookup(-844125634)].ToArray();
				num = byteRange[0].AsNumber().ToInt32();
				int num2 = byteRange[1].AsNumber().ToInt32();
				int num3 = byteRange[2].AsNumber().ToInt32();
				int num4 = byteRange[3].AsNumber().ToInt32();
				list.Add(new PageSpan(num, num2, num3, num4));
			}
			return list;
		}
	}
}
