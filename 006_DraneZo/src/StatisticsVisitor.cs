/*
 * Drives a traversal of a presentation and packages its content. BeginRun first collects image and
 * font references, shape by shape, into a Document5 built over a shared StreamPackage. The
 * traversal callbacks then mirror each element into a per-page DrawingSerializer as paired open
 * and close writes. EndRun finishes the document, exports the tree and catalog, and logs
 * statistics. Element callbacks use the serializer created in OnEnterBlock, so they are valid only
 * between a page's enter and leave calls.
 */
using System;
using System.Collections.Generic;

internal sealed class StatisticsVisitor : TimedRunner
{
	/// <summary>
	/// The shared output package, created once per instance and handed out by GetContext.
	/// </summary>
	private readonly StreamPackage package;
	/// <summary>
	/// Built in BeginRun; null until then.
	/// </summary>
	private Document5 packageDocument;
	/// <summary>
	/// Replaced on each OnEnterBlock, so it refers to the serializer of the page currently being
	/// visited.
	/// </summary>
	private DrawingSerializer serializer;
	private CompileOptions options;

	/// <summary>
	/// Six count tables keyed by an integer, split by fill and stroke and by paths, segments and
	/// points; LogStatistics prints only the nonempty ones.
	/// </summary>
	private readonly Dictionary<int, int> fillPathCounts;

	private readonly Dictionary<int, int> strokePathCounts;

	private readonly Dictionary<int, int> fillSegmentCounts;

	private readonly Dictionary<int, int> strokeSegmentCounts;

	private readonly Dictionary<int, int> fillPointCounts;

	private readonly Dictionary<int, int> strokePointCounts;

	internal StatisticsVisitor(PresentationDocument presentation, CompileOptions compileOptions)
		: base(presentation)
	{
		fillPathCounts = new Dictionary<int, int>();
		strokePathCounts = new Dictionary<int, int>();
		fillSegmentCounts = new Dictionary<int, int>();
		strokeSegmentCounts = new Dictionary<int, int>();
		fillPointCounts = new Dictionary<int, int>();
		strokePointCounts = new Dictionary<int, int>();
		package = new StreamPackage();
		options = compileOptions;
	}

	internal StreamPackage GetContext()
	{
		return package;
	}

	internal override void BeginRun()
	{
		// The package document must exist before CollectResources, which adds shapes to it; the
		// content buffer is applied to the package only after collection.
		packageDocument = new Document5(Presentation.GetCursor(), package);
		CollectResources();
		Presentation.ApplyContentBuffer(package);
	}

	internal override void EndRun()
	{
		// The document is finished before the tree and the catalog are exported from the same
		// package.
		packageDocument.Finish();
		TreeExporter.ExportTree(package, false);
		CatalogWriter.WriteCatalog(package, false);
		LogStatistics();
	}

	internal override void BeginGroup()
	{
	}

	internal override void EndGroup()
	{
		Presentation.GetCursor().ClearExtraValues();
	}

	internal override void OnEnterBlock(ConfigEntry2 page)
	{
		packageDocument.EnterPage(page);
		// A new serializer is made for each page, and its header is written only after the page
		// has been entered in the package document.
		serializer = new DrawingSerializer(packageDocument);
		serializer.WriteHeader(page);
	}

	internal override void OnLeaveBlock(ConfigEntry2 page)
	{
		// The page is left and its resources are resolved against the package before the footer
		// ends the page's serializer output.
		packageDocument.LeavePage(page);
		page.ResolveResource(Presentation.GetCursor(), package, packageDocument.GetLoader());
		serializer.WriteFooter(page);
	}

	internal override bool ShouldVisitText(SizedElement element)
	{
		// Opens the layer and always returns true; OnText writes the matching close.
		serializer.WriteLayer(element);
		return true;
	}

	internal override void OnText(SizedElement element)
	{
		serializer.EndLayer(element);
	}

	internal override void OnEnterPath(ConstraintCarrier carrier)
	{
		// The fill is registered before the group opens; RegisterResource ignores a null fill.
		RegisterResource(carrier.GetFill());
		serializer.WriteGroup(carrier);
	}

	internal override void OnLeavePath(ConstraintCarrier carrier)
	{
		serializer.EndGroup(carrier);
	}

	internal override bool ShouldVisitImage(ShapeLayer2 layer)
	{
		// All three resources are registered, each null one skipped, before the styled shape is
		// opened.
		RegisterResource(layer.GetBackground());
		RegisterResource(layer.GetForeground());
		RegisterResource(layer.GetFill());
		serializer.WriteStyledShape(layer);
		return true;
	}

	internal override void OnImage(ShapeLayer2 layer)
	{
		serializer.EndStyledShape(layer);
	}

	internal override void OnEnterGroup(PositionedItem item)
	{
		// Naming the group comes first, then outline and fill registration, and the text block
		// opens last.
		RegisterGroupResources(item);
		RegisterResource(item.GetOutline());
		RegisterResource(item.GetFill());
		serializer.WriteTextBlock(item);
	}

	internal override void OnLeaveGroup(PositionedItem item)
	{
		serializer.EndTextBlock(item);
	}

	internal override void OnEnterForm(PathElement2 path)
	{
		serializer.WritePath(path);
	}

	internal override void OnLeaveForm(PathElement2 path)
	{
		serializer.EndPath(path);
	}

	internal override bool ShouldVisitAnnotation(ShapeGroup group)
	{
		// The segment is opened only when the serializer is not already inside the scope named by
		// the StringDecoder2 string, and the same flag is returned to the caller.
		bool flag = !serializer.IsInScope(StringDecoder2.DecodeString(1580238454));
		if (flag)
		{
			serializer.WritePathSegment(group);
		}
		return flag;
	}

	internal override void OnAnnotation(ShapeGroup group)
	{
		serializer.EndPathSegment(group);
	}

	internal override void OnShading(RotatedStamp stamp)
	{
		serializer.WriteArc(stamp);
	}

	internal override void OnPattern(ExpressionNode expression)
	{
		serializer.WritePolyline(expression);
	}

	internal override void OnPolygon(ExpressionNode6 node)
	{
		serializer.WritePolygon(node);
	}

	internal override void OnLines(LeafHandle leaf)
	{
		serializer.WriteLines(leaf);
	}

	internal override void OnClip(MatrixWrapper matrix)
	{
		serializer.WritePaintAttribute(matrix, string.Empty);
	}

	internal override void OnMarkedContent(ObjectHandle handle)
	{
		serializer.WriteLinkElement(handle);
	}

	internal override void OnStateChange(ImageFileElement imageFile)
	{
		serializer.WriteTextNode(imageFile);
	}

	internal override void OnEnterTextObject(EmbeddedImage image)
	{
		serializer.WriteContainer(image);
	}

	internal override void OnLeaveTextObject(EmbeddedImage image)
	{
		serializer.EndContainer(image);
	}

	internal override void OnTextState(ConnectorShape connector)
	{
		// Writes open in the order curve, suffixed attribute, then each child stop visited through
		// this same visitor. They close in reverse order, so the children nest inside both.
		serializer.WriteCurve(connector);
		serializer.WriteSuffixedAttribute(connector, StringDecoder2.DecodeString(1580252883));
		foreach (GradientStop item in connector.GetChildren())
		{
			item.Accept(this);
		}
		serializer.EndSuffixedAttribute(connector, StringDecoder2.DecodeString(1580252883));
		serializer.EndCurve(connector);
	}

	internal override void OnTextSpan(SpanElement2 span)
	{
		// Same nesting as OnTextState, but with the cubic-curve writers and a different attribute
		// name.
		serializer.WriteCubicCurve(span);
		serializer.WriteSuffixedAttribute(span, StringDecoder2.DecodeString(1581227131));
		foreach (GradientStop item in span.GetChildren())
		{
			item.Accept(this);
		}
		serializer.EndSuffixedAttribute(span, StringDecoder2.DecodeString(1581227131));
		serializer.EndCubicCurve(span);
	}

	internal override void OnXObject(GradientStop stop)
	{
		serializer.WriteImageLink(stop);
	}

	internal override bool ShouldVisitShadow(IDisplayNamed named)
	{
		// The serializer's reference check decides the result, and OnShadow writes the matching
		// close.
		return serializer.CheckReference(named);
	}

	internal override void OnShadow(IDisplayNamed named)
	{
		serializer.EndReference(named);
	}

	private void CollectResources()
	{
		// num counts processed shapes across all pages and is never reset. It is 2 after the first
		// shape, 3 after the second, and so on.
		int num = 1;
		for (int i = 0; i < Presentation.GetPageCount(); i++)
		{
			// Pages and shapes are selected by 1-based index while the loops count from 0.
			Presentation.SelectPage(i + 1);
			for (int j = 0; j < Presentation.GetShapeCount(); j++)
			{
				Presentation.SelectShape(j + 1);
				GetTracer().ResolveReferences(ElementKind5.Images);
				GetTracer().ResolveReferences(ElementKind5.Fonts);
				packageDocument.AddShape();
				num++;
				object[] args = new object[2];
				args[0] = GetTracer();
				args[1] = options;
				// The invoked check runs first for every shape. Its false result stops the shape
				// loop only once num exceeds 4, which is from the fourth shape overall. The break
				// leaves only the inner loop, so later pages are still visited but can stop after
				// their first shape.
				if (!(bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetModule(), "H>.,0Ci+'T", args) && num > 4)
				{
					break;
				}
			}
		}
		packageDocument.FinishShapes();
		GetTracer().ReleaseSource();
		// Collecting, waiting for finalizers and collecting again also reclaims objects released
		// by those finalizers after the source is released.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();
	}

	private void RegisterGroupResources(PositionedItem item)
	{
		// The GUID name is computed from the config first; the label is then copied from the
		// config's name and registered.
		packageDocument.ComputeGuidName(item.GetConfig());
		item.SetLabel(item.GetConfig().GetName());
		packageDocument.RegisterName(item.GetLabel());
	}

	private void RegisterResource(Fraction resource)
	{
		// A missing resource registers nothing.
		if (resource == null)
		{
			return;
		}
		// Kinds are tried in order: image file, then a handle holding a ColorSource, then a group
		// node. Any other resource is ignored.
		ImageFileElement imageFile = resource as ImageFileElement;
		if (imageFile != null)
		{
			packageDocument.ResolveStreamModule(imageFile.GetContent());
			imageFile.SetFileName(imageFile.GetContent().GetName());
			packageDocument.RegisterName(imageFile.GetFileName());
			return;
		}
		ObjectHandle handle = resource as ObjectHandle;
		if (handle != null && handle.GetValue2() is ColorSource)
		{
			packageDocument.ResolveBlobModule(((ColorSource)handle.GetValue2()).GetSource());
			packageDocument.RegisterName(((ColorSource)handle.GetValue2()).GetSourceName());
			return;
		}
		XmlGroupNode groupNode = resource as XmlGroupNode;
		if (groupNode != null)
		{
			// Only stops whose colour is a ColorSource contribute a blob module and name; the
			// other stops are skipped.
			List<GradientStop> list = groupNode.GetChildren();
			foreach (GradientStop item in list)
			{
				if (!(item.GetColor() is ColorSource))
				{
					continue;
				}
				packageDocument.ResolveBlobModule(((ColorSource)item.GetColor()).GetSource());
				packageDocument.RegisterName(((ColorSource)item.GetColor()).GetSourceName());
			}
		}
	}

	private void LogStatistics()
	{
		// Statistics are printed only when the tracer reports it is locked.
		if (!GetTracer().GetIsLocked())
		{
			return;
		}
		// total is reset before each table, so each printed sum covers one table only. For entries
		// {1:3, 2:5} each key, separator and value line is printed, then a total of 8.
		int total = 0;
		if (fillPathCounts.Count > 0)
		{
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227978));
			foreach (KeyValuePair<int, int> entry in fillPathCounts)
			{
				string line = $"{entry.Key}{StringDecoder2.DecodeString(1581228014)}{entry.Value}";
				SvgParser.LogMessage(line);
				total += entry.Value;
			}
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581228025) + total);
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
		}
		total = 0;
		if (fillSegmentCounts.Count > 0)
		{
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227919));
			foreach (KeyValuePair<int, int> entry in fillSegmentCounts)
			{
				string line = $"{entry.Key}{StringDecoder2.DecodeString(1581227921)}{entry.Value}";
				SvgParser.LogMessage(line);
				total += entry.Value;
			}
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581228025) + total);
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
		}
		total = 0;
		if (fillPointCounts.Count > 0)
		{
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227939));
			foreach (KeyValuePair<int, int> entry in fillPointCounts)
			{
				string line = $"{entry.Key}{StringDecoder2.DecodeString(1581227587)}{entry.Value}";
				SvgParser.LogMessage(line);
				total += entry.Value;
			}
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581228025) + total);
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
		}
		total = 0;
		// The stroke tables follow the three fill tables and reuse the same separator strings for
		// paths, segments and points.
		if (strokePathCounts.Count > 0)
		{
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227603));
			foreach (KeyValuePair<int, int> entry in strokePathCounts)
			{
				string line = $"{entry.Key}{StringDecoder2.DecodeString(1581228014)}{entry.Value}";
				SvgParser.LogMessage(line);
				total += entry.Value;
			}
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581228025) + total);
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
		}
		total = 0;
		if (strokeSegmentCounts.Count > 0)
		{
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227639));
			foreach (KeyValuePair<int, int> entry in strokeSegmentCounts)
			{
				string line = $"{entry.Key}{StringDecoder2.DecodeString(1581227921)}{entry.Value}";
				SvgParser.LogMessage(line);
				total += entry.Value;
			}
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581228025) + total);
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
		}
		total = 0;
		if (strokePointCounts.Count > 0)
		{
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227545));
			foreach (KeyValuePair<int, int> entry in strokePointCounts)
			{
				string line = $"{entry.Key}{StringDecoder2.DecodeString(1581227587)}{entry.Value}";
				SvgParser.LogMessage(line);
				total += entry.Value;
			}
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581228025) + total);
			SvgParser.LogMessage(StringDecoder2.DecodeString(1581227823));
		}
	}
}
