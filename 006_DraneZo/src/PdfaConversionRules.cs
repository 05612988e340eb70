/*
 * Specializes the base reporting and repair sink for PDF_A_4 and its Pdfa4E and Pdfa4F flavors.
 * The many code overrides each return a fixed StringTable5 entry used to tag report entries. The
 * other overrides hook into base passes over annotations, embedded files, document info and XMP
 * metadata. Most checks follow one pattern: WriteReportEntry records the problem, then CanModify
 * or ShouldDeleteErrors gates the repair. CheckEmbeddedFile and CheckAfRelationship are shared by
 * several of these passes, and FileSpecCache keeps a file specification from being checked twice.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DraneZo;
using DraneZo.Annotations;

internal sealed class PdfaConversionRules : ReportSink2
{
	[SpecialName]
	protected override bool RequiresUnicodeMapping()
	{
		return true;
	}

	/// <summary>
	/// Several code overrides share a key: this one, OutputIntentErrorCode and
	/// OutputProfileErrorCode all look up -844112265.
	/// </summary>
	[SpecialName]
	protected override string MissingDestinationCode()
	{
		return StringTable5.Lookup(-844112265);
	}

	[SpecialName]
	protected override string ReportLinkCode()
	{
		return StringTable5.Lookup(-844112320);
	}

	[SpecialName]
	internal override string FontErrorCode()
	{
		return StringTable5.Lookup(-844113194);
	}

	[SpecialName]
	protected override string ObjectErrorCode()
	{
		return StringTable5.Lookup(-844113177);
	}

	[SpecialName]
	protected override string AnnotationErrorCode()
	{
		return StringTable5.Lookup(-844112347);
	}

	[SpecialName]
	protected override string ColorSpaceErrorCode()
	{
		return StringTable5.Lookup(-844115321);
	}

	[SpecialName]
	protected override string AnnotationFlattenCode()
	{
		return StringTable5.Lookup(-844112285);
	}

	[SpecialName]
	protected override string AttachmentErrorCode()
	{
		return StringTable5.Lookup(-844115198);
	}

	[SpecialName]
	protected override string UnusedRuleCode()
	{
		return StringTable5.Lookup(-844115118);
	}

	[SpecialName]
	protected override string OutputIntentErrorCode()
	{
		return StringTable5.Lookup(-844112265);
	}

	[SpecialName]
	protected override string OutputProfileErrorCode()
	{
		return StringTable5.Lookup(-844112265);
	}

	[SpecialName]
	protected override string ExtraFileErrorCode()
	{
		return StringTable5.Lookup(-844115448);
	}

	/// <summary>
	/// Returns null rather than a table entry, the only code override here that does so.
	/// </summary>
	[SpecialName]
	protected override string ExtensionSchemaErrorCode()
	{
		return null;
	}

	[SpecialName]
	protected override string XmpValueErrorCode()
	{
		return StringTable5.Lookup(-844115428);
	}

	[SpecialName]
	protected override string XmpMetadataErrorCode()
	{
		return StringTable5.Lookup(-844113172);
	}

	[SpecialName]
	protected override string MetadataStructureCode()
	{
		return StringTable5.Lookup(-844112369);
	}

	[SpecialName]
	protected override string ExtensionSchemaEmptyCode()
	{
		return StringTable5.Lookup(-844113154);
	}

	[SpecialName]
	protected override string SpareRuleCode()
	{
		return StringTable5.Lookup(-844113280);
	}

	[SpecialName]
	protected override string FontRewriteCode()
	{
		return StringTable5.Lookup(-844113260);
	}

	[SpecialName]
	protected override string GlyphMapCode()
	{
		return StringTable5.Lookup(-844113243);
	}

	[SpecialName]
	protected override string TextRunErrorCode()
	{
		return StringTable5.Lookup(-844113226);
	}

	/// <summary>
	/// Shares its key with FontErrorCode, and ColorRenderingErrorCode and TransparencyErrorCode
	/// below share TextRunErrorCode's key.
	/// </summary>
	[SpecialName]
	protected override string ImageFilterErrorCode()
	{
		return StringTable5.Lookup(-844113194);
	}

	[SpecialName]
	protected override string ColorRenderingErrorCode()
	{
		return StringTable5.Lookup(-844113226);
	}

	[SpecialName]
	protected override string TransparencyErrorCode()
	{
		return StringTable5.Lookup(-844113226);
	}

	[SpecialName]
	protected override string FontSubstitutionErrorCode()
	{
		return StringTable5.Lookup(-844113081);
	}

	[SpecialName]
	protected override string FontWidthErrorCode()
	{
		return StringTable5.Lookup(-844113080);
	}

	[SpecialName]
	protected override string StreamLayoutErrorCode()
	{
		return StringTable5.Lookup(-844115293);
	}

	[SpecialName]
	protected override string FormFieldErrorCode()
	{
		return StringTable5.Lookup(-844113063);
	}

	[SpecialName]
	protected override string FormActionErrorCode()
	{
		return StringTable5.Lookup(-844113045);
	}

	[SpecialName]
	protected override string OperatorErrorCode()
	{
		return StringTable5.Lookup(-844113027);
	}

	[SpecialName]
	protected override string FontOperatorErrorCode()
	{
		return StringTable5.Lookup(-844113137);
	}

	[SpecialName]
	protected override string PageKeyErrorCode()
	{
		return StringTable5.Lookup(-844112028);
	}

	[SpecialName]
	protected override string ActionErrorCode()
	{
		return StringTable5.Lookup(-844113133);
	}

	[SpecialName]
	protected override string GroupErrorCode()
	{
		return StringTable5.Lookup(-844115098);
	}

	[SpecialName]
	protected override string RootErrorCode()
	{
		return StringTable5.Lookup(-844115346);
	}

	[SpecialName]
	internal override string XObjectErrorCode()
	{
		return StringTable5.Lookup(-844115173);
	}

	[SpecialName]
	protected override string ProfileErrorCode()
	{
		return StringTable5.Lookup(-844112118);
	}

	[SpecialName]
	protected override string GlyphErrorCode()
	{
		return StringTable5.Lookup(-844115273);
	}

	/// <summary>
	/// Runs only for Pdfa4F. It reports only when the catalog has no names dictionary or that
	/// dictionary has no embedded-files entry. The report flag is always true, but creating the
	/// name tree also needs CanModify.
	/// </summary>
	protected override void ProcessPendingFiles(List<IFlowNode> a)
	{
		if (TargetFlavor != ReportSink2.PdfaFlavor.Pdfa4F)
		{
			return;
		}
		if (DocumentAdapter.GetCatalog().GetNames(false) != null && DocumentAdapter.GetCatalog().GetNameDictionary().GetEmbeddedFiles() != null)
		{
			return;
		}
		WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844113115), SourceDocument.Id.Original, null, StringTable5.Lookup(-844113111), true, null);
		if (CanModify())
		{
			SourceDocument.EmbeddedFiles.EnsureNameTree();
		}
	}

	protected override void ProcessDeferredFiles(List<IFlowNode> a)
	{
	}

	/// <summary>
	/// The base check is skipped, and only CheckAnnotationFlags runs, when both keys hold names,
	/// the first matches the looked-up subtype and the second matches one of two accepted values.
	/// Every other dictionary, including one whose values are not names, goes to the base.
	/// </summary>
	protected override void CheckAnnotationDictionary(INamedNodeCollection a, int b)
	{
		if (a.Contains(StringTable5.Lookup(-844737472)) && a.Contains(StringTable5.Lookup(-845039016)))
		{
			INamedValue subtype = a[StringTable5.Lookup(-844737472)].AsNamedValue();
			INamedValue kind = a[StringTable5.Lookup(-845039016)].AsNamedValue();
			if (subtype != null)
			{
				if (kind != null && subtype.GetName() == StringTable5.Lookup(-844187966))
				{
					if (kind.GetName() == StringTable5.Lookup(-844187793) || kind.GetName() == StringTable5.Lookup(-844112982))
					{
						CheckAnnotationFlags(a, b);
						return;
					}
				}
			}
		}
		base.CheckAnnotationDictionary(a, b);
	}

	/// <summary>
	/// Base approval wins first; the tests below only widen what the base rejects.
	/// </summary>
	protected override bool IsAllowedAnnotation(Annotation a)
	{
		if (base.IsAllowedAnnotation(a))
		{
			return true;
		}
		if (a is PolygonAnnotation || a is PolylineAnnotation || a is CaretAnnotation || a is WatermarkAnnotation || a is RedactionAnnotation)
		{
			return true;
		}
		// 3D and rich media annotations are accepted only for Pdfa4E.
		if (a is PDF3DAnnotation || a is RichMediaAnnotation)
		{
			return TargetFlavor == ReportSink2.PdfaFlavor.Pdfa4E;
		}
		// A file attachment passes only for Pdfa4F, and any other type the base rejected and no
		// earlier test matched is rejected.
		return a is FileAttachmentAnnotation && TargetFlavor == ReportSink2.PdfaFlavor.Pdfa4F;
	}

	/// <summary>
	/// Null is ignored. For Pdfa4F the attached file is only checked. For other flavors it is
	/// registered in the document's embedded-files name tree under its own name, unless a file of
	/// that name is already there.
	/// </summary>
	protected override void ProcessFileAttachment(FileAttachmentAnnotation a)
	{
		if (a == null)
		{
			return;
		}
		if (TargetFlavor == ReportSink2.PdfaFlavor.Pdfa4F)
		{
			FileSpecification file = a.File;
			CheckEmbeddedFile(file);
			return;
		}
		if (SourceDocument.EmbeddedFiles.Count == 0 || SourceDocument.EmbeddedFiles.FindByName(a.File.Name) == null)
		{
			// The entry is used as-is when it resolves to a flow node. Otherwise a clone of it is
			// added through the resource optimizer, and the node that call returns is registered.
			IFlowNode node = a.GetEngineDictionary()[StringTable5.Lookup(-844185748)].AsFlowNode();
			if (node == null)
			{
				node = SourceDocument.GetResourceOptimizer().AddObject(SourceDocument.GetResourceOptimizer().CloneObject(a.GetEngineDictionary()[StringTable5.Lookup(-844185748)]));
			}
			SourceDocument.EmbeddedFiles.EnsureNameTree();
			SourceDocument.EmbeddedFiles.GetNameTree().Add(a.File.Name, node);
		}
		// For non-F flavors this runs whether or not the file was just registered.
		if (ShouldDeleteErrors())
		{
			a.File.GetDictionary().Remove(StringTable5.Lookup(-844185627));
		}
	}

	/// <summary>
	/// Base values are written first. The conformance level from TargetFormat is added only for the
	/// E and F flavors, and the last value is set for every flavor.
	/// </summary>
	protected override void WriteConformanceMetadata(XmpMetadata a)
	{
		base.WriteConformanceMetadata(a);
		if (TargetFlavor != ReportSink2.PdfaFlavor.Pdfa4)
		{
			SetXmpExtensionValue(a, StringTable5.Lookup(-844167382), StringTable5.Lookup(-844167363), ConverterBase3.GetConformanceLevel(TargetFormat));
		}
		SetXmpExtensionValue(a, StringTable5.Lookup(-844167382), StringTable5.Lookup(-845002888), StringTable5.Lookup(-844112962));
	}

	/// <summary>
	/// One key is dropped only when TargetFormat is exactly PDF_A_4, and one value is added for
	/// every format.
	/// </summary>
	protected override void WriteEmptyMetadata()
	{
		base.WriteEmptyMetadata();
		XmpMetadata obj = DocumentAdapter.GetCatalog().GetMetadata();
		if (TargetFormat == PdfFormat.PDF_A_4)
		{
			obj.Remove(StringTable5.Lookup(-845083427));
		}
		obj.Add(StringTable5.Lookup(-844110781), (XmpValue)StringTable5.Lookup(-844112962));
	}

	/// <summary>
	/// Does nothing when Info is null or empty. If the catalog value checked next is missing, the
	/// whole Info dictionary is reported as one entry and cleared. Otherwise every Info key but one
	/// is reported and removed separately.
	/// </summary>
	protected override void AfterMetadataWritten()
	{
		base.AfterMetadataWritten();
		if (SourceDocument.Info == null || SourceDocument.Info.Count == 0)
		{
			return;
		}
		if (SourceDocument.GetCatalogValue(StringTable5.Lookup(-845035733)) == null)
		{
			WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844110766), SourceDocument.Id.Original, null, StringTable5.Lookup(-844110746), ShouldDeleteErrors(), null);
			if (ShouldDeleteErrors())
			{
				SourceDocument.Info.Clear();
			}
			return;
		}
		// Keys are copied into a new list so that Remove below does not alter the collection being
		// enumerated.
		foreach (string item in new List<string>((IEnumerable<string>)SourceDocument.Info.Keys))
		{
			if (!(StringTable5.Lookup(-845039036) == item))
			{
				WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844110766), SourceDocument.Id.Original, null, string.Format(StringTable5.Lookup(-844110788), (object)item, (object)StringTable5.Lookup(-845039392)), ShouldDeleteErrors(), null);
				if (ShouldDeleteErrors())
				{
					SourceDocument.Info.Remove(item);
				}
			}
		}
	}

	/// <summary>
	/// Ten subtype names apply to every flavor. The two added below are left out for Pdfa4E, giving
	/// 12 entries for Pdfa4 and Pdfa4F and 10 for Pdfa4E.
	/// </summary>
	protected override List<string> DefaultAllowedSubtypes()
	{
		List<string> list = new List<string>
		{
			StringTable5.Lookup(-844181787),
			StringTable5.Lookup(-844184839),
			StringTable5.Lookup(-844187732),
			StringTable5.Lookup(-844187728),
			StringTable5.Lookup(-844110601),
			StringTable5.Lookup(-844180390),
			StringTable5.Lookup(-844180375),
			StringTable5.Lookup(-844180406),
			StringTable5.Lookup(-845035756),
			StringTable5.Lookup(-844110713)
		};
		if (TargetFlavor != ReportSink2.PdfaFlavor.Pdfa4E)
		{
			list.Add(StringTable5.Lookup(-844112098));
			list.Add(StringTable5.Lookup(-844112084));
		}
		return list;
	}

	/// <summary>
	/// Ignores the flavor a and always returns the same strategy.
	/// </summary>
	protected override PdfFormatConversionOptions.PuaProcessingStrategy GetPuaStrategy(ReportSink2.PdfaFlavor a)
	{
		return PdfFormatConversionOptions.PuaProcessingStrategy.SurroundPuaTextWithEmptyActualText;
	}

	/// <summary>
	/// Returns early only when there are no named embedded files and a is empty. Plain Pdfa4 hands
	/// a to ProcessEmbeddedFileKeys. The E and F flavors check each named file, then each node
	/// wrapped in a new FileSpecification; for example, 0 named files and 2 nodes give two checks.
	/// </summary>
	protected override void ProcessEmbeddedFileList(List<IFlowNode> a)
	{
		if (SourceDocument.EmbeddedFiles.Count + a.Count == 0)
		{
			return;
		}
		if (TargetFlavor == ReportSink2.PdfaFlavor.Pdfa4)
		{
			ProcessEmbeddedFileKeys(a);
			return;
		}
		if (SourceDocument.EmbeddedFiles.HasEntries())
		{
			foreach (string item in SourceDocument.EmbeddedFiles.Keys)
			{
				FileSpecification a2 = SourceDocument.EmbeddedFiles[item];
				CheckEmbeddedFile(a2);
			}
		}
		foreach (IFlowNode item2 in a)
		{
			CheckEmbeddedFile(new FileSpecification((PdfObject)item2));
		}
	}

	/// <summary>
	/// The base result is returned unchanged; the AF relationship check adds only a report entry
	/// and possibly a repair.
	/// </summary>
	protected override bool IsValidFileSpec(FileSpecification a)
	{
		bool result = base.IsValidFileSpec(a);
		string b = ReportSink2.GetFileSpecKey(a);
		string c = ReportSink2.GetFileName(a);
		CheckAfRelationship(a, b, c);
		return result;
	}

	/// <summary>
	/// A specification whose engine object depth is already in FileSpecCache is skipped. Only
	/// specifications with an engine object are recorded, so one without an engine object is
	/// checked again on every call.
	/// </summary>
	private void CheckEmbeddedFile(FileSpecification a)
	{
		if (a.GetEngineObject() != null)
		{
			if (FileSpecCache().ContainsKey(a.GetEngineObject().GetDepth()))
			{
				return;
			}
		}
		string text = ReportSink2.GetFileSpecKey(a);
		string c = ReportSink2.GetFileName(a);
		CheckAfRelationship(a, text, c);
		// A null or empty Unicode name is always reported, and when CanModify allows, Name is
		// copied into it.
		if (string.IsNullOrEmpty(a.UnicodeName))
		{
			WriteReportEntry(StringTable5.Lookup(-844762103), AttachmentErrorCode(), text, null, string.Format(StringTable5.Lookup(-844110712), (object)c), true, null);
			if (CanModify())
			{
				a.UnicodeName = a.Name;
			}
		}
		if (a.GetEngineObject() == null)
		{
			return;
		}
		FileSpecCache().Add(a.GetEngineObject().GetDepth(), true);
	}

	/// <summary>
	/// Only AFRelationship.None is reported, always with the flag true. It becomes Unspecified when
	/// CanModify allows.
	/// </summary>
	private void CheckAfRelationship(FileSpecification a, string b, string c)
	{
		if (a.AFRelationship != AFRelationship.None)
		{
			return;
		}
		WriteReportEntry(StringTable5.Lookup(-844762103), AttachmentErrorCode(), b, null, string.Format(StringTable5.Lookup(-844110493), (object)c), true, null);
		if (CanModify())
		{
			a.AFRelationship = AFRelationship.Unspecified;
		}
	}

	/// <summary>
	/// For example, 1.7 gives PDF_A_2B, while 2.0 and anything above give PDF_A_4.
	/// </summary>
	protected override PdfFormat GetFormatForVersion(double a)
	{
		if (a < 2.0)
		{
			return PdfFormat.PDF_A_2B;
		}
		return PdfFormat.PDF_A_4;
	}

	/// <summary>
	/// Only plain Pdfa4 with an already compliant document qualifies, and then only when b is one
	/// of the eight listed formats; a null b matches none of them.
	/// </summary>
	protected override bool CanValidateDocument(Document a, PdfFormat? b)
	{
		if (TargetFlavor != ReportSink2.PdfaFlavor.Pdfa4)
		{
			return false;
		}
		if (!a.IsPdfaCompliant)
		{
			return false;
		}
		return b == PdfFormat.PDF_A_1A || b == PdfFormat.PDF_A_1B || b == PdfFormat.PDF_A_2A || b == PdfFormat.PDF_A_2B || b == PdfFormat.PDF_A_2U || b == PdfFormat.PDF_A_4 || b == PdfFormat.PDF_A_4E || b == PdfFormat.PDF_A_4F;
	}

	protected override bool IsProhibitedKey(string a)
	{
		return a == StringTable5.Lookup(-845016649) || a == StringTable5.Lookup(-844110538);
	}

	protected override bool RequiresIccProfile()
	{
		return Tagger != null;
	}

	/// <summary>
	/// The version check runs only after base signature validation passes.
	/// </summary>
	protected override bool ValidateSignatureState()
	{
		if (!base.ValidateSignatureState())
		{
			return false;
		}
		return CheckPdfVersion();
	}

	/// <summary>
	/// The finally block closes the log element on both returns and on an exception. A version
	/// below 2.0 is reported with the flag false and fails the check, and a null Id passes null as
	/// the object reference.
	/// </summary>
	private bool CheckPdfVersion()
	{
		XmlLogWriter.WriteStartElement(StringTable5.Lookup(-844110532));
		try
		{
			if (DocumentAdapter.GetPdfVersion() < 2.0)
			{
				string c = ((SourceDocument.Id != null) ? SourceDocument.Id.Original : null);
				WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844110389), c, null, StringTable5.Lookup(-844110369), false, null);
				return false;
			}
			return true;
		}
		finally
		{
			XmlLogWriter.WriteEndElement();
		}
	}
}
