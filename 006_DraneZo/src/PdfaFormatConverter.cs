/*
 * Applies the PDF/A-4 family of rules, where the mode field ghsj selects Pdf_A4, Pdf_A4E or
 * Pdf_A4F, and many checks branch on it. The string overrides feed the base class its labels and
 * keys. The remaining overrides hook into base conversion steps for annotations, embedded files,
 * XMP metadata, the Info dictionary and logging. Checks that find a problem call dlyt and change
 * the document only when dlyj() or dlym() returns true. ValidateFileSpecification and
 * CheckAfRelationship are shared by the attachment, embedded-file and file-specification paths.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;

internal sealed class PdfaFormatConverter : PdfaConverterBase
{
	protected override bool SupportsPdfaConversion()
	{
		return true;
	}

	/// <summary>
	/// Returns the same table entry as HeaderText and FooterText.
	/// </summary>
	protected override string ReportLabel()
	{
		return StringTable2.GetString2(2121669260);
	}

	protected override string __n382277c953bacc5609471e39()
	{
		return StringTable2.GetString2(2121669283);
	}

	internal override string InternalTag()
	{
		return StringTable2.GetString2(2121666918);
	}

	protected override string ErrorPrefix()
	{
		return StringTable2.GetString2(2121666901);
	}

	protected override string WarningText()
	{
		return StringTable2.GetString2(2121669342);
	}

	protected override string TitleText()
	{
		return StringTable2.GetString2(2121669027);
	}

	protected override string SubjectText()
	{
		return StringTable2.GetString2(2121669248);
	}

	protected override string __naff06143c97d98464014a628()
	{
		return StringTable2.GetString2(2121668648);
	}

	protected override string NoteText()
	{
		return StringTable2.GetString2(2121669080);
	}

	protected override string HeaderText()
	{
		return StringTable2.GetString2(2121669260);
	}

	protected override string FooterText()
	{
		return StringTable2.GetString2(2121669260);
	}

	protected override string AuthorText()
	{
		return StringTable2.GetString2(2121668882);
	}

	protected override string OptionalLabel()
	{
		return null;
	}

	protected override string KeywordText()
	{
		return StringTable2.GetString2(2121668894);
	}

	protected override string CreatorText()
	{
		return StringTable2.GetString2(2121666880);
	}

	protected override string __n4e5cabbfa80f121c0d1949e3()
	{
		return StringTable2.GetString2(2121669348);
	}

	protected override string CategoryText()
	{
		return StringTable2.GetString2(2121666894);
	}

	protected override string XmpKeyOne()
	{
		return StringTable2.GetString2(2121667004);
	}

	protected override string XmpKeyTwo()
	{
		return StringTable2.GetString2(2121666984);
	}

	protected override string XmpKeyThree()
	{
		return StringTable2.GetString2(2121666967);
	}

	protected override string XmpKeyFour()
	{
		return StringTable2.GetString2(2121666950);
	}

	protected override string XmpKeyFive()
	{
		return StringTable2.GetString2(2121666918);
	}

	protected override string XmpKeySix()
	{
		return StringTable2.GetString2(2121666950);
	}

	protected override string XmpKeySeven()
	{
		return StringTable2.GetString2(2121666950);
	}

	protected override string __n419a58bcad90c146803aeafe()
	{
		return StringTable2.GetString2(2121667061);
	}

	protected override string XmpKeyNine()
	{
		return StringTable2.GetString2(2121667044);
	}

	protected override string XmpKeyTen()
	{
		return StringTable2.GetString2(2121668999);
	}

	protected override string XmpKeyEleven()
	{
		return StringTable2.GetString2(2121667027);
	}

	protected override string XmpKeyTwelve()
	{
		return StringTable2.GetString2(2121667009);
	}

	protected override string XmpKeyThirteen()
	{
		return StringTable2.GetString2(2121667023);
	}

	protected override string __nb46acfa1f71f7ecc932ccdf0()
	{
		return StringTable2.GetString2(2121666621);
	}

	protected override string XmpKeyFifteen()
	{
		return StringTable2.GetString2(2121670047);
	}

	protected override string __nf20e584eddad90454b9081cc()
	{
		return StringTable2.GetString2(2121666601);
	}

	protected override string __nee67f2f37bf5dacfd01d2cc5()
	{
		return StringTable2.GetString2(2121669060);
	}

	protected override string __n2de6868d5eece256386051d9()
	{
		return StringTable2.GetString2(2121688780);
	}

	internal override string InternalNameText()
	{
		return StringTable2.GetString2(2121668639);
	}

	protected override string LogSourceName()
	{
		return StringTable2.GetString2(2121670121);
	}

	/// <summary>
	/// Runs only in Pdf_A4F mode. It returns early when both values reached through the
	/// ConversionContext chain are non-null. Otherwise it reports with fixIt: true, and it calls
	/// gzdl on the embedded files only when dlyj() allows the change.
	/// </summary>
	protected override void CheckCatalogEntries(List<IShapeNode> nodes)
	{
		if (ghsj != ConversionMode.Pdf_A4F)
		{
			return;
		}
		if (ConversionContext.__n5ae429ed42f34a4faab987ff().__n9d8e3aacc2067ca1ff63a77b(writeCatalog: false) != null && ConversionContext.__n5ae429ed42f34a4faab987ff().__n38b7836d856fafc165b55029().__n327388b5e2d7186ca00a5bde() != null)
		{
			return;
		}
		dlyt(StringTable2.GetString2(2122068763), StringTable2.GetString2(2121666583), DocumentWrapper.Id.Original, null, StringTable2.GetString2(2121666563), fixIt: true);
		if (dlyj())
		{
			DocumentWrapper.EmbeddedFiles.gzdl();
		}
	}

	/// <summary>
	/// Empty override, so any base implementation of this step is not run for this converter.
	/// </summary>
	protected override void CollectPendingItems(List<IShapeNode> nodes)
	{
	}

	/// <summary>
	/// When both keys are present with non-null attributes, the first text matches one value and
	/// the second matches either of two others, the method returns without reaching the base logic.
	/// Every other combination, including a missing key, falls through to base.ShouldSkipAction.
	/// </summary>
	protected override void ShouldSkipAction(IPropertyDictionary properties, int index)
	{
		if (properties.__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122290902)) && properties.__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121822884)))
		{
			ITextValue2 firstValue = properties[StringTable2.GetString2(2122290902)].GetAttributes();
			ITextValue2 secondValue = properties[StringTable2.GetString2(2121822884)].GetAttributes();
			if (firstValue != null && secondValue != null && firstValue.GetText4() == StringTable2.GetString2(2121745076) && (secondValue.GetText4() == StringTable2.GetString2(2121745687) || secondValue.GetText4() == StringTable2.GetString2(2121666690)))
			{
				return;
			}
		}
		base.ShouldSkipAction(properties, index);
	}

	/// <summary>
	/// Polygon, polyline, caret, watermark and redaction annotations, and anything the base
	/// excludes, are excluded in every mode. 3D and rich-media annotations are excluded only in
	/// Pdf_A4E.
	/// </summary>
	protected override bool IsAnnotationExcluded(Annotation annotation)
	{
		if (base.IsAnnotationExcluded(annotation) || annotation is PolygonAnnotation || annotation is PolylineAnnotation || annotation is CaretAnnotation || annotation is WatermarkAnnotation || annotation is RedactionAnnotation)
		{
			return true;
		}
		if (annotation is PDF3DAnnotation || annotation is RichMediaAnnotation)
		{
			return ghsj == ConversionMode.Pdf_A4E;
		}
		// A file attachment returns true only in Pdf_A4F mode, and any other annotation returns
		// false.
		return annotation is FileAttachmentAnnotation && ghsj == ConversionMode.Pdf_A4F;
	}

	/// <summary>
	/// A null annotation is ignored. In Pdf_A4F the file specification is only validated and
	/// nothing is embedded. In other modes the file is registered in the document's embedded files
	/// unless an entry with the same name already exists.
	/// </summary>
	protected override void EmbedAttachedFile(FileAttachmentAnnotation annotation)
	{
		if (annotation == null)
		{
			return;
		}
		if (ghsj == ConversionMode.Pdf_A4F)
		{
			FileSpecification file = annotation.File;
			ValidateFileSpecification(file);
			return;
		}
		// The Count == 0 test short-circuits, so FindByName is only called when there are entries
		// to search.
		if (DocumentWrapper.EmbeddedFiles.Count == 0 || DocumentWrapper.EmbeddedFiles.FindByName(annotation.File.Name) == null)
		{
			// Uses the root node of the annotation's entry if it has one. Otherwise it builds a
			// node from that entry through gyxw before registering it under the file's Name.
			IShapeNode fileNode = annotation.gxij()[StringTable2.GetString2(2121760003)].GetRootNode();
			if (fileNode == null)
			{
				fileNode = DocumentWrapper.gyxw().ejtn(DocumentWrapper.gyxw().ejrt(annotation.gxij()[StringTable2.GetString2(2121760003)]));
			}
			DocumentWrapper.EmbeddedFiles.gzdl();
			DocumentWrapper.EmbeddedFiles.gzdm().cyhl(annotation.File.Name, fileNode);
		}
		if (dlym())
		{
			annotation.File.havm().__nfa74c94e92dd8ac43f782794(StringTable2.GetString2(2121760154));
		}
	}

	/// <summary>
	/// The base entries are added first. The extra entry built from dlxt is added in Pdf_A4E and
	/// Pdf_A4F but not in plain Pdf_A4, while the final entry is added in every mode.
	/// </summary>
	protected override void AddXmpMetadata(XmpMetadata metadata)
	{
		base.AddXmpMetadata(metadata);
		if (ghsj != ConversionMode.Pdf_A4)
		{
			ghts(metadata, StringTable2.GetString2(2121741419), StringTable2.GetString2(2121741400), AnnotationSet.dlyo(dlxt));
		}
		ghts(metadata, StringTable2.GetString2(2121741419), StringTable2.GetString2(2122048924), StringTable2.GetString2(2121666702));
	}

	/// <summary>
	/// Reads the metadata from the conversion context after the base update. One key is removed
	/// only when the target format dlxt is PDF_A_4, and the final Add runs for every format.
	/// </summary>
	protected override void UpdateXmpMetadata()
	{
		base.UpdateXmpMetadata();
		XmpMetadata metadata = ConversionContext.__n5ae429ed42f34a4faab987ff().__nb485c989f010a816235997b6();
		if (dlxt == PdfFormat.PDF_A_4)
		{
			metadata.Remove(StringTable2.GetString2(2121867600));
		}
		metadata.Add(StringTable2.GetString2(2121666809), StringTable2.GetString2(2121666702));
	}

	/// <summary>
	/// Nothing happens when Info is null or empty. If a particular catalog value is missing, a
	/// single report is made and the whole Info dictionary is cleared when dlym() is true.
	/// Otherwise each key except one is reported and removed one by one.
	/// </summary>
	protected override void CleanDocumentInfo()
	{
		base.CleanDocumentInfo();
		if (DocumentWrapper.Info == null || DocumentWrapper.Info.Count == 0)
		{
			return;
		}
		if (DocumentWrapper.GetCatalogValue(StringTable2.GetString2(2121820625)) == null)
		{
			dlyt(StringTable2.GetString2(2122068763), StringTable2.GetString2(2121666794), DocumentWrapper.Id.Original, null, StringTable2.GetString2(2121666774), dlym());
			if (dlym())
			{
				DocumentWrapper.Info.Clear();
			}
			return;
		}
		// Iterates over a copy of the keys so that removing entries inside the loop doesn't change
		// the collection being enumerated.
		foreach (string item in new List<string>(DocumentWrapper.Info.Keys))
		{
			if (!(item == StringTable2.GetString2(2121822792)))
			{
				dlyt(StringTable2.GetString2(2122068763), StringTable2.GetString2(2121666794), DocumentWrapper.Id.Original, null, string.Format(StringTable2.GetString2(2121667440), item, StringTable2.GetString2(2121823020)), dlym());
				if (dlym())
				{
					DocumentWrapper.Info.Remove(item);
				}
			}
		}
	}

	/// <summary>
	/// Ten keys are always allowed, and two more are added outside Pdf_A4E. That gives 12 keys in
	/// Pdf_A4 and Pdf_A4F and 10 in Pdf_A4E.
	/// </summary>
	protected override List<string> GetAllowedKeys()
	{
		List<string> list = new List<string>
		{
			StringTable2.GetString2(2121755356),
			StringTable2.GetString2(2121754936),
			StringTable2.GetString2(2121745882),
			StringTable2.GetString2(2121745862),
			StringTable2.GetString2(2121667397),
			StringTable2.GetString2(2121752663),
			StringTable2.GetString2(2121752648),
			StringTable2.GetString2(2121752679),
			StringTable2.GetString2(2121820664),
			StringTable2.GetString2(2121667509)
		};
		if (ghsj != ConversionMode.Pdf_A4E)
		{
			list.Add(StringTable2.GetString2(2121670101));
			list.Add(StringTable2.GetString2(2121670087));
		}
		return list;
	}

	/// <summary>
	/// Ignores mode and returns the same strategy for every conversion.
	/// </summary>
	protected override PdfFormatConversionOptions.PuaProcessingStrategy GetPuaStrategy(ConversionMode mode)
	{
		return PdfFormatConversionOptions.PuaProcessingStrategy.SurroundPuaTextWithEmptyActualText;
	}

	/// <summary>
	/// Does nothing when there are no embedded files. In Pdf_A4, each specification goes through
	/// ProcessFileSpecification, and the keys that fail are deleted afterwards, only if dlym()
	/// allows it. Every other mode only validates each specification.
	/// </summary>
	protected override void PrepareEmbeddedFiles()
	{
		if (DocumentWrapper.EmbeddedFiles.Count == 0)
		{
			return;
		}
		if (ghsj == ConversionMode.Pdf_A4)
		{
			// Failing keys are collected first and deleted after the loop, because deleting while
			// enumerating Keys would modify the collection in use.
			List<string> list = new List<string>();
			foreach (string key in DocumentWrapper.EmbeddedFiles.Keys)
			{
				FileSpecification spec = DocumentWrapper.EmbeddedFiles[key];
				if (!ProcessFileSpecification(spec))
				{
					list.Add(key);
				}
			}
			if (!dlym())
			{
				return;
			}
			foreach (string item in list)
			{
				DocumentWrapper.EmbeddedFiles.DeleteByKey(item);
			}
			return;
		}
		foreach (string fileKey in DocumentWrapper.EmbeddedFiles.Keys)
		{
			FileSpecification fileSpecification = DocumentWrapper.EmbeddedFiles[fileKey];
			ValidateFileSpecification(fileSpecification);
		}
	}

	/// <summary>
	/// Returns the base result unchanged. The AFRelationship check runs whether that result is true
	/// or false.
	/// </summary>
	protected override bool ProcessFileSpecification(FileSpecification specification)
	{
		bool result = base.ProcessFileSpecification(specification);
		CheckAfRelationship(specification, PdfaConverterBase.ghvy(specification), PdfaConverterBase.ghvx(specification));
		return result;
	}

	/// <summary>
	/// Checks the AFRelationship first, then reports an empty or null UnicodeName and fills it from
	/// Name when dlyj() is true. The values from ghvy and ghvx are passed to the reports as the
	/// source and the file name.
	/// </summary>
	private void ValidateFileSpecification(FileSpecification specification)
	{
		string text = PdfaConverterBase.ghvy(specification);
		string text2 = PdfaConverterBase.ghvx(specification);
		CheckAfRelationship(specification, text, text2);
		if (string.IsNullOrEmpty(specification.UnicodeName))
		{
			dlyt(StringTable2.GetString2(2122068763), __naff06143c97d98464014a628(), text, null, string.Format(StringTable2.GetString2(2121667492), text2), fixIt: true);
			if (dlyj())
			{
				specification.UnicodeName = specification.Name;
			}
		}
	}

	/// <summary>
	/// Only AFRelationship.None is reported. When dlyj() is true it becomes Unspecified, so a
	/// second call finds nothing to report.
	/// </summary>
	private void CheckAfRelationship(FileSpecification specification, string source, string fileName)
	{
		if (specification.AFRelationship == AFRelationship.None)
		{
			dlyt(StringTable2.GetString2(2122068763), __naff06143c97d98464014a628(), source, null, string.Format(StringTable2.GetString2(2121667545), fileName), fixIt: true);
			if (dlyj())
			{
				specification.AFRelationship = AFRelationship.Unspecified;
			}
		}
	}

	/// <summary>
	/// Version 2.0 or above maps to PDF_A_4, and anything lower maps to PDF_A_2B. For example, 1.7
	/// gives PDF_A_2B and 2.0 gives PDF_A_4. Because the test is negated, NaN also yields PDF_A_4.
	/// </summary>
	protected override PdfFormat GetPdfFormatForVersion(double version)
	{
		if (!(version < 2.0))
		{
			return PdfFormat.PDF_A_4;
		}
		return PdfFormat.PDF_A_2B;
	}

	/// <summary>
	/// Can return true only in Pdf_A4 mode and only for a document that reports IsPdfaCompliant.
	/// PDF_A_1A is accepted by the first test, and 1B, 2A, 2B, 2U, 4, 4E and 4F by the list. A null
	/// format, or any other value such as a 3-level format, returns false because the lifted
	/// comparisons are false.
	/// </summary>
	protected override bool IsCompliantFormat(Document document, PdfFormat? format)
	{
		if (ghsj == ConversionMode.Pdf_A4)
		{
			if (document.IsPdfaCompliant)
			{
				PdfFormat? pdfFormat = format;
				if (!(pdfFormat.GetValueOrDefault() == PdfFormat.PDF_A_1A & pdfFormat.HasValue))
				{
					return pdfFormat == PdfFormat.PDF_A_1B || pdfFormat == PdfFormat.PDF_A_2A || pdfFormat == PdfFormat.PDF_A_2B || pdfFormat == PdfFormat.PDF_A_2U || pdfFormat == PdfFormat.PDF_A_4 || pdfFormat == PdfFormat.PDF_A_4E || pdfFormat == PdfFormat.PDF_A_4F;
				}
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Accepts either of two format names and rejects everything else, including null.
	/// </summary>
	protected override bool MatchesFormatName(string formatName)
	{
		if (!(formatName == StringTable2.GetString2(2122045181)))
		{
			return formatName == StringTable2.GetString2(2121667078);
		}
		return true;
	}

	protected override bool __n59c5855f84b307ecaf6ae4eb()
	{
		return ghsw != null;
	}

	/// <summary>
	/// The version check runs only when the base already returns true, because &amp;&amp;
	/// short-circuits. So a base false never writes the version element.
	/// </summary>
	protected override bool ShouldWriteLog()
	{
		if (base.ShouldWriteLog())
		{
			return CheckPdfVersion();
		}
		return false;
	}

	/// <summary>
	/// Wraps the check in a log element. The finally block closes the element on the early false
	/// return or on an exception, keeping the XML balanced. A context PDF version below 2.0 is
	/// reported with fixIt: false and makes the method return false.
	/// </summary>
	private bool CheckPdfVersion()
	{
		XmlLogWriter.WriteStartElement(StringTable2.GetString2(2121667184));
		try
		{
			if (ConversionContext.__ne0dcebfb7b3a424de250c70b() < 2.0)
			{
				dlyt(StringTable2.GetString2(2122068763), StringTable2.GetString2(2121667169), DocumentWrapper.Id.Original, null, StringTable2.GetString2(2121667181), fixIt: false);
				return false;
			}
		}
		finally
		{
			XmlLogWriter.WriteEndElement();
		}
		return true;
	}
}
