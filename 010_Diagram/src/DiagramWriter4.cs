/*
 * Turns an in-memory diagram into a binary record stream and wraps it in a compound document
 * written to the output stream. Validate runs both phases in order. PrepareDocument first fills a
 * fresh DiagramStringTable with document, style, master, page and shape names, and stores the
 * returned indexes on the objects. It then parses every non-default cell formula into byte arrays
 * kept on those same objects, recording cross-shape references through LayoutMetrics2.
 * WriteDocument then builds a trailer whose children are per-section streams, places them after a
 * 128-byte header, and adds the result as "COMPOBJ" beside the document properties. The formula
 * parser and operand decoder are shared by every step, so their scope and context must be set
 * before any formula is parsed.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Aspose.Diagram;
using Char = Aspose.Diagram.Char;

internal sealed class DiagramWriter4 : Operation {
	/// <summary>
	/// The model being saved; the constructor and the name and formula passes write fields back
	/// onto it and its sections, so saving changes this object.
	/// </summary>
	private Diagram diagram;
	private PackageReader packageReader;
	/// <summary>
	/// Created anew by WriteDocument or WriteFromSource; the record stream and document properties
	/// are added to its root storage before it is written to outputStream.
	/// </summary>
	private CompoundDocument compoundDocument;
	/// <summary>
	/// The record stream is built in a separate stream; only the finished compound document is
	/// written here.
	/// </summary>
	private Stream outputStream;
	private SaveFileFormat saveFormat;
	/// <summary>
	/// Created fresh in PrepareDocument, so name indexes restart on every Validate; BuildNameStream
	/// reads its strings, so PrepareDocument must run before any trailer is built.
	/// </summary>
	internal DiagramStringTable StringTable;
	/// <summary>
	/// Shared with formulaParser; SetModuleScope and Reset on this object change how every later
	/// Parse call resolves operands, including parses made by the stream serializers.
	/// </summary>
	private OperandDecoder operandDecoder;
	private FormulaParser formulaParser;
	/// <summary>
	/// Set by BuildContext for the shape whose formulas are being built; AddFormula and
	/// FindShapeById read it, and it stays null until the first BuildContext call.
	/// </summary>
	private ConversionContext context;

	/// <summary>
	/// Class identifier given to CompoundDocument for every save format except Vst; WriteFromSource
	/// always uses this one.
	/// </summary>
	internal static readonly Guid VsdGuid = new Guid("{9C2DF9C0-D8FC-4D6F-AC05-1CBD423EF0E7}");
	internal static readonly Guid VstGuid = new Guid("{3AEB502D-AAD5-455B-9F26-CF2CCF509051}");
	/// <summary>
	/// Filled only by InitializeHeaderItems and read only by WriteCompressedHeaders, which writes
	/// its entries in insertion order.
	/// </summary>
	private ItemCollection6 headerItems = new ItemCollection6();

	/// <summary>Constructs and initializes a new instance of the <code>DiagramWriter4</code>
	/// class for the specificied {@link Aspose.Diagram.Diagram}.</summary>
	public DiagramWriter4(Diagram document, Stream stream, SaveFileFormat format)
		: base() {
		diagram = document;
		saveFormat = format;
		outputStream = stream;
		// An empty color collection is filled from DiagramTemplate on the caller's diagram itself,
		// so the model keeps these entries after the save.
		if (diagram.Colors.Count == 0) {
			DiagramTemplate.AddColorEntries(diagram.Colors);
		}
		// The version is overwritten unconditionally, replacing whatever version the diagram was
		// loaded with.
		diagram.Version = "15.0";
		operandDecoder = new OperandDecoder(15);
		// The parser is bound to the same decoder instance, so a later
		// operandDecoder.Reset(context) applies to every formula parsed after it.
		formulaParser = new FormulaParser(operandDecoder);
	}

	public override void Execute() {
	}

	/// <summary>
	/// Runs the full save: names and formulas are prepared, then WriteDocument builds the records
	/// and writes the compound document to outputStream before this method returns.
	/// </summary>
	public override void Validate() {
		this.PrepareDocument();
		// The record stream goes into this temporary MemoryStream; WriteDocument has already
		// written the compound document out by the time it is closed.
		MemoryStream stream = new MemoryStream();
		this.WriteDocument(stream);
		stream.Close();
		stream = null;
	}

	/// <summary>
	/// Order matters here: names must be in the string table before SetModuleScope, and the scope
	/// must be set before any formula is parsed. Page names are registered last, so their indexes
	/// follow the style and master names, and shape names are registered while masters and pages
	/// are walked.
	/// </summary>
	private void PrepareDocument() {
		StringTable = new DiagramStringTable(diagram);
		RegisterDocumentNames();
		RegisterStyleNames();
		RegisterMasterNames();
		VisitShapes();
		// Runs the document-name pass a second time, after the master and shape names are already
		// in the table, and assigns the document, default-shape and user name fields again.
		RegisterDocumentNames();
		RegisterPageNames();
		// Gives the decoder the completed name table before the formula passes below parse
		// anything.
		operandDecoder.SetModuleScope(StringTable);

		BuildStyleSheetFormulas();
		// Calls afou() on every shape before formulas are built; BuildShapeFormulas(Shape) calls
		// it again on each shape it visits.
		PrepareShapes();
		BuildShapeFormulas();
	}
	/// <summary>
	/// For each style sheet, each section that is not at its default value gets its formulas
	/// rebuilt with null metrics, so style sheets never contribute cross-shape reference records.
	/// The sections are read through their properties for the default check but written through the
	/// accessor methods such as afwo() and afwp().
	/// </summary>
	private void BuildStyleSheetFormulas() {
		{
			StyleSheet styleSheet;
			int index = 0;
			for (; index < diagram.StyleSheets.Count; index++) {
				styleSheet = (StyleSheet) diagram.StyleSheets[index];
				// afwe() runs on each style sheet before any of its sections are read.
				styleSheet.afwe();
				if (!styleSheet.Line.IsDefault) {
					styleSheet.afwo().FormulaBytesList = this.BuildFormulas(styleSheet.afwo(), null);
				}
				if (!styleSheet.Fill.IsDefault) {
					styleSheet.afwp().FormulaBytesList = this.BuildFormulas(styleSheet.afwp(), null);
				}
				if (!styleSheet.TextBlock.afys()) {
					styleSheet.TextBlock.afyo = this.BuildFormulas(styleSheet.TextBlock, null);
				}
				if (!styleSheet.Protection.aeyu()) {
					styleSheet.Protection.aeyq = this.BuildFormulas(styleSheet.Protection, null);
				}
				if (!styleSheet.Misc.aelc()) {
					styleSheet.Misc.aeky = this.BuildFormulas(styleSheet.Misc, null);
				}
				if (!styleSheet.Event.adqs()) {
					styleSheet.Event.adqo = this.BuildFormulas(styleSheet.Event, null);
				}
				if (!styleSheet.Group.adyq()) {
					styleSheet.Group.adym = this.BuildFormulas(styleSheet.Group, null);
				}
				if (!styleSheet.Layout.aeff()) {
					styleSheet.Layout.aefb = this.BuildFormulas(styleSheet.Layout, null);
				}
				// The count is taken from the Chars property, but the rows whose formulas are
				// stored come from the collection returned by afwq().
				if (styleSheet.Chars.Count > 0) {
					CharCollection chars = styleSheet.afwq();
					foreach (Char character in chars) {
						character.acxh = this.BuildFormulas(character, null);
					}
				}
				if (styleSheet.Paras.Count > 0) {
					foreach (Para para in styleSheet.Paras) {
						para.aetq = this.BuildFormulas(para, null);
					}
				}
			}
		}
	}
	/// <summary>
	/// Depth-first walk over every shape in all masters and then all pages, including nested group
	/// members through PrepareShape's recursion.
	/// </summary>
	private void PrepareShapes() {
		if (diagram.Masters.Count > 0) {
			foreach (Master master in diagram.Masters) {
				if (master.Shapes.Count > 0) {
					foreach (Shape shape in master.Shapes) {
						this.PrepareShape(shape);
					}
				}
			}
		}
		if (diagram.Pages.Count > 0) {
			foreach (Page page in diagram.Pages) {
				if (page.Shapes.Count > 0) {
					foreach (Shape shape in page.Shapes) {
						this.PrepareShape(shape);
					}
				}
			}
		}
	}
	/// <summary>
	/// Calls afou() on the shape and then on each child at any depth; a null or empty child
	/// collection ends the recursion.
	/// </summary>
	private void PrepareShape(Shape shape) {
		shape.afou();
		if (shape.Shapes != null && shape.Shapes.Count > 0) {
			foreach (Shape child in shape.Shapes) {
				this.PrepareShape(child);
			}
		}
	}

	#region stage2 wrote shapes formulaBytesList
	/// <summary>
	/// Visits master shapes before page shapes; nested shapes are reached through the recursion at
	/// the end of BuildShapeFormulas(Shape).
	/// </summary>
	private void BuildShapeFormulas() {
		if (diagram.Masters.Count > 0) {
			foreach (Master master in diagram.Masters) {
				if (master.Shapes.Count > 0) {
					foreach (Shape shape in master.Shapes) {
						BuildShapeFormulas(shape);
					}
				}
			}
		}
		if (diagram.Pages.Count > 0) {
			foreach (Page page in diagram.Pages) {
				if (page.Shapes.Count > 0) {
					foreach (Shape shape in page.Shapes) {
						BuildShapeFormulas(shape);
					}
				}
			}
		}
	}
	/// <summary>
	/// BuildContext runs first so that FindShapeById and the decoder resolve references against
	/// this shape's page or master. Each present, non-default section gets a new LayoutMetrics2
	/// from its own ShapeRecordFactory call, and that object is passed down so AddFormula can
	/// record references. The resulting byte lists are stored on the objects returned by the afp*()
	/// accessors. Children are processed last because their BuildContext call replaces context.
	/// </summary>
	private void BuildShapeFormulas(Shape shape) {
		shape.afou();
		this.BuildContext(shape);
		LayoutMetrics2 metrics = null;
		// A null section or one reported as default is skipped, and whatever byte list that
		// section already holds is left as it is.
		if (shape.XForm != null && !shape.XForm.agju()) {
			metrics = ShapeRecordFactory.CreateMoveToRecord(shape);
			shape.afps().agjo = this.BuildFormulas(shape.afps(), metrics);
		}
		if (shape.Event != null && !shape.Event.adqs()) {
			metrics = ShapeRecordFactory.CreateArcToRecord(shape);
			shape.afpr().adqo = this.BuildFormulas(shape.afpr(), metrics);
		}
		if (shape.XForm1D != null && !shape.XForm1D.agkr()) {
			metrics = ShapeRecordFactory.CreateLineToRecord(shape);
			shape.afpq().agkn = this.BuildFormulas(shape.afpq(), metrics);
		}
		if (shape.Line != null && !shape.Line.IsDefault) {
			metrics = ShapeRecordFactory.CreateRelMoveToRecord(shape);
			shape.afpt().FormulaBytesList = this.BuildFormulas(shape.afpt(), metrics);
		}
		if (shape.Fill != null && !shape.Fill.IsDefault) {
			metrics = ShapeRecordFactory.CreateRelLineToRecord(shape);
			shape.afpu().FormulaBytesList = this.BuildFormulas(shape.afpu(), metrics);
		}
		if (shape.TextXForm != null && !shape.TextXForm.afzo()) {
			metrics = ShapeRecordFactory.CreateInfiniteLineRecord(shape);
			shape.afpo().afzk = this.BuildFormulas(shape.afpo(), metrics);
		}
		if (shape.TextBlock != null && !shape.TextBlock.afys()) {
			metrics = ShapeRecordFactory.CreateEllipticalArcRecord(shape);
			shape.afpn().afyo = this.BuildFormulas(shape.afpn(), metrics);
		}
		if (shape.Group != null && !shape.Group.adyq()) {
			metrics = ShapeRecordFactory.CreateSplineStartRecord(shape);
			shape.afpm().adym = this.BuildFormulas(shape.afpm(), metrics);
		}
		if (shape.Misc != null && !shape.Misc.aelc()) {
			metrics = ShapeRecordFactory.CreateTextRecord(shape);
			shape.afpl().aeky = this.BuildFormulas(shape.afpl(), metrics);
		}
		if (shape.Protection != null && !shape.Protection.aeyu()) {
			metrics = ShapeRecordFactory.CreateNurbsRecord(shape);
			shape.afpk().aeyq = this.BuildFormulas(shape.afpk(), metrics);
		}
		if (shape.Layout != null && !shape.Layout.aeff()) {
			metrics = ShapeRecordFactory.CreateSplineKnotRecord(shape);
			shape.afpi().aefb = this.BuildFormulas(shape.afpi(), metrics);
		}
		// Controls with no registered name keep addj at -1 and get null metrics, so their formulas
		// are stored but no references are recorded for them.
		if (shape.Controls != null && shape.Controls.Count > 0) {
			ControlCollection controls = shape.afph();
			foreach (Control control in controls) {
				metrics = null;
				// addj holds the string-table index of the control's Name when RegisterShapeNames
				// found one.
				if (control.addj != -1) {
					metrics = ShapeRecordFactory.CreateControlRecord(shape, control);
				}
				control.addl = this.BuildFormulas(control, metrics);
			}
		}
		{
			GeomCollection geoms;
			int geomIndex, coordIndex, paraIndex, charIndex, scratchIndex, connectionIndex, fieldIndex;
			Geom geom;
			// The collection is taken from afpg(), while the null check uses the Geoms property.
			geoms = shape.afpg();
			if (shape.Geoms != null && geoms.Count > 0) {
				metrics = null;
				for (geomIndex = 0; geomIndex < geoms.Count; geomIndex++) {
					geom = geoms[geomIndex];
					// The geometry row itself is cell row 0 of its section, and its coordinates
					// are rows 1 upward. For example, the third coordinate of the second geometry
					// uses CreateIndexedCellRecord(shape, 1, 3).
					metrics = ShapeRecordFactory.CreateIndexedCellRecord(shape, geomIndex, 0);
					geom.adwa = this.BuildFormulas(geom, metrics);
					for (coordIndex = 0; coordIndex < geom.CoordinateCol.Count; coordIndex++) {
						metrics = ShapeRecordFactory.CreateIndexedCellRecord(shape, geomIndex, coordIndex + 1);
						Coordinate coordinate = geom.CoordinateCol[coordIndex];
						// The type tests run in this order and the first match wins; a coordinate
						// of a type not listed here keeps its previous adds value.
						if (coordinate is MoveTo) {
							coordinate.adds = this.BuildFormulas((MoveTo) coordinate, metrics);
						}
						else if (coordinate is RelMoveTo) {
							coordinate.adds = this.BuildFormulas((RelMoveTo) coordinate, metrics);
						}
						else if (coordinate is LineTo) {
							coordinate.adds = this.BuildFormulas((LineTo) coordinate, metrics);
						}
						else if (coordinate is RelLineTo) {
							coordinate.adds = this.BuildFormulas((RelLineTo) coordinate, metrics);
						}
						else if (coordinate is ArcTo) {
							coordinate.adds = this.BuildFormulas((ArcTo) coordinate, metrics);
						}
						else if (coordinate is InfiniteLine) {
							coordinate.adds = this.BuildFormulas((InfiniteLine) coordinate, metrics);
						}
						else if (coordinate is Ellipse) {
							coordinate.adds = this.BuildFormulas((Ellipse) coordinate, metrics);
						}
						else if (coordinate is EllipticalArcTo) {
							coordinate.adds = this.BuildFormulas((EllipticalArcTo) coordinate, metrics);
						}
						else if (coordinate is RelEllipticalArcTo) {
							coordinate.adds = this.BuildFormulas((RelEllipticalArcTo) coordinate, metrics);
						}
						else if (coordinate is SplineStart) {
							coordinate.adds = this.BuildFormulas((SplineStart) coordinate, metrics);
						}
						else if (coordinate is SplineKnot) {
							coordinate.adds = this.BuildFormulas((SplineKnot) coordinate, metrics);
						}
						else if (coordinate is PolylineTo) {
							coordinate.adds = this.BuildFormulas((PolylineTo) coordinate, metrics);
						}
						else if (coordinate is NURBSTo) {
							coordinate.adds = this.BuildFormulas((NURBSTo) coordinate, metrics);
						}
					}
				}
			}
			{
				ParaCollection paras;
				Para para;
				{
					if (shape.Paras != null && shape.Paras.Count > 0) {
						paras = shape.afpe();
						for (paraIndex = 0; paraIndex < paras.Count; paraIndex++) {
							para = paras[paraIndex];
							// Each paragraph row gets metrics for its own index, so a reference
							// found in paragraph 2 is recorded against row 2.
							metrics = ShapeRecordFactory.CreateLineToValueRecord(shape, paraIndex);
							para.aetq = this.BuildFormulas(para, metrics);
						}
					}
					CharCollection chars;
					Char character;
					{
						if (shape.Chars != null && shape.Chars.Count > 0) {
							chars = shape.afpd();
							for (charIndex = 0; charIndex < chars.Count; charIndex++) {
								character = chars[charIndex];
								// Character rows are indexed the same way as paragraph rows, but
								// use a separate factory call.
								metrics = ShapeRecordFactory.CreateRelLineToValueRecord(shape, charIndex);
								character.acxh = this.BuildFormulas(character, metrics);
							}
						}
						if (shape.Users != null && shape.Users.Count > 0) {
							UserCollection users = shape.afpc();
							foreach (User user in users) {
								metrics = null;
								// agcw is the user row's Name index from the name passes; -1 means
								// no metrics, so the formula bytes are stored without reference
								// tracking.
								if (user.agcw != -1) {
									metrics = ShapeRecordFactory.CreateUserDataRecord(shape, user);
								}
								user.agcy = this.BuildFormulas(user, metrics);
							}
						}
						if (shape.Props != null && shape.Props.Count > 0) {
							PropCollection props = shape.afpb();
							foreach (Prop prop in props) {
								metrics = null;
								if (prop.aewx != -1) {
									metrics = ShapeRecordFactory.CreatePropertyRecord(shape, prop);
								}
							}
						}
						if (shape.Acts != null && shape.Acts.Count > 0) {
							ActCollection acts = shape.afoz();
							foreach (Act act in acts) {
								metrics = null;
								// acrt is the action's Name index from RegisterShapeNames; an
								// unnamed action gets null metrics.
								if (act.acrt != -1) {
									metrics = ShapeRecordFactory.CreateActionRecord(shape, act);
								}
								act.acrv = this.BuildFormulas(act, metrics);
							}
						}
						if (shape.Hyperlinks != null && shape.Hyperlinks.Count > 0) {
							HyperlinkCollection hyperlinks = shape.afpa();
							foreach (Hyperlink hyperlink in hyperlinks) {
								metrics = null;
								// aeay is the hyperlink's Name index; -1 skips reference tracking
								// for that row.
								if (hyperlink.aeay != -1) {
									metrics = ShapeRecordFactory.CreateHyperlinkRecord(shape, hyperlink);
								}
								hyperlink.aeba = this.BuildFormulas(hyperlink, metrics);
							}
						}
						ScratchCollection scratches;
						Scratch scratch;
						{
							if (shape.Scratchs != null && shape.Scratchs.Count > 0) {
								scratches = shape.afox();
								for (scratchIndex = 0; scratchIndex < scratches.Count; scratchIndex++) {
									scratch = scratches[scratchIndex];
									// Scratch rows use CreateGeometryRecord with the scratch row
									// index.
									metrics = ShapeRecordFactory.CreateGeometryRecord(shape, scratchIndex);
									scratch.afju = this.BuildFormulas(scratch, metrics);
								}
							}
							ConnectionCollection connections;
							Connection connection;
							{
								if (shape.Connections != null && shape.Connections.Count > 0) {
									connections = shape.afoy();
									for (connectionIndex = 0; connectionIndex < connections.Count; connectionIndex++) {
										connection = connections[connectionIndex];
										// Connection rows use the same factory call as scratch
										// rows, indexed by connection position.
										metrics = ShapeRecordFactory.CreateGeometryRecord(shape, connectionIndex);
										connection.adaz = this.BuildFormulas(connection, metrics);
									}
								}
								FieldCollection fields;
								Field field;
								{
									if (shape.Fields != null && shape.Fields.Count > 0) {
										fields = shape.afow();
										for (fieldIndex = 0; fieldIndex < fields.Count; fieldIndex++) {
											field = fields[fieldIndex];
											// Field rows use CreateStyleRecord with the field's
											// position in afow().
											metrics = ShapeRecordFactory.CreateStyleRecord(shape, fieldIndex);
											field.adrv = this.BuildFormulas(field, metrics);
										}
									}
									// Children are visited only after every section of this shape
									// is done, because the child's BuildContext replaces context
									// and later formulas of this shape would otherwise resolve
									// against the child.
									if (shape.Shapes != null && shape.Shapes.Count > 0) {
										foreach (Shape child in shape.Shapes) {
											BuildShapeFormulas(child);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Every BuildFormulas overload follows the same pattern: one AddFormula call per cell, in the
	/// order written, with a fixed cell index. The list holds one byte array for each formula that
	/// is present and parses, so its length can be smaller than the number of calls.
	/// </summary>
	private ArrayList BuildFormulas(User user, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, user.Value.Ufev.F, 0);
		return formulas;
	}

	/// <summary>
	/// Cell indexes for action rows start at 3, not 0, and the second argument rather than the list
	/// position is what ends up in byte 5 of each entry.
	/// </summary>
	private ArrayList BuildFormulas(Act act, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, act.Action.Ufe.F, 3);
		this.AddFormula(metrics, formulas, act.Checked.Ufe.F, 4);
		this.AddFormula(metrics, formulas, act.Disabled.Ufe.F, 5);
		this.AddFormula(metrics, formulas, act.ReadOnly.Ufe.F, 6);
		this.AddFormula(metrics, formulas, act.Invisible.Ufe.F, 7);
		this.AddFormula(metrics, formulas, act.BeginGroup.Ufe.F, 8);
		this.AddFormula(metrics, formulas, act.FlyoutChild.Ufe.F, 9);
		return formulas;
	}

	/// <summary>
	/// The indexes have gaps: 6 and 9 to 14 are never written, and SortKey goes to 15. Some cells
	/// are read through Ufev and others through Ufe.
	/// </summary>
	private ArrayList BuildFormulas(Hyperlink hyperlink, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, hyperlink.Description.Ufev.F, 0);
		this.AddFormula(metrics, formulas, hyperlink.Address.Ufev.F, 1);
		this.AddFormula(metrics, formulas, hyperlink.SubAddress.Ufev.F, 2);
		this.AddFormula(metrics, formulas, hyperlink.ExtraInfo.Ufev.F, 3);
		this.AddFormula(metrics, formulas, hyperlink.Frame.Ufev.F, 4);
		this.AddFormula(metrics, formulas, hyperlink.NewWindow.Ufe.F, 5);
		this.AddFormula(metrics, formulas, hyperlink.Default.Ufe.F, 7);
		this.AddFormula(metrics, formulas, hyperlink.Invisible.Ufe.F, 8);
		this.AddFormula(metrics, formulas, hyperlink.SortKey.Ufev.F, 15);
		return formulas;
	}

	private ArrayList BuildFormulas(Field field, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, field.Value.Ufev.F, 0);
		this.AddFormula(metrics, formulas, field.EditMode.Ufe.F, 1);
		this.AddFormula(metrics, formulas, field.Format.Ufev.F, 2);
		this.AddFormula(metrics, formulas, field.Type.Ufe.F, 3);
		this.AddFormula(metrics, formulas, field.UICat.Ufe.F, 4);
		this.AddFormula(metrics, formulas, field.UICod.Ufe.F, 5);
		this.AddFormula(metrics, formulas, field.Calendar.Ufe.F, 7);
		this.AddFormula(metrics, formulas, field.ObjectKind.Ufe.F, 10);
		return formulas;
	}

	private ArrayList BuildFormulas(Scratch scratch, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, scratch.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, scratch.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, scratch.A.Ufev.F, 2);
		this.AddFormula(metrics, formulas, scratch.B.Ufev.F, 3);
		this.AddFormula(metrics, formulas, scratch.C.Ufev.F, 4);
		this.AddFormula(metrics, formulas, scratch.D.Ufev.F, 5);
		return formulas;
	}

	private ArrayList BuildFormulas(Connection connection, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, connection.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, connection.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, connection.DirX.Ufe.F, 2);
		this.AddFormula(metrics, formulas, connection.DirY.Ufe.F, 3);
		this.AddFormula(metrics, formulas, connection.Type.Ufe.F, 4);
		this.AddFormula(metrics, formulas, connection.AutoGen.Ufe.F, 5);
		this.AddFormula(metrics, formulas, connection.Prompt.Ufe.F, 6);
		return formulas;
	}

	/// <summary>
	/// Indexes jump from 17 to 51. Because CombineFormulas stores the index as one byte, every
	/// index used here must stay below 256; the largest is 57.
	/// </summary>
	private ArrayList BuildFormulas(Char character, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, character.Font.Ufe.F, 0);
		this.AddFormula(metrics, formulas, character.Color.Ufe.F, 1);
		this.AddFormula(metrics, formulas, character.Style.Ufe.F, 2);
		this.AddFormula(metrics, formulas, character.Case.Ufe.F, 3);
		this.AddFormula(metrics, formulas, character.Pos.Ufe.F, 4);
		this.AddFormula(metrics, formulas, character.FontScale.Ufe.F, 5);
		this.AddFormula(metrics, formulas, character.Locale.Ufe.F, 6);
		this.AddFormula(metrics, formulas, character.Size.Ufe.F, 7);
		this.AddFormula(metrics, formulas, character.DblUnderline.Ufe.F, 8);
		this.AddFormula(metrics, formulas, character.Overline.Ufe.F, 9);
		this.AddFormula(metrics, formulas, character.Strikethru.Ufe.F, 10);
		this.AddFormula(metrics, formulas, character.Highlight.Ufe.F, 11);
		this.AddFormula(metrics, formulas, character.DoubleStrikethrough.Ufe.F, 13);
		this.AddFormula(metrics, formulas, character.RTLText.Ufe.F, 14);
		this.AddFormula(metrics, formulas, character.UseVertical.Ufe.F, 15);
		this.AddFormula(metrics, formulas, character.Letterspace.Ufe.F, 16);
		this.AddFormula(metrics, formulas, character.ColorTrans.Ufe.F, 17);
		this.AddFormula(metrics, formulas, character.AsianFont.Ufe.F, 51);
		this.AddFormula(metrics, formulas, character.ComplexScriptFont.Ufe.F, 52);
		this.AddFormula(metrics, formulas, character.LocalizeFont.Ufe.F, 53);
		this.AddFormula(metrics, formulas, character.ComplexScriptSize.Ufe.F, 54);
		this.AddFormula(metrics, formulas, character.LangID.Ufe.F, 57);
		return formulas;
	}

	private ArrayList BuildFormulas(Para para, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, para.IndFirst.Ufe.F, 0);
		this.AddFormula(metrics, formulas, para.IndLeft.Ufe.F, 1);
		this.AddFormula(metrics, formulas, para.IndRight.Ufe.F, 2);
		this.AddFormula(metrics, formulas, para.SpLine.Ufe.F, 3);
		this.AddFormula(metrics, formulas, para.SpBefore.Ufe.F, 4);
		this.AddFormula(metrics, formulas, para.SpAfter.Ufe.F, 5);
		this.AddFormula(metrics, formulas, para.HorzAlign.Ufe.F, 6);
		this.AddFormula(metrics, formulas, para.Bullet.Ufe.F, 7);
		this.AddFormula(metrics, formulas, para.BulletStr.Ufe.F, 8);
		this.AddFormula(metrics, formulas, para.BulletFont.Ufe.F, 9);
		this.AddFormula(metrics, formulas, para.LocalizeBulletFont.Ufe.F, 10);
		this.AddFormula(metrics, formulas, para.BulletFontSize.Ufe.F, 11);
		this.AddFormula(metrics, formulas, para.TextPosAfterBullet.Ufe.F, 12);
		this.AddFormula(metrics, formulas, para.Flags.Ufe.F, 13);
		return formulas;
	}

	private ArrayList BuildFormulas(NURBSTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		this.AddFormula(metrics, formulas, row.B.Ufe.F, 3);
		this.AddFormula(metrics, formulas, row.C.Ufe.F, 4);
		this.AddFormula(metrics, formulas, row.D.Ufe.F, 5);
		this.AddFormula(metrics, formulas, row.E.Ufe.F, 6);
		return formulas;
	}

	private ArrayList BuildFormulas(PolylineTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		return formulas;
	}

	private ArrayList BuildFormulas(SplineKnot row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		return formulas;
	}

	private ArrayList BuildFormulas(SplineStart row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		this.AddFormula(metrics, formulas, row.B.Ufe.F, 3);
		this.AddFormula(metrics, formulas, row.C.Ufe.F, 4);
		this.AddFormula(metrics, formulas, row.D.Ufe.F, 5);
		return formulas;
	}

	private ArrayList BuildFormulas(RelEllipticalArcTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		this.AddFormula(metrics, formulas, row.B.Ufe.F, 3);
		this.AddFormula(metrics, formulas, row.C.Ufe.F, 4);
		this.AddFormula(metrics, formulas, row.D.Ufe.F, 5);
		return formulas;
	}

	private ArrayList BuildFormulas(EllipticalArcTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		this.AddFormula(metrics, formulas, row.B.Ufe.F, 3);
		this.AddFormula(metrics, formulas, row.C.Ufe.F, 4);
		this.AddFormula(metrics, formulas, row.D.Ufe.F, 5);
		return formulas;
	}

	private ArrayList BuildFormulas(Ellipse row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		this.AddFormula(metrics, formulas, row.B.Ufe.F, 3);
		this.AddFormula(metrics, formulas, row.C.Ufe.F, 4);
		this.AddFormula(metrics, formulas, row.D.Ufe.F, 5);
		return formulas;
	}

	private ArrayList BuildFormulas(InfiniteLine row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		return formulas;
	}

	private ArrayList BuildFormulas(ArcTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, row.A.Ufe.F, 2);
		return formulas;
	}

	private ArrayList BuildFormulas(RelLineTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		return formulas;
	}

	private ArrayList BuildFormulas(LineTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		return formulas;
	}

	private ArrayList BuildFormulas(RelMoveTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		return formulas;
	}

	private ArrayList BuildFormulas(MoveTo row, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, row.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, row.Y.Ufe.F, 1);
		return formulas;
	}

	/// <summary>
	/// Cell index 4 is not written for geometry rows; NoQuickDrag uses 5.
	/// </summary>
	private ArrayList BuildFormulas(Geom geom, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, geom.NoFill.Ufe.F, 0);
		this.AddFormula(metrics, formulas, geom.NoLine.Ufe.F, 1);
		this.AddFormula(metrics, formulas, geom.NoShow.Ufe.F, 2);
		this.AddFormula(metrics, formulas, geom.NoSnap.Ufe.F, 3);
		this.AddFormula(metrics, formulas, geom.NoQuickDrag.Ufe.F, 5);
		return formulas;
	}

	private ArrayList BuildFormulas(Control control, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, control.X.Ufe.F, 0);
		this.AddFormula(metrics, formulas, control.Y.Ufe.F, 1);
		this.AddFormula(metrics, formulas, control.XDyn.Ufe.F, 2);
		this.AddFormula(metrics, formulas, control.YDyn.Ufe.F, 3);
		this.AddFormula(metrics, formulas, control.XCon.Ufe.F, 4);
		this.AddFormula(metrics, formulas, control.YCon.Ufe.F, 5);
		this.AddFormula(metrics, formulas, control.CanGlue.Ufe.F, 6);
		return formulas;
	}

	/// <summary>
	/// Layout cell indexes skip 4 to 7 and 15, so entries for later cells do not line up with list
	/// positions.
	/// </summary>
	private ArrayList BuildFormulas(Layout layout, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, layout.ShapePermeableX.Ufe.F, 0);
		this.AddFormula(metrics, formulas, layout.ShapePermeableY.Ufe.F, 1);
		this.AddFormula(metrics, formulas, layout.ShapePermeablePlace.Ufe.F, 2);
		this.AddFormula(metrics, formulas, layout.Relationships.Ufe.F, 3);
		this.AddFormula(metrics, formulas, layout.ShapeFixedCode.Ufe.F, 8);
		this.AddFormula(metrics, formulas, layout.ShapePlowCode.Ufe.F, 9);
		this.AddFormula(metrics, formulas, layout.ShapeRouteStyle.Ufe.F, 10);
		this.AddFormula(metrics, formulas, layout.ShapePlaceStyle.Ufe.F, 11);
		this.AddFormula(metrics, formulas, layout.ConFixedCode.Ufe.F, 12);
		this.AddFormula(metrics, formulas, layout.ConLineJumpCode.Ufe.F, 13);
		this.AddFormula(metrics, formulas, layout.ConLineJumpStyle.Ufe.F, 14);
		this.AddFormula(metrics, formulas, layout.ConLineJumpDirX.Ufe.F, 16);
		this.AddFormula(metrics, formulas, layout.ConLineJumpDirY.Ufe.F, 17);
		this.AddFormula(metrics, formulas, layout.ShapePlaceFlip.Ufe.F, 18);
		this.AddFormula(metrics, formulas, layout.ConLineRouteExt.Ufe.F, 19);
		this.AddFormula(metrics, formulas, layout.ShapeSplit.Ufe.F, 20);
		this.AddFormula(metrics, formulas, layout.ShapeSplittable.Ufe.F, 21);
		this.AddFormula(metrics, formulas, layout.DisplayLevel.Ufe.F, 22);
		return formulas;
	}

	private ArrayList BuildFormulas(Protection protection, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, protection.LockWidth.Ufe.F, 0);
		this.AddFormula(metrics, formulas, protection.LockHeight.Ufe.F, 1);
		this.AddFormula(metrics, formulas, protection.LockMoveX.Ufe.F, 2);
		this.AddFormula(metrics, formulas, protection.LockMoveY.Ufe.F, 3);
		this.AddFormula(metrics, formulas, protection.LockAspect.Ufe.F, 4);
		this.AddFormula(metrics, formulas, protection.LockDelete.Ufe.F, 5);
		this.AddFormula(metrics, formulas, protection.LockBegin.Ufe.F, 6);
		this.AddFormula(metrics, formulas, protection.LockEnd.Ufe.F, 7);
		this.AddFormula(metrics, formulas, protection.LockRotate.Ufe.F, 8);
		this.AddFormula(metrics, formulas, protection.LockCrop.Ufe.F, 9);
		this.AddFormula(metrics, formulas, protection.LockVtxEdit.Ufe.F, 10);
		this.AddFormula(metrics, formulas, protection.LockTextEdit.Ufe.F, 11);
		this.AddFormula(metrics, formulas, protection.LockFormat.Ufe.F, 12);
		this.AddFormula(metrics, formulas, protection.LockGroup.Ufe.F, 13);
		this.AddFormula(metrics, formulas, protection.LockCalcWH.Ufe.F, 14);
		this.AddFormula(metrics, formulas, protection.LockSelect.Ufe.F, 15);
		this.AddFormula(metrics, formulas, protection.LockCustProp.Ufe.F, 16);
		this.AddFormula(metrics, formulas, protection.LockFromGroupFormat.Ufe.F, 17);
		this.AddFormula(metrics, formulas, protection.LockThemeColors.Ufe.F, 18);
		this.AddFormula(metrics, formulas, protection.LockThemeEffects.Ufe.F, 19);
		return formulas;
	}

	private ArrayList BuildFormulas(Misc misc, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, misc.NoObjHandles.Ufe.F, 0);
		this.AddFormula(metrics, formulas, misc.NonPrinting.Ufe.F, 1);
		this.AddFormula(metrics, formulas, misc.NoCtlHandles.Ufe.F, 2);
		this.AddFormula(metrics, formulas, misc.NoAlignBox.Ufe.F, 3);
		this.AddFormula(metrics, formulas, misc.UpdateAlignBox.Ufe.F, 4);
		this.AddFormula(metrics, formulas, misc.HideText.Ufe.F, 5);
		this.AddFormula(metrics, formulas, misc.DynFeedback.Ufe.F, 8);
		this.AddFormula(metrics, formulas, misc.GlueType.Ufe.F, 9);
		this.AddFormula(metrics, formulas, misc.WalkPreference.Ufe.F, 10);
		this.AddFormula(metrics, formulas, misc.BegTrigger.Ufe.F, 11);
		this.AddFormula(metrics, formulas, misc.EndTrigger.Ufe.F, 12);
		this.AddFormula(metrics, formulas, misc.ObjType.Ufe.F, 13);
		this.AddFormula(metrics, formulas, misc.Comment.Ufe.F, 16);
		this.AddFormula(metrics, formulas, misc.IsDropSource.Ufe.F, 17);
		this.AddFormula(metrics, formulas, misc.NoLiveDynamics.Ufe.F, 18);
		this.AddFormula(metrics, formulas, misc.LocalizeMerge.Ufe.F, 19);
		this.AddFormula(metrics, formulas, misc.Calendar.Ufe.F, 25);
		this.AddFormula(metrics, formulas, misc.LangID.Ufe.F, 26);
		this.AddFormula(metrics, formulas, misc.ShapeKeywords.Ufe.F, 27);
		this.AddFormula(metrics, formulas, misc.DropOnPageScale.Ufe.F, 28);
		return formulas;
	}

	private ArrayList BuildFormulas(Group group, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, group.SelectMode.Ufe.F, 0);
		this.AddFormula(metrics, formulas, group.DisplayMode.Ufe.F, 1);
		this.AddFormula(metrics, formulas, group.IsDropTarget.Ufe.F, 2);
		this.AddFormula(metrics, formulas, group.IsSnapTarget.Ufe.F, 3);
		this.AddFormula(metrics, formulas, group.IsTextEditTarget.Ufe.F, 4);
		this.AddFormula(metrics, formulas, group.DontMoveChildren.Ufe.F, 5);
		return formulas;
	}

	private ArrayList BuildFormulas(TextBlock textBlock, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, textBlock.LeftMargin.Ufe.F, 0);
		this.AddFormula(metrics, formulas, textBlock.RightMargin.Ufe.F, 1);
		this.AddFormula(metrics, formulas, textBlock.TopMargin.Ufe.F, 2);
		this.AddFormula(metrics, formulas, textBlock.BottomMargin.Ufe.F, 3);
		this.AddFormula(metrics, formulas, textBlock.VerticalAlign.Ufe.F, 4);
		this.AddFormula(metrics, formulas, textBlock.TextBkgnd.Ufe.F, 5);
		this.AddFormula(metrics, formulas, textBlock.DefaultTabStop.Ufe.F, 6);
		this.AddFormula(metrics, formulas, textBlock.TextDirection.Ufe.F, 10);
		this.AddFormula(metrics, formulas, textBlock.TextBkgndTrans.Ufe.F, 11);
		return formulas;
	}

	private ArrayList BuildFormulas(TextXForm textXForm, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, textXForm.TxtPinX.Ufe.F, 0);
		this.AddFormula(metrics, formulas, textXForm.TxtPinY.Ufe.F, 1);
		this.AddFormula(metrics, formulas, textXForm.TxtWidth.Ufe.F, 2);
		this.AddFormula(metrics, formulas, textXForm.TxtHeight.Ufe.F, 3);
		this.AddFormula(metrics, formulas, textXForm.TxtLocPinX.Ufe.F, 4);
		this.AddFormula(metrics, formulas, textXForm.TxtLocPinY.Ufe.F, 5);
		this.AddFormula(metrics, formulas, textXForm.TxtAngle.Ufe.F, 6);
		return formulas;
	}

	private ArrayList BuildFormulas(Fill fill, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, fill.FillForegnd.Ufe.F, 0);
		this.AddFormula(metrics, formulas, fill.FillBkgnd.Ufe.F, 1);
		this.AddFormula(metrics, formulas, fill.FillPattern.Ufe.F, 2);
		this.AddFormula(metrics, formulas, fill.ShdwForegnd.Ufe.F, 3);
		this.AddFormula(metrics, formulas, fill.ShdwBkgnd.Ufe.F, 4);
		this.AddFormula(metrics, formulas, fill.ShdwPattern.Ufe.F, 5);
		this.AddFormula(metrics, formulas, fill.FillForegndTrans.Ufe.F, 6);
		this.AddFormula(metrics, formulas, fill.FillBkgndTrans.Ufe.F, 7);
		this.AddFormula(metrics, formulas, fill.ShdwForegndTrans.Ufe.F, 8);
		this.AddFormula(metrics, formulas, fill.ShdwBkgndTrans.Ufe.F, 9);
		this.AddFormula(metrics, formulas, fill.ShapeShdwType.Ufe.F, 10);
		this.AddFormula(metrics, formulas, fill.ShapeShdwOffsetX.Ufe.F, 11);
		this.AddFormula(metrics, formulas, fill.ShapeShdwOffsetY.Ufe.F, 12);
		this.AddFormula(metrics, formulas, fill.ShapeShdwObliqueAngle.Ufe.F, 13);
		this.AddFormula(metrics, formulas, fill.ShapeShdwScaleFactor.Ufe.F, 14);
		return formulas;
	}

	private ArrayList BuildFormulas(Line line, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, line.LineWeight.Ufe.F, 0);
		this.AddFormula(metrics, formulas, line.LineColor.Ufe.F, 1);
		this.AddFormula(metrics, formulas, line.LinePattern.Ufe.F, 2);
		this.AddFormula(metrics, formulas, line.Rounding.Ufe.F, 3);
		this.AddFormula(metrics, formulas, line.EndArrowSize.Ufe.F, 4);
		this.AddFormula(metrics, formulas, line.BeginArrow.Ufe.F, 5);
		this.AddFormula(metrics, formulas, line.EndArrow.Ufe.F, 6);
		this.AddFormula(metrics, formulas, line.LineCap.Ufe.F, 7);
		this.AddFormula(metrics, formulas, line.BeginArrowSize.Ufe.F, 8);
		this.AddFormula(metrics, formulas, line.LineColorTrans.Ufe.F, 9);
		return formulas;
	}

	private ArrayList BuildFormulas(XForm1D xform1D, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, xform1D.BeginX.Ufe.F, 0);
		this.AddFormula(metrics, formulas, xform1D.BeginY.Ufe.F, 1);
		this.AddFormula(metrics, formulas, xform1D.EndX.Ufe.F, 2);
		this.AddFormula(metrics, formulas, xform1D.EndY.Ufe.F, 3);
		return formulas;
	}

	/// <summary>
	/// EventMultiDrop is written with cell index 22, after indexes 0 to 4.
	/// </summary>
	private ArrayList BuildFormulas(Event evt, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, evt.TheData.Ufe.F, 0);
		this.AddFormula(metrics, formulas, evt.TheText.Ufe.F, 1);
		this.AddFormula(metrics, formulas, evt.EventDblClick.Ufe.F, 2);
		this.AddFormula(metrics, formulas, evt.EventXFMod.Ufe.F, 3);
		this.AddFormula(metrics, formulas, evt.EventDrop.Ufe.F, 4);
		this.AddFormula(metrics, formulas, evt.EventMultiDrop.Ufe.F, 22);
		return formulas;
	}

	private ArrayList BuildFormulas(XForm xform, LayoutMetrics2 metrics) {
		ArrayList formulas = new ArrayList();
		this.AddFormula(metrics, formulas, xform.PinX.Ufe.F, 0);
		this.AddFormula(metrics, formulas, xform.PinY.Ufe.F, 1);
		this.AddFormula(metrics, formulas, xform.Width.Ufe.F, 2);
		this.AddFormula(metrics, formulas, xform.Height.Ufe.F, 3);
		this.AddFormula(metrics, formulas, xform.LocPinX.Ufe.F, 4);
		this.AddFormula(metrics, formulas, xform.LocPinY.Ufe.F, 5);
		this.AddFormula(metrics, formulas, xform.Angle.Ufe.F, 6);
		this.AddFormula(metrics, formulas, xform.FlipX.Ufe.F, 7);
		this.AddFormula(metrics, formulas, xform.FlipY.Ufe.F, 8);
		this.AddFormula(metrics, formulas, xform.ResizeMode.Ufe.F, 9);
		return formulas;
	}

	/// <summary>
	/// Null, empty, "NULL" and "Inh" are treated as no formula and add nothing. Otherwise the
	/// formula is parsed, wrapped by CombineFormulas, and appended. The same metrics object is
	/// reused for every cell of a row, and SetRight changes it before each cell's references are
	/// recorded by jtd.
	/// </summary>
	private void AddFormula(LayoutMetrics2 metrics, ArrayList formulas, string formula, int cellIndex) {
		if (formula != null && formula.Length > 0 && !formula.Equals("NULL") && !formula.Equals("Inh")) {
			try {
				ByteWriter tree = formulaParser.Parse(formula);
				formulas.Add(this.CombineFormulas(tree.jti(), cellIndex));
				if (metrics != null) {
					metrics.SetRight(cellIndex);
					tree.jtd(metrics);
					// Only when GetTop() reports 4 after jtd is the parse tree checked for a
					// shape-number reference. A found ID gives a clone of the metrics, with
					// SetBottom(3), to the afpr() section of the referenced shape and another
					// clone to the current context shape. Cloning keeps later SetRight calls from
					// changing the stored copies.
					if (metrics.GetTop() == (int) 4) {
						int shapeId = this.FindReferencedShapeId(tree);
						if (shapeId != -1) {
							// A nonexistent ID, or a context with no page or master, yields null,
							// and only the current shape receives a copy.
							Shape target = this.FindShapeById(shapeId);
							if (target != null) {
								metrics.SetBottom(3);
								target.afpr().adqq((LayoutMetrics2) metrics.Clone());
							}
							Shape current = context.GetShape();
							if (current != null) {
								metrics.SetBottom(3);
								current.afpr().adqq((LayoutMetrics2) metrics.Clone());
							}
						}
					}
				}
			}
			catch (Exception) {
			}
		}
	}

	/// <summary> Returns the formltb from combining each formula.</summary>
	private byte[] CombineFormulas(ArrayList parts, int cellIndex) {
		// Layout: bytes 0 to 3 hold the total length from BitConverter, byte 4 is 2, byte 5 is the
		// cell index, the parts follow from byte 6, and the last byte is 0xFE. For example, parts
		// of 5 and 3 bytes give a length of 7 + 8 = 15, parts at bytes 6 to 10 and 11 to 13, and
		// 0xFE at byte 14.
		byte[] result;
		int length = 1 + 4 + 2;
		foreach (byte[] part in parts) {
			length += part.Length;
		}
		result = new byte[length];
		Array.Copy(BitConverter.GetBytes(length), 0, result, 0, 4);
		result[4] = 2;
		// The cast keeps only the low byte, so a cell index of 256 or more would be stored modulo
		// 256.
		result[5] = (byte) cellIndex;
		result[length - 1] = 0xFE;
		int offset = 6;
		foreach (byte[] part in parts) {
			Array.Copy(part, 0, result, offset, part.Length);
			offset += part.Length;
		}
		return result;
	}

	/// <summary>
	/// Returns a shape ID only for one exact tree: a root whose jth() is a OneRowSection with
	/// exactly one child, that child's jth() an InvalidFormulaException with exactly two children,
	/// and both children shape-number references. The left child's ID is returned and the right one
	/// is not read. Any other structure returns -1.
	/// </summary>
	private int FindReferencedShapeId(ByteWriter node) {
		int shapeId = -1;
		if (node.jth() != null && node.jth() is OneRowSection) {
			if (node.jtf() != null && node.jtf().Count == 1) {
				node = (ByteWriter) node.jtf()[0];
				if (node.jth() != null && node.jth() is InvalidFormulaException) {
					if (node.jtf() != null && node.jtf().Count == 2) {
						ByteWriter left = (ByteWriter) node.jtf()[0];
						ByteWriter right = (ByteWriter) node.jtf()[1];
						if (this.IsShapeNumberingReference(left) && this.IsShapeNumberingReference(right)) {
							shapeId = ((ShapeReferenceFormula) left.jth()).GetShapeId();
						}
					}
				}
			}
		}
		return shapeId;
	}

	/// <summary>
	/// True only when the node's jth() is a ShapeReferenceFormula whose inner formula is a
	/// ShapeNumberingField; a null jth() gives false.
	/// </summary>
	private bool IsShapeNumberingReference(ByteWriter node) {
		bool result = false;
		if (node.jth() != null && node.jth() is ShapeReferenceFormula && ((ShapeReferenceFormula) node.jth()).GetInnerFormula() is ShapeNumberingField) {
			result = true;
		}
		return result;
	}
	#endregion

	/// <summary>
	/// Walks the parent chain from afny() through wol() to the root. The shape is taken only from
	/// the nearest Shape.dnb, because its setter is guarded by GetShape() == null. Page sheet,
	/// diagram, style sheet, page and master are overwritten on each match, so the outermost match
	/// of each kind is the one kept.
	/// </summary>
	private void BuildContext(Shape shape) {
		ConversionContext newContext = new ConversionContext();
		for (ParentContext parent = shape.afny(); parent != null; parent = parent.wol()) {
			if (parent is Shape.dnb && newContext.GetShape() == null) {
				newContext.SetShape(((Shape.dnb) parent).afqb());
			}
			if (parent is PageSheet.dmj) {
				newContext.SetPageSheet(((PageSheet.dmj) parent).aesx());
			}
			if (parent is Diagram.DiagramHolder) {
				newContext.SetDiagram(((Diagram.DiagramHolder) parent).adkg());
			}
			if (parent is StyleSheet.dnk) {
				newContext.SetStyleSheet(((StyleSheet.dnk) parent).afws());
			}
			if (parent is Page.dmc) {
				newContext.SetPage(((Page.dmc) parent).aeow());
			}
			if (parent is Master.dlw) {
				newContext.SetMaster(((Master.dlw) parent).aeis());
			}
		}
		// The decoder is reset with the new context before it is stored, so the next formula
		// parsed resolves against this shape's chain.
		operandDecoder.Reset(newContext);
		context = newContext;
	}

	/// <summary> Gets the parent shape from current context.
	/// </summary>
	/// <param name="id"/>
	/// <returns> Shape or null if no shape.</returns>
	public Shape FindShapeById(int id) {
		// An id of -1 means the shape of the current context. Any other id is looked up with afqe
		// among the context page's shapes, and among the master's shapes only when no page is set.
		// With no context, or no page and no master, the result is null.
		Shape shape = null;
		if (context != null) {
			if (id == -1) {
				shape = context.GetShape();
			}
			else {
				if (context.GetPage() != null) {
					shape = context.GetPage().Shapes.afqe(id);
				}
				else {
					if (context.GetMaster() != null) {
						shape = context.GetMaster().Shapes.afqe(id);
					}
				}
			}
		}
		return shape;
	}

	/// <summary> Prepares the Diagram identity.
	/// </summary>
	private void RegisterDocumentNames() {
		// An empty Name or NameU falls back to the string "Drawing", so the document sheet always
		// gets both indexes.
		DocumentSheet sheet = diagram.DocumentSheet;
		if (sheet.Name != null && sheet.Name.Length > 0) {
			sheet.adoi =(StringTable.GetOrAddIndex(sheet.Name));
		}
		else {
			sheet.adoi = StringTable.GetOrAddIndex("Drawing");
		}
		if (sheet.NameU != null && sheet.NameU.Length > 0) {
			sheet.adoj =(StringTable.GetOrAddIndex(sheet.NameU));
		}
		else {
			sheet.adoj = StringTable.GetOrAddIndex("Drawing");
		}
		// A new default shape is made here and its names are added to the string table; the
		// indexes are written onto that new object, which this method does not keep.
		Shape shape = DiagramRecordBuilder.CreateDefaultShape();
		if (shape.Name != null && shape.Name.Length > 0) {
			shape.afmu =(StringTable.GetOrAddIndex(shape.Name));
		}
		if (shape.NameU != null && shape.NameU.Length > 0) {
			shape.afmv =(StringTable.GetOrAddIndex(shape.NameU));
		}
		if (sheet.Users.Count > 0) {
			foreach (User user in sheet.Users) {
				if (user.Name != null && user.Name.Length > 0) {
					user.agcw =(StringTable.GetOrAddIndex(user.Name));
				}
				if (user.NameU != null && user.NameU.Length > 0) {
					user.agcx =(StringTable.GetOrAddIndex(user.NameU));
				}
				// When NameU gives no index, the user row reuses its Name index, so agcx is
				// negative only when both names are empty.
				if (user.agcx < 0) {
					user.agcx = user.agcw;
				}
			}
		}
	}
	/// <summary>
	/// For each master, the name fields are filled in the same way as for the document sheet, then
	/// its page sheet's user rows, then every shape and its children through RegisterShapeNames.
	/// </summary>
	private void RegisterMasterNames() {
		if (diagram.Masters.Count > 0) {
			foreach (Master master in diagram.Masters) {
				if (master.Name != null && master.Name.Length > 0) {
					master.aeig =(StringTable.GetOrAddIndex(master.Name));
				}
				if (master.NameU != null && master.NameU.Length > 0) {
					master.aeih =(StringTable.GetOrAddIndex(master.NameU));
				}
				// NameU falls back to the Name index when no universal name was registered.
				if (master.aeih < 0) {
					master.aeih = master.aeig;
				}
				if (master.PageSheet.Users.Count > 0) {
					foreach (User user in master.PageSheet.Users) {
						if (user.Name != null && user.Name.Length > 0) {
							user.agcw =(StringTable.GetOrAddIndex(user.Name));
						}
						if (user.NameU != null && user.NameU.Length > 0) {
							user.agcx =(StringTable.GetOrAddIndex(user.NameU));
						}
						if (user.agcx < 0) {
							user.agcx = user.agcw;
						}
					}
				}
				if (master.Shapes.Count > 0) {
					foreach (Shape shape in master.Shapes) {
						this.RegisterShapeNames(shape);
					}
				}
			}
		}
	}
	/// <summary>
	/// The first four style sheets are skipped, and their names never enter the table. With six
	/// style sheets, only indexes 4 and 5 are registered.
	/// </summary>
	private void RegisterStyleNames() {
		if (diagram.StyleSheets.Count > 4) {
			for (int index = 4; index < diagram.StyleSheets.Count; index++) {
				StyleSheet styleSheet = diagram.StyleSheets[index];
				if (styleSheet.Name != null && styleSheet.Name.Length > 0) {
					styleSheet.afvr =(StringTable.GetOrAddIndex(styleSheet.Name));
				}
				if (styleSheet.NameU != null && styleSheet.NameU.Length > 0) {
					styleSheet.afvs=(StringTable.GetOrAddIndex(styleSheet.NameU));
				}
				// A missing universal name falls back to the Name index.
				if (styleSheet.afvs < 0) {
					styleSheet.afvs = styleSheet.afvr;
				}
			}
		}
	}
	private void RegisterPageNames() {
		if (diagram.Pages.Count > 0) {
			foreach (Page page in diagram.Pages) {
				if (page.Name != null && page.Name.Length > 0) {
					page.aenu =(StringTable.GetOrAddIndex(page.Name));
				}
				if (page.NameU != null && page.NameU.Length > 0) {
					page.aenv=(StringTable.GetOrAddIndex(page.NameU));
				}
				// The fallback works both ways. If only NameU is set, aenv gets its index, and
				// aenu takes it too when aenu is still negative. If only Name is set, aenv copies
				// aenu.
				if (page.aenv < 0) {
					page.aenv = page.aenu;
				}
				if (page.aenu < 0 && page.aenv >= 0) {
					page.aenu = page.aenv;
				}
				if (page.Shapes.Count > 0) {
					foreach (Shape shape in page.Shapes) {
						this.RegisterShapeNames(shape);
					}
				}
			}
		}
	}
	/// <summary>
	/// Registers the shape's names with the same two-way fallback as pages, then Name/NameU pairs
	/// for user, action, hyperlink, property and control rows, where only NameU falls back to Name.
	/// It then sets the flag through afou and recurses into the children.
	/// </summary>
	private void RegisterShapeNames(Shape shape) {
		if (shape.Name != null && shape.Name.Length > 0) {
			shape.afmu =(StringTable.GetOrAddIndex(shape.Name));
		}
		if (shape.NameU != null && shape.NameU.Length > 0) {
			shape.afmv =(StringTable.GetOrAddIndex(shape.NameU));
		}
		// The else branch only runs when NameU produced an index, so at most one direction of
		// fallback applies per shape.
		if (shape.afmv < 0) {
			shape.afmv = shape.afmu;
		}
		else {
			if (shape.afmu < 0) {
				shape.afmu = shape.afmv;
			}
		}
		if (shape.Users != null && shape.Users.Count > 0) {
			foreach (User user in shape.Users) {
				if (user.Name != null && user.Name.Length > 0) {
					user.agcw =(StringTable.GetOrAddIndex(user.Name));
				}
				if (user.NameU != null && user.NameU.Length > 0) {
					user.agcx =(StringTable.GetOrAddIndex(user.NameU));
				}
				if (user.agcx < 0) {
					user.agcx = user.agcw;
				}
			}
		}
		if (shape.Acts != null && shape.Acts.Count > 0) {
			foreach (Act act in shape.Acts) {
				if (act.Name != null && act.Name.Length > 0) {
					act.acrt =(StringTable.GetOrAddIndex(act.Name));
				}
				if (act.NameU != null && act.NameU.Length > 0) {
					act.acru =(StringTable.GetOrAddIndex(act.NameU));
				}
				if (act.acru < 0) {
					act.acru = act.acrt;
				}
			}
		}
		if (shape.Hyperlinks != null && shape.Hyperlinks.Count > 0) {
			foreach (Hyperlink hyperlink in shape.Hyperlinks) {
				if (hyperlink.Name != null && hyperlink.Name.Length > 0) {
					hyperlink.aeay =(StringTable.GetOrAddIndex(hyperlink.Name));
				}
				if (hyperlink.NameU != null && hyperlink.NameU.Length > 0) {
					hyperlink.aeaz =(StringTable.GetOrAddIndex(hyperlink.NameU));
				}
				if (hyperlink.aeaz < 0) {
					hyperlink.aeaz = hyperlink.aeay;
				}
			}
		}
		if (shape.Props != null && shape.Props.Count > 0) {
			foreach (Prop prop in shape.Props) {
				if (prop.Name != null && prop.Name.Length > 0) {
					prop.aewx =(StringTable.GetOrAddIndex(prop.Name));
				}
				if (prop.NameU != null && prop.NameU.Length > 0) {
					prop.aewy =(StringTable.GetOrAddIndex(prop.NameU));
				}
				if (prop.aewy < 0) {
					prop.aewy = prop.aewx;
				}
			}
		}
		if (shape.Controls != null && shape.Controls.Count > 0) {
			foreach (Control control in shape.Controls) {
				if (control.Name != null && control.Name.Length > 0) {
					control.addj =(StringTable.GetOrAddIndex(control.Name));
				}
				if (control.NameU != null && control.NameU.Length > 0) {
					control.addk =(StringTable.GetOrAddIndex(control.NameU));
				}
				if (control.addk < 0) {
					control.addk = control.addj;
				}
			}
		}
		// The flag is set true first and cleared only for shapes with a nonzero Type, no master
		// shape and no geometry. Foreign shapes also need empty foreign data before it is cleared.
		// Shapes whose Type is 0 always keep true.
		shape.afou(true);
		if ((int) shape.Type != 0) {
			if (shape.Type == TypeValue.Foreign) {
				if (shape.MasterShape == null && shape.Geoms.Count == 0 && (shape.ForeignData.Value == null || shape.ForeignData.Value.Length == 0)) {
					shape.afou(false);
				}
			}
			else {
				if (shape.MasterShape == null && shape.Geoms.Count == 0) {
					shape.afou(false);
				}
			}
		}
		if (shape.Shapes != null && shape.Shapes.Count > 0) {
			foreach (Shape child in shape.Shapes) {
				this.RegisterShapeNames(child);
			}
		}
	}
	/// <summary>
	/// Depth-first walk over all master shapes and then all page shapes, reaching nested shapes
	/// through VisitShape.
	/// </summary>
	private void VisitShapes() {
		if (diagram.Masters.Count > 0) {
			foreach (Master master in diagram.Masters) {
				if (master.Shapes.Count > 0) {
					foreach (Shape shape in master.Shapes) {
						this.VisitShape(shape);
					}
				}
			}
		}
		if (diagram.Pages.Count > 0) {
			foreach (Page page in diagram.Pages) {
				if (page.Shapes.Count > 0) {
					foreach (Shape shape in page.Shapes) {
						this.VisitShape(shape);
					}
				}
			}
		}
	}
	private void VisitShape(Shape shape) {
		if (shape.Shapes != null && shape.Shapes.Count > 0) {
			foreach (Shape child in shape.Shapes) {
				this.VisitShape(child);
			}
		}
	}
	/// <summary>
	/// The class identifier depends on the format: Vst gets VstGuid, and every other format gets
	/// VsdGuid. The trailer is built before the header because the header stores the trailer's end
	/// offset and record header.
	/// </summary>
	private void WriteDocument(Stream stream) {
		RecordWriter2 writer = new RecordWriter2(stream);
		if (saveFormat == SaveFileFormat.Vst) {
			compoundDocument = new CompoundDocument(VstGuid);
		}
		else {
			compoundDocument = new CompoundDocument(VsdGuid);
		}
		writer.yun(0L);
		BinaryRecord trailer = this.BuildTrailer();
		// Offsets start at 128 because the 128-byte file header comes first in the stream.
		this.AssignOffsets(trailer, 128);
		writer.yun(this.BuildFileHeader(trailer), 128);
		trailer.jxl(writer);
		writer.yup();
		// The stream is rewound so the root storage reads the record data from its start when it
		// is added as "COMPOBJ".
		stream.Seek(0L, SeekOrigin.Begin);
		compoundDocument.GetRootStorage().Add("COMPOBJ", stream);
		// Properties go into the same root storage and must be added before WriteTo, or they would
		// be missing from the output.
		this.WriteDocumentProperties();
		compoundDocument.WriteTo(outputStream);
	}

	/// <summary>
	/// Rebuilds the file from a previously loaded source held in diagram.adji. Its header bytes are
	/// reused with the end offset patched into bytes 28 to 31, the trailer's sector size into 44 to
	/// 47 and its start offset into 48 to 51, and bytes 58 to 127 are zeroed. Every other root
	/// storage entry except "COMPOBJ" is copied from the source. When adji is null, nothing is
	/// written to outputStream.
	/// </summary>
	private void WriteFromSource(Stream stream) {
		BinaryRecord trailer;
		byte[] header;
		RecordWriter2 writer = new RecordWriter2(stream);
		compoundDocument = new CompoundDocument(VsdGuid);
		writer.yun(0L);
		if (diagram.adji != null) {
			DocumentContext2 sourceContext = diagram.adji.eme;
			int index;
			VersionedRecord versionedRecord = (VersionedRecord)sourceContext.wcb();
			trailer = this.BuildTrailer(versionedRecord);
			this.AssignOffsets(trailer, 128);
			header = sourceContext.wcd();
			// The end offset is the header length plus the trailer's jxw(); for a trailer
			// reporting 4000, the header stores 4128.
			int endOffset = 128 + trailer.jxw();
			Array.Copy(BitConverter.GetBytes(endOffset), 0, header, 28, 4);
			Array.Copy(BitConverter.GetBytes(trailer.jxs().GetSectorSize()), 0, header, 44, 4);
			Array.Copy(BitConverter.GetBytes(trailer.jxs().GetStartOffset()), 0, header, 48, 4);
			for (index = 58; index < 128; index++) {
				header[index] = 0;
			}
			writer.yun(header, 128);
			trailer.jxl(writer);
			writer.yup();
			stream.Seek(0L, SeekOrigin.Begin);
			compoundDocument.GetRootStorage().Add("COMPOBJ", stream);
			// The source's own "COMPOBJ" is skipped because the new record stream was already
			// added under that key.
			foreach (DictionaryEntry entry in sourceContext.wcc().GetRootStorage()) {
				if (!((string) entry.Key).Equals("COMPOBJ")) {
					compoundDocument.GetRootStorage().Add(entry.Key, (Stream)sourceContext.wcc().GetRootStorage().aaqs((string)entry.Key));
				}
			}
			compoundDocument.WriteTo(outputStream);
		}
	}
	/// <summary>
	/// Depth-first. Each child is handed the running offset, which then advances by that child's
	/// jxw(). The record itself receives jxr(offset) after its children, so a leaf gets its start
	/// offset while a parent gets the value past its last child. For a trailer at 128 with leaf
	/// children of sizes 10 and 20, the children get 128 and 138 and the trailer gets 158.
	/// </summary>
	private void AssignOffsets(BinaryRecord record, int offset) {
		if (record.jxt() != null && record.jxt().Count > 0) {
			foreach (BinaryRecord child in record.jxt()) {
				this.AssignOffsets(child, offset);
				offset += child.jxw();
			}
		}
		record.jxr(offset);
	}
	/// <summary>
	/// Builds the fixed 128-byte header: the signature bytes at the start, single bytes at 26, 33
	/// and 34, the end offset at bytes 28 to 31, and the trailer's record header from byte 36,
	/// written by WriteRecordHeader.
	/// </summary>
	private byte[] BuildFileHeader(BinaryRecord trailer) {
		byte[] header = new byte[128];
		byte[] signature = new byte[] {86, 105, 115, 105, 111, 32, 40, 84, 77, 41, 32, 68, 114, 97, 119, 105, 110, 103, 13, 10};
		Array.Copy(signature, header, signature.Length);
		header[26] = 11;
		int position = 28;
		int endOffset = 128 + trailer.jxw();
		Array.Copy(BitConverter.GetBytes(endOffset), 0, header, position, 4);
		header[33] = 132;
		header[34] = 1;
		position = 36;
		DiagramRecordBuilder.WriteRecordHeader(header, trailer.jxs(), position);
		return header;
	}
	/// <summary>
	/// The trailer's data block is 264 + 21 × 18 + 4 = 646 bytes. Bytes 0 to 3 hold 256, the
	/// document settings fill the region below 256, bytes 256 to 259 hold the stream count, and
	/// 18-byte directory entries start at 264. The 21 entries end at 642, and the last four bytes
	/// stay zero.
	/// </summary>
	private BinaryRecord BuildTrailer() {
		int position;
		BinaryRecord trailer = new BinaryRecord();
		trailer.jxl(128);
		trailer.jxl(new ShapeRecord6(20, 0, 0, 0, (short) 82));
		byte[] data, prefix, buffer;
		// Must match the number of records AddStreams adds, which is 21; a mismatch would leave
		// the count and the entries out of step.
		int streamCount = 21;
		data = new byte[264 + streamCount * 18 + 4];
		System.Array.Copy(BitConverter.GetBytes(256), 0, data, 0, 4);
		this.WriteDocumentSettings(data);
		position = 256;
		Array.Copy(BitConverter.GetBytes(streamCount), 0, data, position, 4);
		position += 8;
		// Directory entries are written from each child's header in the order AddStreams added
		// them, before WriteDocument runs AssignOffsets.
		this.AddStreams(trailer.jxt());
		foreach (BinaryRecord child in trailer.jxt()) {
			// Each entry is four 4-byte fields (format code, header size, sector size, start
			// offset) plus a 2-byte major version, for 18 bytes.
			Array.Copy(BitConverter.GetBytes(child.jxs().GetFormatCode()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(child.jxs().GetHeaderSize()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(child.jxs().GetSectorSize()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(child.jxs().GetStartOffset()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(child.jxs().GetMajorVersion()), 0, data, position, 2);
			position += 2;
		}
		trailer.jxp(data);
		{
			// The data is prefixed with EncodeOffset's bytes for this header and length, passed
			// through LzssCodec.DecompressBytes, and the result is stored on the trailer with jxl.
			// The same sequence is used by the color, window and master streams.
			prefix = DiagramRecordBuilder.EncodeOffset(trailer.jxs(), trailer.jxo().Length, 0);
			{
				buffer = new byte[prefix.Length + trailer.jxo().Length];
				Array.Copy(prefix, 0, buffer, 0, prefix.Length);
				Array.Copy(trailer.jxo(), 0, buffer, prefix.Length, trailer.jxo().Length);
				{
					LzssCodec codec = new LzssCodec();
					trailer.jxl(codec.DecompressBytes(new MemoryStream(buffer)));
					// jxp(4) is applied only when the header reports a compressed format whose
					// major version is not 82; the same test recurs in most stream builders.
					if (trailer.jxs().IsCompressedFormat() && trailer.jxs().GetMajorVersion() != 82) {
						trailer.jxp(4);
					}
					return trailer;
				}
			}
		}
	}
	/// <summary>
	/// Adds the 21 child records in a fixed order that the trailer directory follows. Placeholder
	/// positions hold records with an all-zero ShapeRecord6, and null nodes tell the style, master,
	/// page and document-sheet builders that there is no source tree.
	/// </summary>
	private void AddStreams(List<BinaryRecord> streams) {
		BinaryRecord empty = null;
		streams.Add(BuildColorStream());
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		streams.Add(BuildHeaderFooterStream());
		streams.Add(this.BuildStyleStream(null));
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		streams.Add(this.BuildMasterStream(null));
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		streams.Add(BuildWindowStream());
		streams.Add(this.BuildPageStream(null));
		streams.Add(this.BuildDocumentSheetStream(null));
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		streams.Add(BuildFontStream());
		streams.Add(BuildNameStream());
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
		empty = new BinaryRecord();
		empty.jxl(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		streams.Add(empty);
	}
	[ConditionalWrite(true)]
	private void WriteDocumentSettings(byte[] data) {
		// Writes settings into the trailer's data block at fixed offsets. A setting at
		// int.MinValue or Undefined is skipped, and its bytes keep their previous value, which is
		// zero in a fresh block.
		DocumentSettings settings = diagram.DocumentSettings;
		int topPage = settings.TopPage;
		// An unset top page falls back to the ID of the first page, or to -1 when the diagram has
		// no pages.
		if (settings.TopPage == int.MinValue) {
			if (diagram.Pages.Count > 0) {
				topPage = diagram.Pages[0].ID;
			}
			else {
				topPage = -1;
			}
		}
		Array.Copy(BitConverter.GetBytes(topPage), 0, data, 12, 4);
		if (settings.DefaultTextStyle != int.MinValue) {
			Array.Copy(BitConverter.GetBytes(settings.DefaultTextStyle), 0, data, 24, 4);
		}
		if (settings.DefaultLineStyle != int.MinValue) {
			Array.Copy(BitConverter.GetBytes(settings.DefaultLineStyle), 0, data, 28, 4);
		}
		if (settings.DefaultFillStyle != int.MinValue) {
			Array.Copy(BitConverter.GetBytes(settings.DefaultFillStyle), 0, data, 32, 4);
		}
		if (settings.DefaultGuideStyle != int.MinValue) {
			Array.Copy(BitConverter.GetBytes(settings.DefaultGuideStyle), 0, data, 36, 4);
		}
		if (settings.GlueSettings != GlueSettings.Undefined) {
			Array.Copy(BitConverter.GetBytes((int) settings.GlueSettings), 0, data, 40, 4);
		}
		if (settings.SnapSettings != SnapSettings.Undefined) {
			// The snap settings are stored with the bit of value 64 always set, in addition to the
			// model's flags.
			Array.Copy(BitConverter.GetBytes((int) settings.SnapSettings | 64), 0, data, 44, 4);
		}
		if (settings.SnapExtensions != SnapExtensions.Undefined) {
			Array.Copy(BitConverter.GetBytes((int) settings.SnapExtensions), 0, data, 48, 4);
		}
		DiagramRecordBuilder.WriteBool(data, 133, settings.DynamicGridEnabled);
		DiagramRecordBuilder.WriteBool(data, 144, settings.ProtectStyles);
		DiagramRecordBuilder.WriteBool(data, 145, settings.ProtectShapes);
		DiagramRecordBuilder.WriteBool(data, 146, settings.ProtectMasters);
		DiagramRecordBuilder.WriteBool(data, 147, settings.ProtectBkgnds);
		// The angle count is stored as one byte at 132, and the angles are stored as doubles from
		// byte 52, eight bytes each. Three angles occupy 52 to 75; ten would fill 52 to 131.
		data[132] = (byte) settings.SnapAngles.Count;
		for (int index = 0; index < settings.SnapAngles.Count; index++) {
			DiagramRecordBuilder.WriteDouble(data, 52 + index * 8, settings.SnapAngles[index]);
		}
	}
	/// <summary>
	/// Variant used with a loaded source tree. Children with format codes 22, 26, 50, 29, 39 or 49
	/// are regenerated from the model through BuildStream, with the source node passed on. All
	/// other children are copied through BuildChunkTree at the running offset. The directory count
	/// is the source's child count rather than a fixed 21.
	/// </summary>
	private BinaryRecord BuildTrailer(RecordNode root) {
		int position;
		BinaryRecord trailer = new BinaryRecord();
		trailer.jxl(128);
		trailer.jxl(new ShapeRecord6(20, 0, 0, 0, (short) 82));
		RecordNode child;
		byte[] data;
		BinaryRecord record;
		int offset = 128;
		record = null;
		int index ;
		for (index = 0; index < root.GetChildren().Count; index++) {
			child = root.GetChildren()[index];
			if (child.GetHeader().GetFormatCode() == 22 || child.GetHeader().GetFormatCode() == 26 || child.GetHeader().GetFormatCode() == 50 || child.GetHeader().GetFormatCode() == 29 || child.GetHeader().GetFormatCode() == 39 || child.GetHeader().GetFormatCode() ==49) {
				record = this.BuildStream(child.GetHeader().GetFormatCode(), child);
				trailer.jxt().Add(record);
				offset += record.jxw();
			}
			else {
				// The running offset starts at 128 and grows by each record's jxw(), so each
				// copied child is given the position after all records before it.
				record = BuildChunkTree(child, offset);
				// Copied children with format codes 23, 33, 36 or 61 also receive jxp(4).
				if (child.GetHeader().GetFormatCode() == 23 || child.GetHeader().GetFormatCode() == 33 || child.GetHeader().GetFormatCode() == 36 || child.GetHeader().GetFormatCode() == 61) {
					record.jxp(4);
				}
				offset += record.jxw();
				trailer.jxt().Add(record);
			}
		}
		byte[] prefix, buffer;
		int childCount = root.GetChildren().Count;
		data = new byte[264 + childCount * 18 + 4];
		Array.Copy(BitConverter.GetBytes(256), 0, data, 0, 4);
		this.WriteDocumentSettings(data);
		position = 256;
		Array.Copy(BitConverter.GetBytes(childCount), 0, data, position, 4);
		position += 8;
		foreach (BinaryRecord entry in trailer.jxt()) {
			Array.Copy(BitConverter.GetBytes(entry.jxs().GetFormatCode()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(entry.jxs().GetHeaderSize()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(entry.jxs().GetSectorSize()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(entry.jxs().GetStartOffset()), 0, data, position, 4);
			position += 4;
			Array.Copy(BitConverter.GetBytes(entry.jxs().GetMajorVersion()), 0, data, position, 2);
			position += 2;
		}
		trailer.jxp(data);
		{
			prefix = DiagramRecordBuilder.EncodeOffset(trailer.jxs(), trailer.jxo().Length, 0);
			{
				buffer = new byte[prefix.Length + trailer.jxo().Length];
				Array.Copy(prefix, 0, buffer, 0, prefix.Length);
				Array.Copy(trailer.jxo(), 0, buffer, prefix.Length, trailer.jxo().Length);
				{
					LzssCodec codec = new LzssCodec();
					trailer.jxl(codec.DecompressBytes(new MemoryStream(buffer)));
					return trailer;
				}
			}
		}
	}
	/// <summary>
	/// Maps a format code to the builder for that stream. Codes without a case return null, and the
	/// style, master, page and document-sheet builders receive the source node.
	/// </summary>
	private BinaryRecord BuildStream(int formatCode, RecordNode node) {
		BinaryRecord record = null;

		switch (formatCode)	{
			case (22):	{
				record = BuildColorStream();
				break;
			}
			case (26):	{
				record = this.BuildStyleStream(node);
				break;
			}
			case (216):	{
				record = BuildFontStream();
				break;
			}
			case (50):	{
				record = BuildNameStream();
				break;
			}
			case (29):	{
				record = this.BuildMasterStream(node);
				break;
			}
			case (39):	{
				record = this.BuildPageStream(node);
				break;
			}
			case (49):	{
				record = this.BuildDocumentSheetStream(node);
				break;
			}
			case (41):	{
				record = BuildWindowStream();
				break;
			}
		}
		return record;
	}
	/// <summary>
	/// The colors are written through ColorWriter into a memory stream, which then goes through the
	/// same prefix-and-codec step as the trailer. The header is constructed with 128 as its third
	/// argument, where every other stream builder passes 0.
	/// </summary>
	private BinaryRecord BuildColorStream() {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(22, 0, 128, 0, (short) 66));
		byte[] prefix, buffer;
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		ColorWriter colorWriter = new ColorWriter(diagram.Colors, writer);
		colorWriter.gny();
		record.jxp(stream.ToArray());
		prefix = DiagramRecordBuilder.EncodeOffset(record.jxs(), record.jxo().Length, 0);
		buffer = new byte[prefix.Length + record.jxo().Length];
		Array.Copy(prefix, 0, buffer, 0, prefix.Length);
		Array.Copy(record.jxo(), 0, buffer, prefix.Length, record.jxo().Length);		
		LzssCodec codec = new LzssCodec();
		record.jxl(codec.DecompressBytes(new MemoryStream(buffer)));
		return record;
	}
	/// <summary>
	/// The font bytes are stored as written, without an EncodeOffset prefix or a codec pass, and
	/// the builder's entries are attached to the record.
	/// </summary>
	private BinaryRecord BuildFontStream() {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(216, 0, 0, 0, (short) 80));
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		FontTableBuilder fontBuilder = new FontTableBuilder(diagram.Fonts, writer);
		fontBuilder.Build();
	
		record.jxl(stream.ToArray());
		record.jxl(fontBuilder.entries);
		if (record.jxs().IsCompressedFormat() && record.jxs().GetMajorVersion() != 82) {
			record.jxp(4);
		}
		return record;
	}
	/// <summary>
	/// The window data goes through the prefix-and-codec step, and the writer's abfb collection is
	/// attached after the codec result is stored.
	/// </summary>
	private BinaryRecord BuildWindowStream() {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(41, 0, 0, 0, (short) 82));
		byte[] prefix, buffer;
		WindowWriter windowWriter;
		MemoryStream stream = new MemoryStream();
		
		RecordWriter2 writer = new RecordWriter2(stream);
		windowWriter = new WindowWriter(diagram.Windows, writer);
		windowWriter.abfc();
	
		record.jxp(stream.ToArray());
		
		prefix = DiagramRecordBuilder.EncodeOffset(record.jxs(), record.jxo().Length, 0);
		buffer = new byte[prefix.Length + record.jxo().Length];
		Array.Copy(prefix, 0, buffer, 0, prefix.Length);
		Array.Copy(record.jxo(), 0, buffer, prefix.Length, record.jxo().Length);
		LzssCodec codec = new LzssCodec();
		record.jxl(codec.DecompressBytes(new MemoryStream(buffer)));
		record.jxl(windowWriter.abfb);
		if (record.jxs().IsCompressedFormat() && record.jxs().GetMajorVersion() != 82) {
			record.jxp(4);
		}
		return record;
	}
	/// <summary>
	/// The codec is applied to the raw bytes without an EncodeOffset prefix, and jxl(true) is then
	/// set on the record. The serializer receives the source node through iwq, which is null for a
	/// fresh save.
	/// </summary>
	private BinaryRecord BuildStyleStream(RecordNode node) {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(26, 0, 0, 0, (short) 210));
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		StyleSheetSerializer serializer = new StyleSheetSerializer(diagram.StyleSheets, writer, formulaParser);
		serializer.iwq = node;
		serializer.WriteRecords();
	
		record.jxp(stream.ToArray());
		LzssCodec codec = new LzssCodec();
		record.jxl(codec.DecompressBytes(new MemoryStream(record.jxo())));
		record.jxl(true);
		return record;
	}
	/// <summary>
	/// Follows the same steps as the style stream but uses SheetRecordBuilder; the source node goes
	/// into ExistingReader.
	/// </summary>
	private BinaryRecord BuildDocumentSheetStream(RecordNode node) {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(49, 0, 0, 0, (short) 210));
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		SheetRecordBuilder builder = new SheetRecordBuilder(diagram.DocumentSheet, writer, formulaParser);
		builder.ExistingReader = node;
		builder.WriteRecords();
	
		record.jxp(stream.ToArray());
		LzssCodec codec = new LzssCodec();
		record.jxl(codec.DecompressBytes(new MemoryStream(record.jxo())));
		record.jxl(true);
		return record;
	}
	/// <summary>
	/// Returns the shape tree built by MastersSerializer; the writer's stream only serves as the
	/// serializer's target, and its contents are not returned.
	/// </summary>
	private BinaryRecord BuildMasterTree(RecordNode node) {
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		MastersSerializer serializer = new MastersSerializer(diagram.Masters, writer, formulaParser);
		serializer.rootShape = node;
		BinaryRecord tree = serializer.BuildShapeTree();
	
		return tree;
	}
	/// <summary>
	/// The masters are written through MastersSerializer, passed through the prefix-and-codec step,
	/// and the serializer's records collection is attached to the result.
	/// </summary>
	private BinaryRecord BuildMasterStream(RecordNode node) {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(29, 0, 0, 0, (short) 82));
		byte[] prefix;
		MastersSerializer serializer;
		byte[] buffer;
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		serializer = new MastersSerializer(diagram.Masters, writer, formulaParser);
		serializer.rootShape = node;
		serializer.WriteMasters();
	
		record.jxp(stream.ToArray());
		prefix = DiagramRecordBuilder.EncodeOffset(record.jxs(), record.jxo().Length, 0);
		buffer = new byte[prefix.Length + record.jxo().Length];
		Array.Copy(prefix, 0, buffer, 0, prefix.Length);
		Array.Copy(record.jxo(), 0, buffer, prefix.Length, record.jxo().Length);
		LzssCodec codec = new LzssCodec();
		record.jxl(codec.DecompressBytes(new MemoryStream(buffer)));
		record.jxl(serializer.records);
		if (record.jxs().IsCompressedFormat() && record.jxs().GetMajorVersion() != 82) {
			record.jxp(4);
		}
		return record;
	}
	/// <summary>
	/// The page index bytes are stored uncompressed, together with the writer's records; the source
	/// node, if any, goes into rootRecord.
	/// </summary>
	private BinaryRecord BuildPageStream(RecordNode node) {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(39, 0, 0, 0, (short) 80));
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		PageListWriter pageWriter = new PageListWriter(diagram.Pages, writer, formulaParser);
		pageWriter.rootRecord = node;
		pageWriter.WritePageIndex();
	
		record.jxl(stream.ToArray());
		record.jxl(pageWriter.records);
		if (record.jxs().IsCompressedFormat() && record.jxs().GetMajorVersion() != 82) {
			record.jxp(4);
		}
		return record;
	}
	/// <summary>
	/// Always built from the model; the header uses format code 203, and the bytes are stored as
	/// written along with the writer's Records.
	/// </summary>
	private BinaryRecord BuildHeaderFooterStream() {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(203, 0, 0, 0, (short) 80));
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		HeaderFooterWriter3 headerFooterWriter = new HeaderFooterWriter3(diagram.HeaderFooter, writer);
		headerFooterWriter.WriteRecords();
	
		record.jxl(stream.ToArray());
		record.jxl(headerFooterWriter.Records);
		if (record.jxs().IsCompressedFormat() && record.jxs().GetMajorVersion() != 82) {
			record.jxp(4);
		}
		return record;
	}
	/// <summary>
	/// Writes every string registered in StringTable, so it must run after all the name passes; the
	/// bytes are stored uncompressed along with the writer's jpn collection.
	/// </summary>
	private BinaryRecord BuildNameStream() {
		BinaryRecord record = new BinaryRecord();
		record.jxl(0);
		record.jxl(new ShapeRecord6(50, 0, 0, 0, (short) 84));
		MemoryStream stream = new MemoryStream();
		RecordWriter2 writer = new RecordWriter2(stream);
		NameTableWriter nameWriter = new NameTableWriter(StringTable.strings, writer);
		nameWriter.jpo();
	
		record.jxl(stream.ToArray());
		record.jxl(nameWriter.jpn);
		if (record.jxs().IsCompressedFormat() && record.jxs().GetMajorVersion() != 82) {
			record.jxp(4);
		}
		return record;
	}
	/// <summary>
	/// Copies a loaded node and its subtree into BinaryRecords. Children are converted only when
	/// the node itself has non-empty bytes. They get running offsets that start at the parent's own
	/// offset, so for a parent at 500 with children of sizes 8 and 12, the children get 500 and
	/// 508.
	/// </summary>
	internal static BinaryRecord BuildChunkTree(RecordNode node, int offset) {
		BinaryRecord record = new BinaryRecord();
		record.jxl(offset);
		record.jxl(node.GetHeader());
		ByteBuffer reader = node.GetReader();
		if (reader != null && reader.ToBytes() != null && reader.ToBytes().Length > 0) {
			// A PayloadReader supplies, besides its bytes, a payload, a key and a finished flag,
			// and all three are copied onto the record.
			if (reader is PayloadReader) {
				record.jxl(((PayloadReader) reader).Payload());
				record.jxp(reader.ToBytes());
				record.jxr(((PayloadReader) reader).Key());
				record.jxl(((PayloadReader) reader).IsFinished());
			}
			else {
				record.jxl(reader.ToBytes());
			}
			if (node.GetChildren().Count > 0) {
				foreach (RecordNode child in node.GetChildren()) {
					BinaryRecord childRecord = BuildChunkTree(child, offset);
					offset += childRecord.jxw();
					record.jxt().Add(childRecord);
				}
			}
		}
		// jxp(4) is applied to compressed headers unless the major version is 82, 83 or 86, and
		// also to format code 137 at major version 65.
		if (node.GetHeader().IsCompressedFormat() && node.GetHeader().GetMajorVersion() != 82 && node.GetHeader().GetMajorVersion() != 83 && node.GetHeader().GetMajorVersion() != 86) {
			record.jxp(4);
		}
		if (node.GetHeader().GetMajorVersion() == 65 && node.GetHeader().GetFormatCode() == 137) {
			record.jxp(4);
		}
		return record;
	}
	/// <summary>
	/// Adds 21 fixed header entries, which is the count WriteCompressedHeaders writes into its
	/// buffer.
	/// </summary>
	private void InitializeHeaderItems() {
		headerItems.AddItem(new ShapeRecord6(22, 146378872, 128, 84, (short) 66));
		headerItems.AddItem(new ShapeRecord6(23, 66847048, 212, 32, (short) 80));
		headerItems.AddItem(new ShapeRecord6(23, 66847128, 248, 32, (short) 80));
		headerItems.AddItem(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		headerItems.AddItem(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		headerItems.AddItem(new ShapeRecord6(26, 66847208, 284, 1786, (short) 210));
		headerItems.AddItem(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		headerItems.AddItem(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		headerItems.AddItem(new ShapeRecord6(29, 66849288, 2134, 46, (short) 82));
		headerItems.AddItem(new ShapeRecord6(36, 66849368, 2120, 28, (short) 80));
		headerItems.AddItem(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		headerItems.AddItem(new ShapeRecord6(33, 66849448, 2212, 32, (short) 80));
		headerItems.AddItem(new ShapeRecord6(41, 66849528, 2332, 42, (short) 82));
		headerItems.AddItem(new ShapeRecord6(39, 66849608, 2899, 104, (short) 80));
		headerItems.AddItem(new ShapeRecord6(49, 66850328, 3007, 215, (short) 210));
		headerItems.AddItem(new ShapeRecord6(0, 0, 0, 0, (short) 0));
		headerItems.AddItem(new ShapeRecord6(216, 146344792, 4636, 482, (short) 80));
		headerItems.AddItem(new ShapeRecord6(50, 146344872, 5281, 186, (short) 84));
		headerItems.AddItem(new ShapeRecord6(63, 146344952, 5645, 298, (short) 80));
		headerItems.AddItem(new ShapeRecord6(68, 146387432, 5975, 298, (short) 80));
		headerItems.AddItem(new ShapeRecord6(255, 146388072, 0, 0, (short) 96));
	}
	/// <summary>
	/// Writes one 18-byte directory entry: four 4-byte fields at offset, offset+4, offset+8 and
	/// offset+12, then a 2-byte major version at offset+16.
	/// </summary>
	private void WriteHeader(ShapeRecord6 header, byte[] data, int offset) {
		Array.Copy(BitConverter.GetBytes(header.GetFormatCode()), 0, data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(header.GetHeaderSize()), 0, data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(header.GetSectorSize()), 0, data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(header.GetStartOffset()), 0, data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(header.GetMajorVersion()), 0, data, offset, 2);
	}
	/// <summary>
	/// Fills a 650-byte buffer: bytes 0 and 1 are fixed, bytes 4 and 5 hold 256, the count 21 is at
	/// 256, and entries go from 264 in steps of 18. 21 entries end at 642, within the buffer. The
	/// codec output is copied into data at offset, so data must have room for its whole length.
	/// </summary>
	private void WriteCompressedHeaders(byte[] data, int offset) {
		MemoryStream stream = new MemoryStream();
		int position = 256;
		byte[] buffer = new byte[650];
		buffer[0] = 52;
		buffer[1] = 3;
		Array.Copy(BitConverter.GetBytes(position), 0, buffer, 4, 2);
		Array.Copy(BitConverter.GetBytes(21), 0, buffer, position, 4);
		position += 8;
		int index;
		for (index = 0; index < headerItems.Count; index++) {
			this.WriteHeader((ShapeRecord6) headerItems[index], buffer, position);
			position += 18;
		}
		stream.Write(buffer, 0, buffer.Length);
		stream.Seek(0L, SeekOrigin.Begin);
		LzssCodec codec = new LzssCodec();
		byte[] compressed = codec.DecompressBytes(stream);
		Array.Copy(compressed, 0, data, offset, compressed.Length);
		stream.Close();
	}
	private void WriteColors(RecordWriter2 writer) {
		if (diagram.Colors != null) {
			ColorWriter colorWriter = new ColorWriter(diagram.Colors, writer);
			colorWriter.gny();
		}
	}
	private void WriteFonts(RecordWriter2 writer) {
		if (diagram.Fonts != null) {
			FontTableBuilder fontBuilder = new FontTableBuilder(diagram.Fonts, writer);
			fontBuilder.Build();		
		}
	}
	/// <summary>
	/// Each page is written by its own PageShapeExporter onto the same writer, in collection order.
	/// </summary>
	private void WritePages(RecordWriter2 writer) {
		PageShapeExporter pageWriter;
		foreach (Page page in diagram.Pages) {
			pageWriter = new PageShapeExporter(page, writer, formulaParser);
			pageWriter.WritePage();
		}
	}
	/// <summary>
	/// The properties are written only when DocumentSettings is non-null; they come from
	/// DocumentProps and go into the compound document's root storage, so this must run before
	/// WriteTo.
	/// </summary>
	private void WriteDocumentProperties() {
		if (diagram.DocumentSettings != null) {
			DocumentPropertiesWriter3 propertiesWriter = new DocumentPropertiesWriter3();
			propertiesWriter.WriteProperties(diagram.DocumentProps, compoundDocument.GetRootStorage());
		}
	}		
}
