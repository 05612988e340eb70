/*
 * Converts one binary Visio page record into an Aspose page object by reading the page header
 * values, then the page sheet, shapes and annotations, and finally patching the result. Execute2
 * runs three phases in a fixed order: header fields, the page-sheet stream, then connect
 * amendment, which needs shapes and masters already placed on pageDes. Shape records are cut into
 * runs, each starting at a shape-kind record. Every run goes to a ShapeBuilder, and all builders
 * share one ShapeCollection4, one StyleCollection2 and one ItemList2 for the page. After the
 * shapes exist, missing master geometry rows are filled with deleted placeholders, and connects
 * are added from masters and from an alignment formula.
 */
using Aspose.Diagram;
using Geometry = Aspose.Diagram.Geom;

#nullable enable
internal sealed class PageConverter: ExecutableStep
{
	/// <summary>
	/// The page being filled; every phase writes into this object.
	/// </summary>
	private Aspose.Diagram.Page pageDes;
	/// <summary>
	/// Shape lookup keyed by record position, shared by the page-sheet converter and every
	/// ShapeBuilder so that the same position resolves to the same Shape.
	/// </summary>
	private ShapeCollection4 masterProcessor;
	private DocumentContext2 renderGenerationContext;
	/// <summary>
	/// Built once from the render context and handed to every converter of this page.
	/// </summary>
	private StyleCollection2 masterProcessorContext;
	private Aspose.Diagram.Diagram diagram;
	
	/// <summary>
	/// The base receives the page's parent object and the record node that GetContext returns
	/// later; a new ShapeCollection4 is created for each page.
	/// </summary>
	public PageConverter(Aspose.Diagram.Diagram diagram ,Aspose.Diagram.Page targetPage, RecordNode appendContext, DocumentContext2 renderGenerationContext): base(targetPage.GetParentObject(), appendContext)
	{
		this.pageDes = targetPage;
		this.diagram = diagram;
		this.masterProcessor = new ShapeCollection4(diagram);
		this.renderGenerationContext = renderGenerationContext;
		this.masterProcessorContext = new StyleCollection2(renderGenerationContext.GetRenderContext());
	}
	/// <summary>
	/// Header values come first, then the sheet and shapes; AmendConnect runs last because it reads
	/// the Master and child shapes that the builders set.
	/// </summary>
	protected override void Execute2()
	{
		readyPageInfo();
		readyPageSheet();
		AmendConnect();
	}
	private void readyPageInfo()
	{
		// FindIndexOfKind gives -1 when there is no Page section, and the code then falls back to
		// reading raw bytes from a ShapeEntryList context.
		int index = GetContext().GetAttributes().FindIndexOfKind(VisioSectionType.Page);
		if (index != -1)
		{
			BlockSegment target = GetContext().GetAttributes()[index];
			// Versions below 6 use the smaller layout: a 16-bit back page ID at offset 0 and
			// doubles at 16, 24 and 32. Newer versions read a 32-bit ID at 8, doubles at 26, 34
			// and 42, and a reviewer ID at 66.
			if (renderGenerationContext.GetVersion() < 6)
			{
				pageDes.SetBackPageId((int)BinaryConverter.ReadInt16(target.GetData(), 0));
				pageDes.ViewScale = BinaryConverter.ReadDoubleValue(target.GetData(), 16);
				pageDes.ViewCenterX = BinaryConverter.ReadDoubleValue(target.GetData(), 24);
				pageDes.ViewCenterY = BinaryConverter.ReadDoubleValue(target.GetData(), 32);
			}
			else
			{
				pageDes.SetBackPageId(BinaryConverter.ReadInt32(target.GetData(), 8));
				pageDes.ViewScale = BinaryConverter.ReadDoubleValue(target.GetData(), 26);
				pageDes.ViewCenterX = BinaryConverter.ReadDoubleValue(target.GetData(), 34);
				pageDes.ViewCenterY = BinaryConverter.ReadDoubleValue(target.GetData(), 42);
				pageDes.ReviewerID = BinaryConverter.ReadInt32(target.GetData(), 66);
				// The value at offset 70 is read only when the diagram's version string differs
				// from the table entry.
				if (diagram.Version != StringTable.GetString2(-231422036))
				{
					pageDes.SetAvId(BinaryConverter.ReadInt32(target.GetData(), 70));
				}
			}
		}
		else if (GetContext() is ShapeEntryList)
		{
			// Same offsets as the newer layout, but read from the reader's whole byte buffer, and
			// the value at offset 70 is read with no version check.
			pageDes.SetBackPageId(BinaryConverter.ReadInt32(GetContext().GetReader().GetBytes(),8));
			pageDes.ViewScale = BinaryConverter.ReadDoubleValue(GetContext().GetReader().GetBytes(),26);
			pageDes.ViewCenterX = BinaryConverter.ReadDoubleValue(GetContext().GetReader().GetBytes(),34);
			pageDes.ViewCenterY = BinaryConverter.ReadDoubleValue(GetContext().GetReader().GetBytes(), 42);
			pageDes.ReviewerID = BinaryConverter.ReadInt32(GetContext().GetReader().GetBytes(), 66);
			pageDes.SetAvId(BinaryConverter.ReadInt32(GetContext().GetReader().GetBytes(), 70));
		}
	}
	
	#region Read Page Sheet Stream
	/// <summary>
	/// Core sheet, shapes and annotations must all exist before AmendShapes runs, since it relies
	/// on the MasterShape links that the builders set.
	/// </summary>
	private void readyPageSheet()
	{
		readyPageSheetCore();
		readyPageSheetShapes();
		readyPageSheetAnnotation();
		AmendShapes(pageDes.Shapes);
	}
	private void readyPageSheetAnnotation()
	{
		// Every Annotation section in the attributes is converted on its own and appended to the
		// page sheet.
		ShapeList4 myArrayList
		= GetContext().GetAttributes().SelectShapesOfKind(VisioSectionType.Annotation);
		foreach (BlockSegment target in myArrayList)
		{
			ConvertAnnotation(target);
		}
	}
	public void ConvertAnnotation(BlockSegment modelResults)
	{
		// The annotation takes the page sheet's version, is filled by the converter, and only then
		// is added to the collection.
		Aspose.Diagram.Annotation _annotation =
			new Aspose.Diagram.Annotation(pageDes.PageSheet.GetVersion());
		AnnotationConverter annotationConverter = new AnnotationConverter(renderGenerationContext, _annotation, modelResults, null);
		annotationConverter.Execute();
		pageDes.PageSheet.Annotations.Add(_annotation);
	}

	private void readyPageSheetCore()
	{
		// The page-sheet run spans from its own segment up to the next shape-kind segment, or to
		// the end of the list when there is none.
		int coreIndex = GetContext().GetAttributes().FindIndexOfKind(VisioSectionType.PageSheet);
		if (coreIndex == -1)
		{
			// With no PageSheet segment, only a ShapeEntryList context is handled, through its
			// PageSheet child node; either way the method returns here.
			if(GetContext() is ShapeEntryList)
			{
				RecordNode pageSheetNode = GetContext().FindChild(VisioStreamRecord.PageSheet);
				PageSheetConverter shapeProcessor = new PageSheetConverter(diagram, pageDes.PageSheet, pageSheetNode.GetAttributes()
				, renderGenerationContext, masterProcessor, masterProcessorContext);
				shapeProcessor.Execute();
			}
			return;
		}

		// Example: PageSheet at index 2 and the first shape-kind segment at 5 give coreIndex 2 and
		// endIndex 5, so segments 2, 3 and 4 form the run.
		int endIndex = getNextShapeRentalIndex(coreIndex, GetContext().GetAttributes());
		endIndex = endIndex == -1 ? GetContext().GetAttributes().Count : endIndex;

		ShapeList4 pageSheetRental = new ShapeList4();
		for (int i = coreIndex; i < endIndex; i++)
		{
			BlockSegment model = GetContext().GetAttributes()[i];
			pageSheetRental.AddShape(model);
		}
		PageSheetConverter shapeProcessorcore = new PageSheetConverter(diagram, pageDes.PageSheet, pageSheetRental
				, renderGenerationContext, masterProcessor, masterProcessorContext);
		shapeProcessorcore.Execute();
	}

	private void readyPageSheetShapes()
	{
		// Runs are split at shape-kind segments. With shapes at 1 and 4 and a Count of 7, the runs
		// are [1..3] and [4..6]; segments before the first shape belong to no run.
		int shapesIndex = getNextShapeRentalIndex(0, GetContext().GetAttributes());
		ItemList2 pendingItems = new ItemList2();
		while (shapesIndex != -1)
		{
			ShapeList4 shapeRentals = new ShapeList4();
			int nextRentalIndex = getNextShapeRentalIndex(shapesIndex + 1, GetContext().GetAttributes());
			int i = shapesIndex;
			while (i < (nextRentalIndex == -1 ? GetContext().GetAttributes().Count : nextRentalIndex))
			{
				BlockSegment model = GetContext().GetAttributes()[i];
				shapeRentals.AddShape(model);
				i++;
			}
			// The target shape is keyed by the header position of the run's first segment, so a
			// shape that already exists under that position is reused.
			Aspose.Diagram.Shape targetShape = masterProcessor.FindOrAddShape(
				GetContext().GetAttributes()[shapesIndex].GetHeader().GetPosition());
			new ShapeBuilder(diagram, targetShape, pageDes.Connects, shapeRentals
				, renderGenerationContext, masterProcessor, masterProcessorContext, pendingItems).Execute();
			shapesIndex = nextRentalIndex;
		}
		// For ShapeEntryList contexts, shapes are renumbered first and then built from child nodes
		// that have a shape-kind header and at least one attribute, keyed by the first attribute's
		// position.
		if(GetContext() is ShapeEntryList)
		{
			BinaryConverter.RenumberPageShapes(GetContext());
			foreach (RecordNode element in GetContext().GetChildren())
			{
				if (element.GetAttributes().Count > 0)
				{
					if (element.GetTypedHeader() == VisioStreamRecord.Shape
						|| element.GetTypedHeader() == VisioStreamRecord.ShapeGroup
						|| element.GetTypedHeader() == VisioStreamRecord.ShapeForeign
						|| element.GetTypedHeader() == VisioStreamRecord.ShapeGuide)
					{
						int pos = element.GetAttributes()[0].GetHeader().GetPosition();
						Aspose.Diagram.Shape context = masterProcessor.FindOrAddShape(pos);
						new ShapeBuilder(diagram, context, pageDes.Connects, element.GetAttributes(), renderGenerationContext, masterProcessor, masterProcessorContext, pendingItems).Execute();
					}
				}
			}
		}
		// Deferred items are applied only after every builder has run, so an item can reach a
		// shape that was built later in the page.
		pendingItems.ApplyToAll();
	}

	/// <summary>
	/// Returns the first index at or after the start whose chunk kind is one of the four shape
	/// kinds, or -1. A start at or past Count also gives -1.
	/// </summary>
	private int getNextShapeRentalIndex(int shapesIndex, ShapeList4 all)
	{
		for (int i = shapesIndex; i < all.Count; i++)
		{
			BlockSegment model = all[i];
			if (model.GetChunkObject() == VisioSectionType.Shape
				|| model.GetChunkObject() == VisioSectionType.ShapeGroup
				|| model.GetChunkObject() == VisioSectionType.ShapeForeign
				|| model.GetChunkObject() == VisioSectionType.ShapeGuide)
			{
				return i;
			}
		}

		return -1;
	}
	/// <summary>
	/// Same search as the overload above, but over record nodes, using their typed header in place
	/// of the chunk kind.
	/// </summary>
	private int getNextShapeRentalIndex(int shapesIndex, ChunkCollection appends)
	{
		for (int i = shapesIndex; i < appends.Count; i++)
		{
			RecordNode append = appends[i];
			if (append.GetTypedHeader() == VisioStreamRecord.Shape
				|| append.GetTypedHeader() == VisioStreamRecord.ShapeGroup
				|| append.GetTypedHeader() == VisioStreamRecord.ShapeForeign
				|| append.GetTypedHeader() == VisioStreamRecord.ShapeGuide)
			{
				return i;
			}
		}

		return -1;
	}
	/// <summary>
	/// Recurses through all shapes. For a group with a master, it adds a deleted placeholder for
	/// each master child shape, or each shape inside a master child group, that has no page shape
	/// linked to it. All placeholders get the same fixed ID and point at the master and master
	/// shape.
	/// </summary>
	private void ExtendMaster(Aspose.Diagram.ShapeCollection shapes)
	{
		foreach (Aspose.Diagram.Shape item in shapes)
		{
			if (item.Type == TypeValue.Group && item.Master != null)
			{
				Aspose.Diagram.Master master = item.Master;
				foreach (Aspose.Diagram.Shape masterChild in master.Shapes)
				{
					if (masterChild.Type == TypeValue.Shape && item.Shapes.GetShapeByMaster(item.Master.ID, masterChild.ID) == null)
					{
						Aspose.Diagram.Shape shapeAdo = new Aspose.Diagram.Shape(item.Shapes.GetOwner());
						shapeAdo.ID = 4294967295L;
						shapeAdo.Del = BOOL.True;
						shapeAdo.Master = master;
						shapeAdo.MasterShape = masterChild;
						item.Shapes.Add(shapeAdo);
					}
					else if (masterChild.Type == TypeValue.Group)
					{
						foreach (Aspose.Diagram.Shape masterGrandSon in masterChild.Shapes)
						{
							if (masterGrandSon.Type == TypeValue.Shape && item.Shapes.GetShapeByMaster(item.Master.ID, masterGrandSon.ID) == null)
							{
								Aspose.Diagram.Shape shapeAdo = new Aspose.Diagram.Shape(item.Shapes.GetOwner());
								shapeAdo.ID = 4294967295L;
								shapeAdo.Del = BOOL.True;
								shapeAdo.Master = master;
								shapeAdo.MasterShape = masterGrandSon;
								item.Shapes.Add(shapeAdo);
							}
						}

					}
				}
			}
			ExtendMaster(item.Shapes);
		}
	}
	


	/// <summary>
	/// For each shape with a master shape, geometry sections are matched by IX, and rows are added
	/// only when the master section has more coordinate rows. Each missing row IX gets an empty row
	/// of the same type with Del set. Example: master rows IX 1 to 4 (MoveTo and three LineTo)
	/// against page rows IX 1 and 2 give deleted LineTo rows IX 3 and 4.
	/// </summary>
	private void AmendShapes(Aspose.Diagram.ShapeCollection shapes)
	{
		foreach (Aspose.Diagram.Shape son in shapes)
		{
			Aspose.Diagram.Shape shape = son.MasterShape;
			if (shape != null && shape.Geoms != null)
			{
				foreach (Aspose.Diagram.Geom geom in shape.Geoms)
				{
					Geometry geomShapeAdo = son.Geoms.ContainsID(geom.IX);
					// A null result means the page shape has no geometry with this IX, so nothing
					// is added for that section.
					if (geomShapeAdo != null && geom.CoordinateCol.Count > geomShapeAdo.CoordinateCol.Count)
					{
						foreach (Aspose.Diagram.Coordinate coor in geom.CoordinateCol)
						{
							// MoveTo rows are never copied as placeholders, even when missing.
							if (coor is MoveTo)
							{
								continue;
							}
							if (coor is LineTo)
							{
								LineTo lineTo = (LineTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(lineTo.IX) == null)
								{
									LineTo dLineTo = new LineTo();
									dLineTo.IX = lineTo.IX;
									dLineTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dLineTo);
								}
							}
							else if (coor is ArcTo)
							{
								ArcTo arcTo = (ArcTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(arcTo.IX) == null)
								{
									ArcTo dArcTo = new ArcTo();
									dArcTo.IX = arcTo.IX;
									dArcTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dArcTo);
								}
							}
							else if (coor is InfiniteLine)
							{
								InfiniteLine infiniteLine = (InfiniteLine)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(infiniteLine.IX) == null)
								{
									InfiniteLine dInfiniteLine = new InfiniteLine();
									dInfiniteLine.IX = infiniteLine.IX;
									dInfiniteLine.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dInfiniteLine);
								}
							}
							else if (coor is Ellipse)
							{
								Ellipse ellipse = (Ellipse)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(ellipse.IX) == null)
								{
									Ellipse dEllipse = new Ellipse();
									dEllipse.IX = ellipse.IX;
									dEllipse.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dEllipse);
								}
							}
							else if (coor is EllipticalArcTo)
							{
								EllipticalArcTo elliptical = (EllipticalArcTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(elliptical.IX) == null)
								{
									EllipticalArcTo dElliptical = new EllipticalArcTo();
									dElliptical.IX = elliptical.IX;
									dElliptical.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dElliptical);
								}
							}
							else if (coor is SplineStart)
							{
								SplineStart splineStart = (SplineStart)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(splineStart.IX) == null)
								{
									SplineStart dSplineStart = new SplineStart();
									dSplineStart.IX = splineStart.IX;
									dSplineStart.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dSplineStart);
								}
							}
							else if (coor is SplineKnot)
							{
								SplineKnot splineKnot = (SplineKnot)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(splineKnot.IX) == null)
								{
									SplineKnot dSplineKnot = new SplineKnot();
									dSplineKnot.IX = splineKnot.IX;
									dSplineKnot.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dSplineKnot);
								}
							}
							else if (coor is PolylineTo)
							{
								PolylineTo polylineTo = (PolylineTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(polylineTo.IX) == null)
								{
									PolylineTo dPolylineTo = new PolylineTo();
									dPolylineTo.IX = polylineTo.IX;
									dPolylineTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dPolylineTo);
								}
							}
							else if (coor is NURBSTo)
							{
								NURBSTo nURBSTo = (NURBSTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(nURBSTo.IX) == null)
								{
									NURBSTo dNURBSTo = new NURBSTo();
									dNURBSTo.IX = nURBSTo.IX;
									dNURBSTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dNURBSTo);
								}
							}
							else if (coor is RelCubBezTo)
							{
								RelCubBezTo relCubBezTo = (RelCubBezTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(relCubBezTo.IX) == null)
								{
									RelCubBezTo dRelCubBezTo = new RelCubBezTo();
									dRelCubBezTo.IX = relCubBezTo.IX;
									dRelCubBezTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dRelCubBezTo);
								}
							}
							else if (coor is RelQuadBezTo)
							{
								RelQuadBezTo relQuadBezTo = (RelQuadBezTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(relQuadBezTo.IX) == null)
								{
									RelQuadBezTo dRelQuadBezTo = new RelQuadBezTo();
									dRelQuadBezTo.IX = relQuadBezTo.IX;
									dRelQuadBezTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dRelQuadBezTo);
								}
							}
							else if (coor is RelMoveTo)
							{
								RelMoveTo relMoveTo = (RelMoveTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(relMoveTo.IX) == null)
								{
									RelMoveTo dRelMoveTo = new RelMoveTo();
									dRelMoveTo.IX = relMoveTo.IX;
									dRelMoveTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dRelMoveTo);
								}
							}
							else if (coor is RelLineTo)
							{
								RelLineTo relLineTo = (RelLineTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(relLineTo.IX) == null)
								{
									RelLineTo dRelLineTo = new RelLineTo();
									dRelLineTo.IX = relLineTo.IX;
									dRelLineTo.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dRelLineTo);
								}
							}
							else if (coor is RelEllipticalArcTo)
							{
								RelEllipticalArcTo relElliptical = (RelEllipticalArcTo)coor;
								if (geomShapeAdo.CoordinateCol.GetByIX(relElliptical.IX) == null)
								{
									RelEllipticalArcTo dRelElliptical = new RelEllipticalArcTo();
									dRelElliptical.IX = relElliptical.IX;
									dRelElliptical.Del = BOOL.True;
									geomShapeAdo.CoordinateCol.Add(dRelElliptical);
								}
							}
						}
					}
				}
			}
			// Child shapes are amended recursively, so nested group members are also handled.
			if (son.Shapes != null)
			{
				AmendShapes(son.Shapes);
			}
		}
	}
	/// <summary>
	/// Only top-level page shapes are visited, for both master connects and formula-derived
	/// connects.
	/// </summary>
	private void AmendConnect()
	{
		foreach (Aspose.Diagram.Shape shape in pageDes.Shapes)
		{
			if (shape.Master != null && shape.Master.Connects.Count > 0
							   && shape.Type == TypeValue.Group)
			{
				for (int i = 0; i < shape.Master.Connects.Count; i++)
				{
					Aspose.Diagram.Connect connectValue = shape.Master.Connects[i];
					// GetIndex returning -1 means this master connect is not yet in the page list.
					if (pageDes.Connects.GetIndex(connectValue) == -1)
					{
						// The endpoints are looked up among the group's own children using the
						// master sheet IDs. If either one is missing the connect is skipped;
						// otherwise a new connect gets a fresh inner ID and the page shape IDs,
						// and parts and cells are copied.
						Aspose.Diagram.Shape fromShape = shape.Shapes.GetShape(connectValue.FromSheet);
						Aspose.Diagram.Shape toShape = shape.Shapes.GetShape(connectValue.ToSheet);
						if (fromShape!=null&&toShape!=null)
						{
							Aspose.Diagram.Connect addConnect = new Aspose.Diagram.Connect(pageDes.Connects.GetNewInnerID());
							addConnect.FromSheet = (int)fromShape.ID;
							addConnect.ToSheet = (int)toShape.ID;
							addConnect.FromPart = connectValue.FromPart;
							addConnect.ToPart = connectValue.ToPart;
							addConnect.ToCell = connectValue.ToCell;
							addConnect.FromCell = connectValue.FromCell;
							pageDes.Connects.Add(addConnect);
						}

						
					}
				}
			}
			// Only formulas that contain the first table marker are parsed, and the text between
			// the two other markers is taken as a sheet number.
			if (shape.Align != null && shape.Align.AlignMiddle.Ufe.F.Length > 0 && shape.Align.AlignMiddle.Ufe.F.IndexOf(StringTable.GetString2(-231447399)) != -1)
			{
				int fromSheetIndex = shape.Align.AlignMiddle.Ufe.F.IndexOf(StringTable.GetString2(-231414072));
				int toSheetIndex = shape.Align.AlignMiddle.Ufe.F.IndexOf(StringTable.GetString2(-231362135));
				if (fromSheetIndex > -1 && toSheetIndex > -1)
				{
					// The text starts six characters after the first marker's start and ends at
					// the second marker. Example: markers at 10 and 19 give start 16 and length 3.
					string sheetName = shape.Align.AlignMiddle.Ufe.F.Substring(fromSheetIndex + 6, toSheetIndex - fromSheetIndex - 6);
					// Non-numeric text is ignored, so ParseIntStrict only sees digit strings; the
					// connect is made from this shape with fixed parts and table cell names.
					if (DataConversionHelper.IsNumericString(sheetName))
					{
						Aspose.Diagram.Connect addConnect = new Aspose.Diagram.Connect(pageDes.Connects.GetNewInnerID());
						addConnect.FromSheet = (int)shape.ID;
						addConnect.ToSheet =	ValueFormatter.ParseIntStrict(sheetName);							
						addConnect.FromPart = FromPartValue.MiddleEdge;
						addConnect.ToPart = ToPartValue.GuideIntersection;
						addConnect.ToCell = StringTable.GetString2(-231455404);
						addConnect.FromCell = StringTable.GetString2(-231420125);
						pageDes.Connects.Add(addConnect);
					}
				}
			}
		}
		// Sorting runs once, after both kinds of additions have been made.
		pageDes.Connects.Sort();
	}

	#endregion
}
