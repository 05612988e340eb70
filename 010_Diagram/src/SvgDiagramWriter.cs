/*
 * Turns a visited diagram tree into an indented XML document by acting as a NodeVisitor: Export
 * opens the writer and applies the segment, and that traversal calls the Visit and Leave pairs
 * here in nesting order. Page, drawing and geometry visits open elements that the matching Leave
 * closes, while images, text and embedded metafiles write their elements inline. Gradients,
 * pattern images and text styles are not written where they are met; they are collected in mDefs,
 * mStyles and mPatterns under ids from one shared counter, and Leave(PageSetup) writes them after
 * all content. The first transformed drawing fixes mScale, which later sizes, offsets and stroke
 * widths are divided by unless the options keep scale in the matrix.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Each Visit that opens an element relies on its paired Leave to close it, so a change to how many
/// elements a Visit opens must be mirrored in the Leave with the same node type.
/// </summary>
internal sealed class SvgDiagramWriter : NodeVisitor
{
	/// <summary>
	/// Save options read throughout, chiefly IsExportScaleInMatrix, SVGFitToViewPort, Quality,
	/// IsSavingImageSeparately, CustomImagePath, ExportElementAsRectTag and EmfRenderSetting.
	/// </summary>
	private Aspose.Diagram.Saving.SVGSaveOptions mSO;
	/// <summary>
	/// Numbers image files, and only advances when images are saved separately; the first file gets
	/// 0.
	/// </summary>
	private long mImageCounter;
	/// <summary>
	/// One counter shared by clip paths, style class names, defs and gradient ids, so every id made
	/// through NextId is distinct within one instance; it starts at 0.
	/// </summary>
	private long mIdCounter;
	private XmlStreamWriter mWriter;
	private Aspose.Diagram.Diagram mDiagram;
	/// <summary>
	/// Divisor for sizes, offsets, font sizes and stroke widths when scale is not exported in the
	/// matrix; stays 1 until the first drawing that has a document matrix sets it.
	/// </summary>
	private float mScale = 1.0f;
	/// <summary>
	/// Cleared after the first drawing with a document matrix, so mScale and mScaleY are fixed once
	/// per instance; SvgPathBuilder also receives it.
	/// </summary>
	private bool mCanSetScale = true;
	/// <summary>
	/// Scale applied to hatch pattern tile sizes; set alongside mScale, or alone when scale stays
	/// in the matrix.
	/// </summary>
	private float mScaleY = 1.0f;
	/// <summary>
	/// Numbers frames across all blend and path patterns, starting at 1, so frame gradient ids
	/// never repeat between brushes.
	/// </summary>
	private long mFrameID = 1;
	/// <summary>
	/// Definitions waiting for WriteDefs, keyed by id text; each value is a ShapeDefinition, a
	/// PathGradientBrushModel, a prebuilt markup string or a GradientBrush, and WriteDefs handles
	/// no other kind.
	/// </summary>
	private Hashtable mDefs = new Hashtable();
	/// <summary>
	/// Maps a built text style string to the class name made for it, so identical styles share one
	/// class and one rule.
	/// </summary>
	private Hashtable mStyles = new Hashtable();
	/// <summary>
	/// Pattern definitions already given an id, keyed by the raw image byte array when there is no
	/// matrix and by the definition key otherwise.
	/// </summary>
	private Hashtable mPatterns = new Hashtable();

	public SvgDiagramWriter(Aspose.Diagram.Saving.SVGSaveOptions options)
	{
		mSO = options;
	}

	/// <summary>
	/// Binds the writer and diagram for this run, then lets the segment drive the visits; the
	/// counters, tables and scale persist for the life of the instance and are not reset here.
	/// </summary>
	public void Export(Aspose.Diagram.Diagram diagram, GeometrySegment segment, Stream stream)
	{
		mWriter = new XmlStreamWriter(stream, Encoding.UTF8, true);
		mDiagram = diagram;
		segment.Apply(this);
		// Flushes so the buffered output reaches the stream before Export returns.
		mWriter.Flush();
	}

	/// <summary>
	/// Writes the document prologue and root element with its fixed attributes, sizes it from the
	/// page, adds document user data, then leaves two nested groups open for the drawing content
	/// that follows.
	/// </summary>
	public override void Visit(PageSetup page)
	{
		mWriter.SetFormatting(XmlFormatting.Indented);
		mWriter.WriteBoolLiteral(true);
		mWriter.StartElement(StringTable.GetString2(-231442493));

		mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231458477));
		mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231458548), StringTable.GetString2(-231458558));
		mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231438220), StringTable.GetString2(-231438268));
		mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231458361), StringTable.GetString2(-231458351));

		// With fit-to-viewport the width and height attributes both get the same table value and a
		// style element carries the page size; otherwise the sizes come from the page divided by
		// 72.
		if (mSO.SVGFitToViewPort)
		{
			mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231430631), StringTable.GetString2(-231458420));
			mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231430419), StringTable.GetString2(-231458420));
			mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231458425),
				StringTable.GetString2(-231458411) + ToInvariantString(page.GetWidth()) + StringTable.GetString2(-231421870)
				+ ToInvariantString(page.GetHeight()));

			// The style text embeds the page size formatted through DataConversionHelper rather
			// than ToInvariantString, between three table strings.
			double width = page.GetWidth(), height = page.GetHeight();
			string widthText = DataConversionHelper.DoubleToInvariantString(width);
			string heightText = DataConversionHelper.DoubleToInvariantString(height);
			mWriter.StartElement(StringTable.GetString2(-231430618));
			string style = StringTable.GetString2(-231458712) + widthText + StringTable.GetString2(-231419428)
				+ heightText + StringTable.GetString2(-231458747);
			mWriter.WriteEscapedText(style);
			mWriter.EndEmptyOrFullElement();
		}
		else
		{
			// Page size divided by 72 and followed by a unit suffix; a width of 612 becomes 8.5.
			// The box attribute in both branches still uses the undivided size.
			mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231430631), ToInvariantString(page.GetWidth() / 72f) + StringTable.GetString2(-231470058));
			mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231430419), ToInvariantString(page.GetHeight() / 72f) + StringTable.GetString2(-231470058));
			mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231458425),
				StringTable.GetString2(-231458411) + ToInvariantString(page.GetWidth()) + StringTable.GetString2(-231421870)
				+ ToInvariantString(page.GetHeight()));
		}

		// User metadata is written only when the collection exists and is non-empty; each user
		// becomes one element with its name and value inside two wrapper elements.
		if ((mDiagram.DocumentSheet.Users != null) && mDiagram.DocumentSheet.Users.Count > 0)
		{
			mWriter.StartElement(StringTable.GetString2(-231458783));
			mWriter.StartElement(StringTable.GetString2(-231458812));

			foreach (Aspose.Diagram.User user in mDiagram.DocumentSheet.Users)
			{
				mWriter.StartElement(StringTable.GetString2(-231458795));
				mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231458584), user.Name);
				mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231458562), user.Value.Val);
				mWriter.EndEmptyOrFullElement();
			}
			mWriter.EndEmptyOrFullElement();
			mWriter.EndEmptyOrFullElement();
		}

		// An empty group is written and closed at once; a second group is then opened with its own
		// id, and a third nested inside it stays open for content. Leave(PageSetup) closes those
		// last two.
		mWriter.StartElement(StringTable.GetString2(-231458574));
		mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458614));
		mWriter.EndEmptyOrFullElement();
		mWriter.StartElement(StringTable.GetString2(-231458574));
		mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458598));
		mWriter.StartElement(StringTable.GetString2(-231458574));
	}

	/// <summary>
	/// Closes the two groups opened by Visit(PageSetup), then writes the collected definitions and
	/// styles before closing the root element.
	/// </summary>
	public override void Leave(PageSetup page)
	{
		mWriter.EndEmptyOrFullElement();
		mWriter.EndEmptyOrFullElement();

		// Defs and styles must come after the content, because the Visit methods fill mDefs and
		// mStyles only while the content is being written.
		WriteDefs();
		WriteStyles();

		mWriter.EndEmptyOrFullElement();
		mWriter.WriteLineIfIndented();
	}

	/// <summary>
	/// Writes one style element holding a rule per collected style, with each class name paired to
	/// its style text; nothing is written when no text was styled.
	/// </summary>
	private void WriteStyles()
	{
		if (mStyles.Count > 0)
		{
			mWriter.StartElement(StringTable.GetString2(-231430618));
			mWriter.WriteNonEmptyAttribute(StringTable.GetString2(-231458647), StringTable.GetString2(-231458628));
			mWriter.WriteRawOrEscaped(StringTable.GetString2(-231458637), false);

			// Hashtable enumeration follows hash order, not insertion order, so the rule order in
			// the output is not the order in which styles were met.
			foreach (string style in mStyles.Keys)
			{
				string name = (string)mStyles[style];

				mWriter.WriteRawOrEscaped(StringTable.GetString2(-231416409) + name + StringTable.GetString2(-231458660) + style + StringTable.GetString2(-231468014), false);
			}
			mWriter.WriteRawOrEscaped(StringTable.GetString2(-231458667), false);
			mWriter.EndEmptyOrFullElement();
		}
	}

	/// <summary>
	/// Writes every collected definition inside one wrapper element, choosing the markup by the
	/// value's runtime type; nothing is written when mDefs is empty.
	/// </summary>
	private void WriteDefs()
	{
		if (mDefs.Count > 0)
		{
			mWriter.StartElement(StringTable.GetString2(-231458968));
			object def;
			foreach (string key in mDefs.Keys)
			{
				def = mDefs[key];
				// A ShapeDefinition becomes a pattern element whose id is a table prefix plus the
				// key, holding the image sized by the definition's matrix.
				if (def is ShapeDefinition)
				{
					mWriter.StartElement(StringTable.GetString2(-231445777));
					WriteAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458973) + key);
					WriteAttribute(StringTable.GetString2(-231458959), StringTable.GetString2(-231458980));

					ShapeDefinition definition = (ShapeDefinition)def;
					EmbeddedImage image = definition.GetImage();
					SizeF size = image.GetSize();
					float width = size.Width, height = image.GetSize().Height;

					// Only the absolute diagonal of the matrix scales the tile: an 8x8 image with
					// elements 2 and -3 at indexes 0 and 3 becomes 16x24.
					if (definition.GetMatrix() != null)
					{
						width *= Math.Abs(definition.GetMatrix().Elements[0]);
						height *= Math.Abs(definition.GetMatrix().Elements[3]);
					}

					// When scale is not exported in the matrix, the pattern size is divided by
					// mScale; with mScale 2 the 16x24 tile is written as 8x12.
					if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
					{
						WriteAttribute(StringTable.GetString2(-231430631), width / mScale);
						WriteAttribute(StringTable.GetString2(-231430419), height / mScale);
					}
					else
					{
						WriteAttribute(StringTable.GetString2(-231430631), width);
						WriteAttribute(StringTable.GetString2(-231430419), height);
					}
					// The image itself is resized to the matrix-scaled size before WriteImage,
					// which then writes the image element from that size.
					image.SetSize(new SizeF(width, height));
					WriteImage(image);
					mWriter.EndEmptyOrFullElement();
				}
				else if (def is PathGradientBrushModel)
				{
					WriteRadialGradient((PathGradientBrushModel)def, key);
				}
				else if (def is string)
				{
					mWriter.WriteRawOrEscaped((string)def, false);
				}
				else
				{
					// Anything not matched above is cast to GradientBrush, which then picks the
					// path, blend or linear writer.
					GradientBrush brush = (GradientBrush)def;

					if (brush.IsPathGradient())
					{
						WritePathPattern(brush, key);
					}
					else if (brush.IsBlendGradient())
					{
						WriteBlendPattern(brush, key);
					}
					else
					{
						WriteLinearGradient(brush, key);
					}
				}
			}
			mWriter.EndEmptyOrFullElement();
		}
	}

	/// <summary>
	/// Writes a unit-sized pattern with one path per frame, each filled from its own gradient, then
	/// writes those gradients after the pattern is closed.
	/// </summary>
	private void WriteBlendPattern(GradientBrush brush, string id)
	{
		SvgPathBuilder builder = new SvgPathBuilder();

		mWriter.StartElement(StringTable.GetString2(-231445777));
		WriteAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458973) + id);
		WriteAttribute(StringTable.GetString2(-231430647), 0f);
		WriteAttribute(StringTable.GetString2(-231430655), 0f);
		WriteAttribute(StringTable.GetString2(-231430631), 1.0f);
		WriteAttribute(StringTable.GetString2(-231430419), 1.0f);
		WriteAttribute(StringTable.GetString2(-231459031), StringTable.GetString2(-231459021));

		// The first loop gives each frame its id; the second loop reads it back, so the two loops
		// must run in this order.
		for (int i = 0; i < brush.GetFrames().Count; i++)
		{
			GradientBrush frame = (GradientBrush)brush.GetFrames()[i];
			mWriter.StartElement(StringTable.GetString2(-231459045));
			string pathData = builder.BuildPath(frame.GetPath(), false);

			WriteAttribute(StringTable.GetString2(-231458834), pathData);
			WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231458823) + mFrameID + StringTable.GetString2(-231417482));

			// The id written into the fill reference and the id stored on the frame must match,
			// because the second loop names its gradient from GetFrameId.
			frame.SetFrameId(mFrameID);
			mFrameID++;
			WriteAttribute(StringTable.GetString2(-231418539), StringTable.GetString2(-231458870));
			mWriter.EndEmptyOrFullElement();
		}
		mWriter.EndEmptyOrFullElement();

		// One linear gradient per frame, running horizontally from 0 to 1 and rotated only when
		// the frame angle is not zero.
		for (int i = 0; i < brush.GetFrames().Count; i++)
		{
			GradientBrush frame = (GradientBrush)brush.GetFrames()[i];
			mWriter.StartElement(StringTable.GetString2(-231458861));
			WriteAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458888) + frame.GetFrameId());
			WriteAttribute(StringTable.GetString2(-231458932), 0.0f);
			WriteAttribute(StringTable.GetString2(-231458939), 0.0f);
			WriteAttribute(StringTable.GetString2(-231458914), 1.0f);
			WriteAttribute(StringTable.GetString2(-231458921), 0.0f);
			if (frame.GetAngle() != 0d)
			{
				// The angle is formatted with the invariant culture so a decimal separator never
				// becomes a comma.
				WriteAttribute(StringTable.GetString2(-231459224), StringTable.GetString2(-231459216) + frame.GetAngle().ToString(CultureInfo.InvariantCulture) + StringTable.GetString2(-231459258));
			}
			// The stops come from the outer brush, so every frame gradient in this pattern gets
			// the same stop list.
			WriteGradientStops(brush);
			mWriter.EndEmptyOrFullElement();
		}
	}

	/// <summary>
	/// Writes one stop per segment, reversed in order and with offsets mirrored, so offsets still
	/// rise through the list; no stops are written when the segments are null.
	/// </summary>
	private void WriteGradientStops(GradientBrush brush)
	{
		if (brush.GetSegments() != null)
		{
			for (int i = 0; i < brush.GetSegments().Length; i++)
			{
				mWriter.StartElement(StringTable.GetString2(-231459242));

				// Reading from the end: segments (0, red) and (1, blue) give a blue stop at offset
				// 0, then a red stop at offset 1.
				UnitValue stop = brush.GetSegments()[brush.GetSegments().Length - i - 1];
				// The alpha check gives 0 for alpha 0 either way; alpha 128 gives about 0.502.
				float opacity = stop.Unit().Alpha() > 0 ? stop.Unit().Alpha() / 255f : 0f;

				WriteAttribute(StringTable.GetString2(-231430500), 1.0f - stop.Amount());
				WriteAttribute(StringTable.GetString2(-231459287), ToColorString(stop.Unit()));
				WriteAttribute(StringTable.GetString2(-231459270), opacity);

				mWriter.EndEmptyOrFullElement();
			}
		}
	}

	/// <summary>
	/// Writes the same pattern and frame-gradient structure as WriteBlendPattern; WriteDefs picks
	/// this method when the brush reports a path gradient.
	/// </summary>
	private void WritePathPattern(GradientBrush brush, string id)
	{
		SvgPathBuilder builder = new SvgPathBuilder();

		mWriter.StartElement(StringTable.GetString2(-231445777));
		WriteAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458973) + id);
		WriteAttribute(StringTable.GetString2(-231430647), 0f);
		WriteAttribute(StringTable.GetString2(-231430655), 0f);
		WriteAttribute(StringTable.GetString2(-231430631), 1.0f);
		WriteAttribute(StringTable.GetString2(-231430419), 1.0f);
		WriteAttribute(StringTable.GetString2(-231459031), StringTable.GetString2(-231459021));

		for (int i = 0; i < brush.GetFrames().Count; i++)
		{
			GradientBrush frame = (GradientBrush)brush.GetFrames()[i];
			mWriter.StartElement(StringTable.GetString2(-231459045));
			string pathData = builder.BuildPath(frame.GetPath(), false);

			WriteAttribute(StringTable.GetString2(-231458834), pathData);
			WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231458823) + mFrameID + StringTable.GetString2(-231417482));

			frame.SetFrameId(mFrameID);
			mFrameID++;
			WriteAttribute(StringTable.GetString2(-231418539), StringTable.GetString2(-231458870));
			mWriter.EndEmptyOrFullElement();
		}
		mWriter.EndEmptyOrFullElement();

		for (int i = 0; i < brush.GetFrames().Count; i++)
		{
			GradientBrush frame = (GradientBrush)brush.GetFrames()[i];
			mWriter.StartElement(StringTable.GetString2(-231458861));
			WriteAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458888) + frame.GetFrameId());
			WriteAttribute(StringTable.GetString2(-231458932), 0.0f);
			WriteAttribute(StringTable.GetString2(-231458939), 0.0f);
			WriteAttribute(StringTable.GetString2(-231458914), 1.0f);
			WriteAttribute(StringTable.GetString2(-231458921), 0.0f);
			if (frame.GetAngle() != 0d)
			{
				WriteAttribute(StringTable.GetString2(-231459224), StringTable.GetString2(-231459216) + frame.GetAngle().ToString(CultureInfo.InvariantCulture) + StringTable.GetString2(-231459258));
			}
			WriteGradientStops(brush);
			mWriter.EndEmptyOrFullElement();
		}
	}

	/// <summary>
	/// Finds the gradient line by rotating the brush bounds about their centre, taking the rotated
	/// box's horizontal midline, and mapping its two ends through the brush matrix.
	/// </summary>
	private void WriteLinearGradient(GradientBrush brush, string id)
	{
		RectangleF bounds = brush.GetBounds();
		PointF[] points = new PointF[2];
		TransformMatrix matrix = brush.GetFillSettings();
		float angle = (float)brush.GetAngle();
		PointF center = new PointF(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
		// RotateAt changes the matrix object returned by GetFillSettings, and that rotated matrix
		// then maps the two end points.
		matrix.RotateAt(angle, center);

		double radians = angle * Math.PI / 180d;
		// Size of the box around the rotated bounds: a 2x1 box at 90 degrees gives width 0*2+1*1=1
		// and height 0*1+1*2=2.
		float width = (float)(bounds.Width * Math.Abs(Math.Cos(radians)) + bounds.Height * Math.Abs(Math.Sin(radians)));
		float height = (float)(bounds.Height * Math.Abs(Math.Cos(radians)) + bounds.Width * Math.Abs(Math.Sin(radians)));
		RectangleF rotated = new RectangleF(center.X - width / 2f, center.Y - height / 2f, width, height);

		// With bounds (0,0,2,1), angle 0 and an identity fill matrix the ends are (0,0.5) and
		// (2,0.5), written after multiplying by 72 as 0,36 and 144,36.
		points[0] = new PointF(rotated.Left, rotated.Top + rotated.Height / 2f);
		points[1] = new PointF(rotated.Right, rotated.Top + rotated.Height / 2f);
		matrix.TransformPoints(points);

		mWriter.StartElement(StringTable.GetString2(-231458861));
		WriteAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458973) + id);
		WriteAttribute(StringTable.GetString2(-231458932), points[0].X * 72f);
		WriteAttribute(StringTable.GetString2(-231458939), points[0].Y * 72f);
		WriteAttribute(StringTable.GetString2(-231458914), points[1].X * 72f);
		WriteAttribute(StringTable.GetString2(-231458921), points[1].Y * 72f);
		WriteAttribute(StringTable.GetString2(-231459323), StringTable.GetString2(-231458980));

		if (brush.GetSegments() != null)
		{
			for (int i = 0; i < brush.GetSegments().Length; i++)
			{
				mWriter.StartElement(StringTable.GetString2(-231459242));
				UnitValue stop = brush.GetSegments()[brush.GetSegments().Length - i - 1];
				float opacity = stop.Unit().Alpha() > 0 ? stop.Unit().Alpha() / 255f : 0f;

				WriteAttribute(StringTable.GetString2(-231430500), 1.0f - stop.Amount());
				WriteAttribute(StringTable.GetString2(-231459287), ToColorString(stop.Unit()));
				WriteAttribute(StringTable.GetString2(-231459270), opacity);
				mWriter.EndEmptyOrFullElement();
			}
		}
		mWriter.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Writes a radial gradient whose centre and radius are picked from the wrap mode; a null model
	/// writes nothing.
	/// </summary>
	private void WriteRadialGradient(PathGradientBrushModel gradient, string id)
	{
		if (gradient == null) return;

		float centerX, centerY, radius;
		int wrapMode = gradient.GetWrapMode2();

		// Wrap modes 3 to 5 give centre 0.5,0.5 and radius 0.73; modes 1 and 2 give centre 1,1 and
		// radius 1.4; any other mode, 0 included, gives centre 0,0 and radius 1.4.
		if ((wrapMode >= 3) && (wrapMode <= 5))
		{
			centerX = 0.5f;
			centerY = 0.5f;
			radius = 0.73f;
		}
		else if ((wrapMode == 1) || (wrapMode == 2))
		{
			centerX = 1f;
			centerY = 1f;
			radius = 1.4f;
		}
		else
		{
			centerX = 0f;
			centerY = 0f;
			radius = 1.4f;
		}

		mWriter.StartElement(StringTable.GetString2(-231459311));
		WriteAttribute(StringTable.GetString2(-231419561), StringTable.GetString2(-231458973) + id);
		WriteAttribute(StringTable.GetString2(-231459074), centerX);
		WriteAttribute(StringTable.GetString2(-231459081), centerY);
		WriteAttribute(StringTable.GetString2(-231459128), radius);
		WriteAttribute(StringTable.GetString2(-231459323), StringTable.GetString2(-231459021));

		if (gradient.GetSegments() != null)
		{
			for (int i = 0; i < gradient.GetSegments().Length; i++)
			{
				mWriter.StartElement(StringTable.GetString2(-231459242));

				// Unlike the linear stops, these keep segment order and use each amount directly
				// as the offset.
				UnitValue stop = gradient.GetSegments()[i];
				float opacity = stop.Unit().Alpha() > 0 ? stop.Unit().Alpha() / 255f : 0f;

				WriteAttribute(StringTable.GetString2(-231430500), stop.Amount());
				WriteAttribute(StringTable.GetString2(-231459287), ToColorString(stop.Unit()));
				WriteAttribute(StringTable.GetString2(-231459270), opacity);

				mWriter.EndEmptyOrFullElement();
			}
		}
		mWriter.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Writes a wrapper holding a clip element with a fresh id and one path built from the
	/// geometry, then returns the id so the caller can reference it.
	/// </summary>
	private string WriteClipPath(ShapeGeometry clip)
	{
		mWriter.StartElement(StringTable.GetString2(-231458968));
		mWriter.StartElement(StringTable.GetString2(-231459136));
		string id = StringTable.GetString2(-231459113) + NextId();
		WriteAttribute(StringTable.GetString2(-231419561), id);
		mWriter.StartElement(StringTable.GetString2(-231459045));
		SvgPathBuilder builder = new SvgPathBuilder();
		// BuildPath gets true here, as in the path-gradient def of Visit(ShapeGeometry), while
		// WritePath and the frame paths pass false.
		string pathData = builder.BuildPath(clip, true);
		WriteAttribute(StringTable.GetString2(-231458834), pathData);
		mWriter.EndEmptyOrFullElement();
		mWriter.EndEmptyOrFullElement();
		mWriter.EndEmptyOrFullElement();
		return id;
	}

	/// <summary>
	/// Opens an optional hyperlink element and a group for the drawing, sets the group's transform,
	/// clip reference and shape id, then writes the shape's name, users and properties as children;
	/// Leave(Drawing2) closes both.
	/// </summary>
	public override void Visit(Drawing2 drawing)
	{
		float[] matrixComponents;
		bool outOfPage = ShapeTests.HasRemoteGeometry(drawing);
		string clipId = string.Empty;

		// The clip is written before the group opens, so it precedes the group instead of being
		// nested in it, and its id is ready for the attribute below.
		if (outOfPage)
		{
			clipId = WriteClipPath(drawing.GetFormat());
		}
		if (drawing.GetHyperlink() != null)
		{
			mWriter.StartElement(StringTable.GetString2(-231471656));
			WriteAttribute(StringTable.GetString2(-231459158), drawing.GetHyperlink().GetAddress());
			// A new-window hyperlink adds two attributes; otherwise only the address is written.
			if (drawing.GetHyperlink().IsNewWindow())
			{
				WriteAttribute(StringTable.GetString2(-231459141), StringTable.GetString2(-231459196));
				WriteAttribute(StringTable.GetString2(-231430575), StringTable.GetString2(-231459170));
			}
		}
		mWriter.StartElement(StringTable.GetString2(-231458574));
		if (drawing.GetDocument() != null || outOfPage)
		{
			if (drawing.GetDocument() != null)
			{
				TransformMatrix matrix = drawing.GetDocument();
				// A lone image with negative height is flipped vertically and shifted by its Y
				// times 72; an image at Y 2 is moved by -144.
				if (drawing.GetShape() == null && drawing.GetItems().Count == 1 && drawing.GetItems()[0] is EmbeddedImage)
				{
					EmbeddedImage image = (EmbeddedImage)drawing.GetItems()[0];
					if (image.GetSize().Height < 0f)
					{
						matrix.Multiply(new TransformMatrix(1f, 0f, 0f, -1f, 0f, 0f));
						matrix.Translate(0f, -image.GetLocation().Y * 72f);
					}
				}

				matrixComponents = matrix.GetElements();

				// Without scale in the matrix, the first drawing sets mScale to the reciprocal of
				// element 0 and scales the matrix by it; element 0 of 0.5 gives mScale 2 and
				// element 0 becomes 1.
				if (!mSO.IsExportScaleInMatrix)
				{
					if (mCanSetScale)
					{
						mScale = 1.0f / matrixComponents[0];
						mScaleY = mScale;
						matrix.Scale(mScale, mScale);
						matrixComponents = matrix.GetElements();
						mCanSetScale = false;
					}
					else
					{
						// Later drawings keep their own linear part and only have their offsets
						// divided by the fixed mScale; offsets 10,20 with mScale 2 become 5,10.
						matrixComponents[4] = matrixComponents[4] / mScale;
						matrixComponents[5] = matrixComponents[5] / mScale;
					}
				}
				else if (mCanSetScale)
				{
					// With scale kept in the matrix, mScale stays 1 and only mScaleY takes the
					// reciprocal, for hatch tile sizing.
					mScaleY = 1.0f / matrixComponents[0];
					mCanSetScale = false;
				}

				string name = StringTable.GetString2(-231418539);
				string format = StringTable.GetString2(-231459181);
				object[] args = new object[] { ToInvariantString(matrixComponents[0]), ToInvariantString(matrixComponents[1]),
												ToInvariantString(matrixComponents[2]), ToInvariantString(matrixComponents[3]),
												ToInvariantString(matrixComponents[4]), ToInvariantString(matrixComponents[5])};
				// All six matrix elements are formatted invariantly into the table format string.
				WriteAttribute(name, string.Format(format, args));
			}
			if (outOfPage)
			{
				WriteAttribute(StringTable.GetString2(-231459511), StringTable.GetString2(-231459495) + clipId + StringTable.GetString2(-231417482));
			}
			if (drawing.GetShape() != null && drawing.GetShape().ID >= 0L)
			{
				// Negative shape ids are skipped; the id goes through the float overload so it
				// gets invariant formatting.
				WriteAttribute(StringTable.GetString2(-231459539), (float)drawing.GetShape().ID);
			}
		}

		// export shape properties, such as NameU
		if (drawing.GetShape() != null)
		{
			// These are child elements of the group, so every group attribute above must be
			// written before this point.
			mWriter.StartElement(StringTable.GetString2(-231439739));
			mWriter.WriteEscapedText(drawing.GetShape().NameU);
			mWriter.EndEmptyOrFullElement();

			WriteUsers(drawing.GetShape());
			WriteProps(drawing.GetShape());
		}
	}

	/// <summary>
	/// Writes the shape's inherited users as child elements, skipping users whose value contains a
	/// table string and replacing another table string in the rest; nothing is written when there
	/// are none.
	/// </summary>
	private void WriteUsers(Aspose.Diagram.Shape shape)
	{
		Aspose.Diagram.UserCollection users = shape.InheritUsers;
		if (users.Count == 0)
			return;

		mWriter.StartElement(StringTable.GetString2(-231459551));

		foreach (Aspose.Diagram.User user in users)
		{
			if (user.Value.Val.IndexOf(StringTable.GetString2(-231465529)) != -1)
				continue;

			mWriter.StartElement(StringTable.GetString2(-231459536));
			WriteAttribute(StringTable.GetString2(-231459575), user.Name);
			string value = user.Value.Val.Replace(StringTable.GetString2(-231433990), StringTable.GetString2(-231459555));
			WriteAttribute(StringTable.GetString2(-231446462), value);
			mWriter.EndEmptyOrFullElement();
		}
		mWriter.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Writes each inherited property with its name, label, type as a number, optional language id
	/// and value; nothing is written when there are none.
	/// </summary>
	private void WriteProps(Aspose.Diagram.Shape shape)
	{
		Aspose.Diagram.PropCollection props = shape.InheritProps;
		if (props.Count == 0)
			return;

		mWriter.StartElement(StringTable.GetString2(-231459567));
		foreach (Aspose.Diagram.Prop prop in props)
		{
			mWriter.StartElement(StringTable.GetString2(-231415116));
			WriteAttribute(StringTable.GetString2(-231459575), prop.Name);
			WriteAttribute(StringTable.GetString2(-231459359), prop.Label.Value);
			WriteAttribute(StringTable.GetString2(-231458647), (float)(int)prop.Type.Value);

			// int.MinValue marks an unset language id, and then the attribute is left out.
			if (prop.LangID.Value != int.MinValue)
				WriteAttribute(StringTable.GetString2(-231459333), (float)prop.LangID.Value);

			WriteAttribute(StringTable.GetString2(-231446462), prop.Value.Val);

			mWriter.EndEmptyOrFullElement();
		}
		mWriter.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Closes the group from Visit(Drawing2), then the hyperlink element when the drawing has one,
	/// mirroring the order they were opened in.
	/// </summary>
	public override void Leave(Drawing2 drawing)
	{
		mWriter.EndEmptyOrFullElement();
		if (drawing.GetHyperlink() != null)
		{
			mWriter.EndEmptyOrFullElement();
		}
	}

	/// <summary>
	/// After one table replacement, each regex match in the text is replaced character by character
	/// with a table string, so a three-character match yields three copies and the length of each
	/// run is kept.
	/// </summary>
	public override void Visit(TextShape textShape)
	{
		string text = textShape.GetText().Replace(StringTable.GetString2(-231418275), StringTable.GetString2(-231438978));
		MatchCollection matches = Regex.Matches(text, StringTable.GetString2(-231459384), RegexOptions.Compiled);

		int position = 0;
		float x = textShape.GetLocation().X;
		string result = string.Empty;
		foreach (Match match in matches)
		{
			// The text before each match is copied unchanged, and position then skips past the
			// match; the tail after the last match is added below.
			result += text.Substring(position, match.Index - position);
			for (int i = 0; i < match.Length; i++)
			{
				result += StringTable.GetString2(-231459368);
			}
			position = match.Index + match.Length;
		}

		result += text.Substring(position);

		WriteText(textShape, x, result);
	}

	/// <summary>
	/// Writes one text element with its position, a shared style class, fill colour, opacity and
	/// optional transform; empty or null text writes nothing.
	/// </summary>
	private void WriteText(TextShape textShape, float x, string text)
	{
		if (text == null || text.Length == 0)
			return;

		mWriter.StartElement(StringTable.GetString2(-231428907));
		// Positions are multiplied by 72 and divided by mScale when scale is not in the matrix; X
		// 1 with mScale 2 gives 36.
		if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
		{
			WriteAttribute(StringTable.GetString2(-231430647), x / mScale * 72f);
			WriteAttribute(StringTable.GetString2(-231430655), textShape.GetLocation().Y / mScale * 72f);
		}
		else
		{
			WriteAttribute(StringTable.GetString2(-231430647), x * 72f);
			WriteAttribute(StringTable.GetString2(-231430655), textShape.GetLocation().Y * 72f);
		}

		TextMeasurer font = textShape.GetTextStyle();
		// The style text is built from font name, size, bold, italic and strikeout, so any
		// difference in these gives a separate class.
		StringBuilder style = new StringBuilder(StringTable.GetString2(-231431283));
		style.Append(font.FontName());
		style.Append(';');

		if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
		{
			style.Append(StringTable.GetString2(-231431254));
			// A font size of 0.125 with mScale 1 is written as 9.
			style.Append(ToInvariantString(font.FontSize() / mScale * 72f));
			style.Append(StringTable.GetString2(-231431237));
		}
		else
		{
			style.Append(StringTable.GetString2(-231431254));
			style.Append(ToInvariantString(font.FontSize() * 72f));
			style.Append(StringTable.GetString2(-231431237));
		}

		if (font.IsBold()) style.Append(StringTable.GetString2(-231459411));
		if (font.IsItalic()) style.Append(StringTable.GetString2(-231459403));
		if (font.IsStrikeout()) style.Append(StringTable.GetString2(-231459426));

		string styleText = style.ToString();

		// The first text with a given style gets a new class name from NextId; later texts reuse
		// it, and WriteStyles emits each rule once.
		if (!mStyles.ContainsKey(styleText))
		{
			mStyles.Add(styleText, StringTable.GetString2(-231424836) + NextId());
		}

		WriteAttribute(StringTable.GetString2(-231471647), (string)mStyles[styleText]);
		WriteAttribute(StringTable.GetString2(-231458842), ToColorString(textShape.GetForeColor()));
		// Fore colour alpha 0 gives 0 and 255 gives 1.
		float opacity = textShape.GetForeColor().Alpha() / 255f;
		WriteAttribute(StringTable.GetString2(-231459718), opacity);
		// The text transform divides only the offsets by mScale, as WriteTransform does.
		if (textShape.GetDocument() != null)
		{
			if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
			{
				WriteTransform(textShape.GetDocument(), mScale);
			}
			else
			{
				WriteTransform(textShape.GetDocument(), 1.0f);
			}
		}
		string fontName = font.FontName();

		// Only when the font name has special characters and the whole text equals one table
		// string is each character mapped into the private character area before writing.
		if (SymbolConverter.ContainsSpecialChars(fontName) && text == StringTable.GetString2(-231459768))
		{
			char[] chars = text.ToCharArray();

			text = string.Empty;
			foreach (char c in chars)
			{
				text += (char)SymbolConverter.ToPrivateArea((int)c);
			}
		}
		mWriter.WriteText(text);

		mWriter.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Draws the source into a new 32-bit ARGB bitmap sized from the bounds, halving both sides
	/// until the size is no longer oversized; the caller owns and disposes the result.
	/// </summary>
	private static Bitmap RenderCropped(Bitmap source, RectangleF bounds, RectangleF sourceRect, GraphicsUnit unit, ImageAttributes attributes, PointF[] destination)
	{
		int width = (int)bounds.Width, height = (int)bounds.Height;

		// Each pass halves both sides with integer division: 10000x6000 becomes 5000x3000, then
		// 2500x1500, until IsOversized is false.
		while (ImageFormatDetector.IsOversized(width, height))
		{
			width /= 2;
			height /= 2;
		}

		Bitmap result = new Bitmap(width, height, PixelFormat.Format32bppArgb);

		// The source resolution is copied only when both values are non-zero.
		if (source.HorizontalResolution != 0.0f && source.VerticalResolution != 0.0f)
			result.SetResolution(source.HorizontalResolution, source.VerticalResolution);

		Graphics graphics = Graphics.FromImage(result);

		graphics.DrawImage(source, destination, sourceRect, unit, attributes);
		graphics.Dispose();

		return result;
	}

	/// <summary>
	/// Opens an image element with the image's location and size, re-encodes the image at the
	/// options' quality, cropping it first when the crop rectangle needs it, and passes the base64
	/// data to WriteImageHref, which closes the element.
	/// </summary>
	private void WriteJpegImage(EmbeddedImage image)
	{
		mWriter.StartElement(StringTable.GetString2(-231428101));

		WriteAttribute(StringTable.GetString2(-231430647), image.GetLocation().X);
		WriteAttribute(StringTable.GetString2(-231430655), image.GetLocation().Y);
		WriteAttribute(StringTable.GetString2(-231430631), image.GetSize().Width);
		WriteAttribute(StringTable.GetString2(-231430419), image.GetSize().Height);

		string data = string.Empty;
		EncoderParameter quality = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)mSO.Quality);
		ImageCodecInfo codec = GetEncoder(StringTable.GetString2(-231459776));
		EncoderParameters parameters = new EncoderParameters(1);
		parameters.Param[0] = quality;
		MemoryStream output = new MemoryStream();

		Bitmap bitmap = (Bitmap)Image.FromStream(new MemoryStream(image.GetImageData()));
		ImageCrop crop = image.GetParent();

		// Re-rendering happens only for a non-zero crop whose vertical span is larger than the
		// image height or negative, or whose horizontal span exceeds the image width; otherwise
		// the decoded bitmap is encoded as it is.
		if ((crop != null) && (!crop.IsZero())
			&& (crop.GetTop() - crop.GetBottom() > image.GetSize().Height || crop.GetTop() - crop.GetBottom() < 0d || crop.GetRight() - crop.GetLeft() > image.GetSize().Width))
		{
			ImageAttributes attributes = null;
			if (image.GetContext() != null)
			{
				// A colour key from the image context makes the colours between its low and high
				// colours transparent while drawing.
				attributes = new ImageAttributes();
				attributes.SetColorKey(image.GetContext().GetLowColor().ToColor(), image.GetContext().GetHighColor().ToColor());
			}

			GraphicsUnit unit = GraphicsUnit.Pixel;
			RectangleF sourceRect = bitmap.GetBounds(ref unit);
			RectangleF bounds = image.GetBounds();
			PointF[] destination = new PointF[]
			{
				new PointF(bounds.Location.X, bounds.Location.Y),
				new PointF(bounds.X + bounds.Width, bounds.Y),
				new PointF(bounds.X, bounds.Y + bounds.Height)
			};

			if (!ImageCrop.IsNullOrZero(crop))
			{
				sourceRect = crop.Crop(sourceRect);
			}
			Bitmap cropped = RenderCropped(bitmap, bounds, sourceRect, unit, attributes, destination);
			cropped.Save(output, codec, parameters);
			cropped.Dispose();
			data = Convert.ToBase64String(output.ToArray());
		}
		else
		{
			bitmap.Save(output, codec, parameters);
			data = Convert.ToBase64String(output.ToArray());
		}
		// The decoded bitmap is disposed on both branches before the href is written.
		bitmap.Dispose();
		WriteImageHref(image, data);
	}

	/// <summary>
	/// Writes the href for an element the caller opened, either a file path after saving the bytes
	/// or a data prefix plus base64, then closes that element.
	/// </summary>
	private void WriteImageHref(EmbeddedImage image, string data)
	{
		string extension;
		string prefix = string.Empty;
		extension = string.Empty;
		switch (image.GetImageType())
		{
			case ImageFormat2.Bmp:
				prefix = StringTable.GetString2(-231459759);
				extension = StringTable.GetString2(-231459786);
				break;
			case ImageFormat2.Jpeg:
				prefix = StringTable.GetString2(-231459832);
				extension = StringTable.GetString2(-231459602);
				break;
			case ImageFormat2.Png:
			// Png and Tiff share one prefix and extension, matching WriteImage, which stores Tiff
			// data as PNG when it can.
			case ImageFormat2.Tiff:
				prefix = StringTable.GetString2(-231459615);
				extension = StringTable.GetString2(-231414093);
				break;
			case ImageFormat2.Gif:
				prefix = StringTable.GetString2(-231459642);
				extension = StringTable.GetString2(-231459669);
				break;
		}

		// The file path is the custom path, or the diagram folder when the custom path is empty,
		// followed by the image number, a table separator and the extension.
		if (mSO.IsSavingImageSeparately)
		{
			string path = string.Empty;
			if (mSO.CustomImagePath.Length > 0)
				path = mSO.CustomImagePath + NextImageId() + StringTable.GetString2(-231416409) + extension;
			else
				path = mDiagram.GetFolderPath() + NextImageId() + StringTable.GetString2(-231416409) + extension;

			// The base64 string is decoded back to bytes only so the file holds the raw image.
			byte[] bytes = Convert.FromBase64String(data);
			FileStream stream = new FileStream(path, FileMode.Create);
			try
			{
				stream.Write(bytes, 0, bytes.Length);
				stream.Flush();
			}
			finally
			{
				// The stream is closed in finally, so a write failure still releases the file.
				stream.Close();
			}

			WriteAttribute(StringTable.GetString2(-231459158), path);
		}
		else
		{
			WriteAttribute(StringTable.GetString2(-231459158), prefix + data);
		}

		// This closes the image element started by WriteJpegImage or WriteImage.
		mWriter.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Dispatches on image type: Jpeg is re-encoded, raster types are embedded from their data, Emf
	/// and Wmf are loaded as a drawing and visited in place, and other types write nothing.
	/// </summary>
	private void WriteImage(EmbeddedImage image)
	{
		switch (image.GetImageType())
		{
			case ImageFormat2.Jpeg:
				WriteJpegImage(image);
				return;
			case ImageFormat2.Png:
			case ImageFormat2.Bmp:
			case ImageFormat2.Gif:
			case ImageFormat2.Tiff:
			{
				float x, y, width, height;
				string clipId = string.Empty;
				ImageCrop crop = image.GetParent();
				// A non-zero crop makes the image clipped by a path built from the uncropped
				// bounds, and the element then takes the clip bounds.
				bool isCropped = crop != null && !crop.IsZero();

				if (isCropped)
				{
					RectangleF bounds = image.GetBounds();

					if (!ImageCrop.IsNullOrZero(image.GetParent()))
					{
						bounds = image.GetParent().Uncrop(bounds);
					}
					clipId = WriteClipPath(new ShapeGeometry(bounds));
				}

				mWriter.StartElement(StringTable.GetString2(-231428101));

				// A negative height moves the top up by that amount: Y 5 with height -2 gives y 3
				// and height 2. Width is handled the same way.
				if (image.GetSize().Height < 0.0f)
				{
					y = image.GetLocation().Y + image.GetSize().Height;
					height = Math.Abs(image.GetSize().Height);
				}
				else
				{
					y = image.GetLocation().Y;
					height = image.GetSize().Height;
				}

				if (image.GetSize().Width < 0.0f)
				{
					x = image.GetLocation().X + image.GetSize().Width;
					width = Math.Abs(image.GetSize().Width);
				}
				else
				{
					x = image.GetLocation().X;
					width = image.GetSize().Width;
				}

				if (isCropped)
				{
					RectangleF clip = image.GetClipBounds();
					x = clip.X;
					y = clip.Y;
					width = clip.Width;
					height = clip.Height;
				}

				WriteAttribute(StringTable.GetString2(-231430647), x);
				WriteAttribute(StringTable.GetString2(-231430655), y);

				if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
				{
					// Only width and height are divided by mScale; x and y are written unscaled.
					WriteAttribute(StringTable.GetString2(-231430631), width / mScale);
					WriteAttribute(StringTable.GetString2(-231430419), height / mScale);
				}
				else
				{
					WriteAttribute(StringTable.GetString2(-231430631), width);
					WriteAttribute(StringTable.GetString2(-231430419), height);
				}

				if (isCropped)
				{
					WriteAttribute(StringTable.GetString2(-231459511), StringTable.GetString2(-231459495) + clipId + StringTable.GetString2(-231417482));
				}

				// The bitmap is decoded only to convert Tiff data to PNG; for other types it is
				// decoded and disposed without changing the data.
				Bitmap bitmap = null;
				try
				{
					bitmap = (Bitmap)Image.FromStream(new MemoryStream(image.GetImageData()));

					if (image.GetImageType() == ImageFormat2.Tiff)
					{
						using (MemoryStream png = new MemoryStream())
						{
							bitmap.Save(png, ImageFormat.Png);
							image.SetImageData(png.ToArray());
						}
					}
				}
				catch (Exception)
				{
					MemoryStream wmf = new MemoryStream(ImageFormatDetector.ReadWmfWithHeader(image.GetImageData()));
					try
					{
						bitmap = (Bitmap)Image.FromStream(wmf);

						if (image.GetImageType() == ImageFormat2.Tiff)
						{
							using (MemoryStream png = new MemoryStream())
							{
								bitmap.Save(png, ImageFormat.Png);
								image.SetImageData(png.ToArray());
							}
						}
					}
					catch (Exception)
					{ }
				}

				if (bitmap != null)
					bitmap.Dispose();

				// Reads the image data after any conversion, so Tiff input is embedded as PNG
				// bytes when the conversion succeeded.
				string data = Convert.ToBase64String(image.GetImageData());

				WriteImageHref(image, data);
				return;
			}
			case ImageFormat2.Emf:
			case ImageFormat2.Wmf:
				try
				{
					// The metafile becomes a Drawing2 and this visitor applies to it, so its
					// elements are written at the current position; any failure leaves the image
					// out.
					Drawing2 drawing = DrawingLoader.LoadDrawing(image, mSO.EmfRenderSetting == Aspose.Diagram.EmfRenderSetting.EmfPlusPrefer);
					drawing.Apply(this);
				}
				catch (Exception)
				{ }
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Returns the first installed encoder whose MIME type matches exactly, or null when none does.
	/// </summary>
	private ImageCodecInfo GetEncoder(string mimeType)
	{
		ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
		for (int i = 0; i < encoders.Length; i++)
		{
			if (encoders[i].MimeType == mimeType)
			{
				return encoders[i];
			}
		}
		return null;
	}

	/// <summary>
	/// An image node writes its element directly without a matching Leave, because WriteImageHref
	/// closes it.
	/// </summary>
	public override void Visit(EmbeddedImage image)
	{
		WriteImage(image);
	}

	/// <summary>
	/// Builds the hatch pattern image and registers it as a tiled pattern fill whose size is scaled
	/// by mScaleY.
	/// </summary>
	private void WriteHatchFill(HatchBrushInfo hatch)
	{
		byte[] pattern = HatchPatterns.GetPatternBytes(hatch);
		ShapeBounds info = ImageFormatDetector.GetImageInfo(pattern);

		// An 8x8 pattern with mScaleY 2 is registered as 16x16.
		RectangleF bounds = new RectangleF(0, 0, info.GetWidth() * mScaleY, info.GetHeight() * mScaleY);

		WritePatternImage(pattern, bounds, WrapMode.Tile, null);
	}

	/// <summary>
	/// Renders the texture to bytes and registers it as a pattern fill with the texture's wrap mode
	/// and matrix; if reading the image info fails, no fill attribute is written.
	/// </summary>
	private void WriteTextureFill(TextureBrushSettings texture)
	{
		using (PixelImage image = new PixelImage(texture))
		{
			byte[] data = ImageBytes.ToBytes(image);

			try
			{
				ShapeBounds info = ImageFormatDetector.GetImageInfo(data);
				RectangleF bounds = new RectangleF(0, 0, info.GetWidth(), info.GetHeight());
				Matrix matrix = MatrixFormatter.ToMatrix(texture.GetFillSettings());
				WritePatternImage(data, bounds, texture.GetWrapMode(), matrix);
			}
			catch (Exception)
			{ }
		}
	}

	/// <summary>
	/// Registers an image as a pattern definition and writes a fill attribute that references it by
	/// id; the pattern markup itself comes later in WriteDefs.
	/// </summary>
	internal void WritePatternImage(byte[] data, RectangleF bounds, WrapMode wrapMode, Matrix matrix)
	{
		EmbeddedImage image = new EmbeddedImage(bounds.Location, bounds.Size, data);
		ShapeDefinition definition = new ShapeDefinition();
		definition.SetImage(image);
		definition.SetMatrix(matrix);

		// Without a matrix, patterns are looked up by the byte array itself.
		if (matrix == null)
		{
			long id = 0;
			// Hashtable keys that are byte arrays compare by reference, so only the same array
			// instance is found again, not an equal copy.
			ShapeDefinition existing = (ShapeDefinition)mPatterns[data];
			if (existing == null)
			{
				definition.SetId(NextId());
				mPatterns[data] = definition;
				id = definition.GetId();
			}
			else
			{
				// A repeat of the same array gets a fresh id and its own defs entry rather than
				// the stored definition's id.
				id = NextId();
			}

			mDefs[id.ToString()] = definition;
			WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231459650) + id + StringTable.GetString2(-231417482));
		}
		else
		{
			// With a matrix, patterns sharing a definition key share one id; the defs entry for
			// that id is replaced by the latest definition.
			string key = definition.GetKey();
			ShapeDefinition shared = (ShapeDefinition)mPatterns[key];
			if (shared == null)
			{
				definition.SetId(NextId());
				mPatterns[key] = definition;
				shared = definition;
			}

			mDefs[shared.GetId().ToString()] = definition;
			WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231459650) + shared.GetId() + StringTable.GetString2(-231417482));
		}
	}

	/// <summary>
	/// Writes one element for the geometry, rect, ellipse or path, then adds stroke, fill, opacity
	/// and transform attributes to it; Leave(ShapeGeometry) closes it. A simple path gradient is
	/// first written as raw markup of filled triangles.
	/// </summary>
	public override void Visit(ShapeGeometry geometry)
	{
		bool gradientWritten = false;
		object fill = geometry.GetGeometryTarget();

		if (fill != null && fill is PathGradientBrushModel)
		{
			PathGradientBrushModel gradient = (PathGradientBrushModel)fill;
			PointF center = gradient.GetCenter();
			ShapeGeometry blendPath = gradient.GetColorBlend();
			ArrayList items = blendPath.GetItems();

			// The triangle approach is used only when the colour blend is one path made of one
			// point list; other path gradients fall through to a radial gradient in mDefs.
			if (items.Count == 1 && items[0] is GeometryPath)
			{
				long id = NextId();
				GeometryPath path = (GeometryPath)items[0];

				if (path.GetItems().Count == 1 && path.GetItems()[0] is PointPath)
				{
					PointPath pointPath = (PointPath)path.GetItems()[0];
					ArrayList points = pointPath.GetPoints();

					// This def is raw markup keyed by a table prefix plus the id, holding the
					// geometry's path data, and WriteDefs writes it unescaped.
					StringBuilder sb = new StringBuilder(StringTable.GetString2(-231459703));
					sb.Append(id);
					sb.Append(StringTable.GetString2(-231430752));
					SvgPathBuilder builder = new SvgPathBuilder(mCanSetScale, mScale);
					string pathData = builder.BuildPath(geometry, true);
					sb.Append(StringTable.GetString2(-231459985));
					sb.Append(pathData);
					sb.Append(StringTable.GetString2(-231459969));
					mDefs[StringTable.GetString2(-231460028) + id] = sb.ToString();
					sb.Remove(0, sb.Length);

					// The stop text is built once and reused by every triangle's gradient.
					GradientBrush stops = (GradientBrush)(object)gradient.GetTransform();
					for (int i = 0; i < stops.GetSegments().Length; i++)
					{
						UnitValue stop = stops.GetSegments()[i];
						float opacity = stop.Unit().Alpha() > 0 ? stop.Unit().Alpha() / 255f : 0f;

						sb.Append(StringTable.GetString2(-231460012));
						sb.Append(ToInvariantString(stop.Amount()));
						sb.Append(StringTable.GetString2(-231460063));
						sb.Append(ToColorString(stop.Unit()));
						sb.Append(StringTable.GetString2(-231460082));
						sb.Append(ToInvariantString(opacity));
						sb.Append(StringTable.GetString2(-231460075));
					}
					string stopsText = sb.ToString();

					StringBuilder group = new StringBuilder(StringTable.GetString2(-231459857));
					group.Append(id);
					group.Append(StringTable.GetString2(-231459894));

					// Each pair of consecutive points forms a triangle with the centre; n points
					// give n-1 triangles, and the last point is not joined back to the first.
					for (int v = 0; v < points.Count - 1; v++)
					{
						PointF p1 = (PointF)points[v];
						PointF p2 = (PointF)points[v + 1];
						// Twice the signed triangle area: p1 (0,0), p2 (1,0) and centre (0,1) give
						// 1, so that triangle is written; areas of 1e-05 or less, including
						// negative ones, are skipped.
						float area = p1.X * p2.Y + p2.X * center.Y + center.X * p1.Y - p1.X * center.Y - p2.X * p1.Y - center.X * p2.Y;

						if (area > 1e-05)
						{
							id = NextId();

							float x1 = 0f, y1, x2 = 0f, y2, swap;
							// Division by zero in float gives infinity or NaN, which the next test
							// catches.
							float slope = (p2.X - p1.X) / (p1.Y - p2.Y);
							float side = (center.X - p1.X) / (p2.X - p1.X) - (center.Y - p1.Y) / (p2.Y - p1.Y);

							// A horizontal edge such as (0,0) to (1,0) has infinite slope and gets
							// the vector 0,0 to 1,0; slopes above 1 use 1/slope and 1, others use
							// 1 and the slope.
							if (float.IsNaN(slope) || float.IsInfinity(slope))
							{
								x2 = 1.0f;
								y1 = 0.0f;
								y2 = 0.0f;
							}
							else if (slope > 1f)
							{
								y1 = 1f / slope;
								y2 = 1f;
							}
							else
							{
								y1 = 1f;
								y2 = slope;
							}

							// When the centre lies on the positive side of the edge by this
							// measure, the x and y values of both ends are swapped.
							if (side > 0f)
							{
								swap = x1;
								x1 = y1;
								y1 = swap;
								swap = x2;
								x2 = y2;
								y2 = swap;
							}

							sb.Remove(0, sb.Length);
							sb.Append(StringTable.GetString2(-231459910));
							sb.Append(id);
							sb.Append('_');
							sb.Append(v);
							sb.Append(StringTable.GetString2(-231459939));
							sb.Append(ValueFormatter.FormatFloatRound(x1));
							sb.Append(StringTable.GetString2(-231459950));
							sb.Append(ValueFormatter.FormatFloatRound(y1));
							sb.Append(StringTable.GetString2(-231460249));
							sb.Append(ValueFormatter.FormatFloatRound(x2));
							sb.Append(StringTable.GetString2(-231460236));
							sb.Append(ValueFormatter.FormatFloatRound(y2));
							sb.Append(StringTable.GetString2(-231430752));
							sb.Append(stopsText);
							sb.Append(StringTable.GetString2(-231460279));
							// Keys join the id and edge index with a table separator, so each
							// triangle gradient is distinct.
							mDefs[id + StringTable.GetString2(-231469952) + v] = sb.ToString();

							// Each triangle path runs p1, p2, centre and is filled from the
							// gradient named with the same id and edge index.
							group.Append(StringTable.GetString2(-231460271));
							group.Append(ValueFormatter.FormatFloatRound(p1.X));
							group.Append(' ');
							group.Append(ValueFormatter.FormatFloatRound(p1.Y));
							group.Append(StringTable.GetString2(-231417499));
							group.Append(ValueFormatter.FormatFloatRound(p2.X));
							group.Append(' ');
							group.Append(ValueFormatter.FormatFloatRound(p2.Y));
							group.Append(StringTable.GetString2(-231417499));
							group.Append(ValueFormatter.FormatFloatRound(center.X));
							group.Append(' ');
							group.Append(ValueFormatter.FormatFloatRound(center.Y));
							group.Append(StringTable.GetString2(-231460295));
							group.Append(id);
							group.Append('_');
							group.Append(v);
							group.Append(StringTable.GetString2(-231460347));
						}
					}

					// The closed group is written raw right away, before the shape element itself.
					group.Append(StringTable.GetString2(-231460327));
					mWriter.WriteRawOrEscaped(group.ToString(), false);

					gradientWritten = true;
				}
			}
		}

		// With rect export on and a filled geometry, a rectangle is written from the bounds; only
		// width and height are divided by mScale.
		if (mSO.ExportElementAsRectTag && geometry.IsFilled())
		{
			mWriter.StartElement(StringTable.GetString2(-231460116));
			mWriter.WriteAttribute(StringTable.GetString2(-231430647), geometry.GetBounds().X);
			mWriter.WriteAttribute(StringTable.GetString2(-231430655), geometry.GetBounds().Y);

			if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
			{
				mWriter.WriteAttribute(StringTable.GetString2(-231430631), geometry.GetBounds().Width / mScale);
				mWriter.WriteAttribute(StringTable.GetString2(-231430419), geometry.GetBounds().Height / mScale);
			}
			else
			{
				mWriter.WriteAttribute(StringTable.GetString2(-231430631), geometry.GetBounds().Width);
				mWriter.WriteAttribute(StringTable.GetString2(-231430419), geometry.GetBounds().Height);
			}

			// These two attributes are written only when non-zero, with the same names the ellipse
			// branch uses for its radii.
			if (geometry.GetStrokeWidth() != 0f)
				mWriter.WriteAttribute(StringTable.GetString2(-231460121), geometry.GetStrokeWidth());
			if (geometry.GetScale() != 0f)
				mWriter.WriteAttribute(StringTable.GetString2(-231460104), geometry.GetScale());
		}
		else if (geometry.IsLocked() && geometry.GetItems().Count == 1)
		{
			// A locked geometry with one item is written as an ellipse centred at its X,Y, with
			// radii from the distances of A,B and C,D to the centre.
			PointF center = new PointF((float)geometry.GetEllipse().X.Value, (float)geometry.GetEllipse().Y.Value);

			PointF majorPoint = new PointF((float)geometry.GetEllipse().A.Value, (float)geometry.GetEllipse().B.Value);

			PointF minorPoint = new PointF((float)geometry.GetEllipse().C.Value, (float)geometry.GetEllipse().D.Value);

			// Centre (1,1) and major point (3,1) give radius 2, written as 144 after the 72
			// factor.
			float radiusX = Distance(majorPoint, center);
			float radiusY = Distance(minorPoint, center);

			mWriter.StartElement(StringTable.GetString2(-231429148));
			if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
			{
				mWriter.WriteAttribute(StringTable.GetString2(-231459074), geometry.GetEllipse().X.Value * 72d / mScale);
				mWriter.WriteAttribute(StringTable.GetString2(-231459081), geometry.GetEllipse().Y.Value * 72d / mScale);
				mWriter.WriteAttribute(StringTable.GetString2(-231460121), radiusX * 72f / mScale);
				mWriter.WriteAttribute(StringTable.GetString2(-231460104), radiusY * 72f / mScale);
			}
			else
			{
				mWriter.WriteAttribute(StringTable.GetString2(-231459074), geometry.GetEllipse().X.Value * 72d);
				mWriter.WriteAttribute(StringTable.GetString2(-231459081), geometry.GetEllipse().Y.Value * 72d);
				mWriter.WriteAttribute(StringTable.GetString2(-231460121), radiusX * 72f);
				mWriter.WriteAttribute(StringTable.GetString2(-231460104), radiusY * 72f);
			}
		}
		else
		{
			// Any other geometry becomes a path element that stays open for the attributes below.
			WritePath(geometry);
		}

		// Both opacities start at 1 and change only for solid colours whose alpha is below 255.
		float strokeOpacity = 1f;
		float fillOpacity = 1f;

		var pen = geometry.GetOwner3();
		if (pen != null)
		{
			object strokeBrush = pen.GetBrush();
			if (strokeBrush is SolidFillShape)
			{
				ArgbColor color = ((SolidFillShape)strokeBrush).GetShape();
				WriteAttribute(StringTable.GetString2(-231460111), StringTable.GetString2(-231446444) + ValueFormatter.FormatIntStyleThree(color.Red2())
					+ ValueFormatter.FormatIntStyleThree(color.Green2()) + ValueFormatter.FormatIntStyleThree(color.Blue2()));
				// Alpha runs from 0 to 255. Only an alpha of exactly 255 leaves opacity at 1.
				if (color.Alpha() != 255)
				{
					strokeOpacity = color.Alpha() / 255f;
				}
			}
			else if (strokeBrush is TextureBrushSettings)
			{
				// A texture stroke is passed to WriteTextureFill, which writes its pattern
				// reference as a fill attribute.
				WriteTextureFill((TextureBrushSettings)strokeBrush);
			}
			if (!mSO.IsExportScaleInMatrix)
			{
				// Width 0.01 with unit scale 1 and mScale 1 gives 0.72; with mScale 2 it gives
				// 0.36.
				WriteAttribute(StringTable.GetString2(-231460154), pen.GetWidth() / (pen.GetUnitScale() * mScale) * 72f);
			}
			else
			{
				WriteAttribute(StringTable.GetString2(-231460154), pen.GetWidth() / pen.GetUnitScale() * 72f);
			}
			// Only square and round caps write an attribute; other caps leave it out.
			switch (pen.GetLineCap())
			{
				case LineCap.Square:
					WriteAttribute(StringTable.GetString2(-231460143), StringTable.GetString2(-231449687));
					break;
				case LineCap.Round:
					WriteAttribute(StringTable.GetString2(-231460143), StringTable.GetString2(-231447235));
					break;
			}
			if (pen.GetLineJoin() == LineJoin.Round)
			{
				WriteAttribute(StringTable.GetString2(-231460162), StringTable.GetString2(-231447235));
			}
			// Dash lengths go through FormatMatrix, so they are divided by mScale in the same
			// cases as sizes.
			if (pen.GetDashPattern().Length > 0)
			{
				WriteAttribute(StringTable.GetString2(-231460220), FormatMatrix(pen.GetDashPattern()));
			}
		}
		else
		{
			// Without a pen, stroke takes the same table value as a missing fill and width 0.
			WriteAttribute(StringTable.GetString2(-231460111), StringTable.GetString2(-231427594));
			WriteAttribute(StringTable.GetString2(-231460154), 0f);
		}

		if (fill != null)
		{
			if (fill is SolidFillShape)
			{
				ArgbColor color = ((SolidFillShape)fill).GetShape();
				WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231446444) + ValueFormatter.FormatIntStyleThree(color.Red2())
					+ ValueFormatter.FormatIntStyleThree(color.Green2()) + ValueFormatter.FormatIntStyleThree(color.Blue2()));

				if (color.Alpha() != 255)
				{
					fillOpacity = color.Alpha() / 255f;
				}

				// Only winding and alternate fill modes write a fill rule; any other value writes
				// none.
				switch (geometry.GetFillMode())
				{
					case FillMode.Winding:
						WriteAttribute(StringTable.GetString2(-231460205), StringTable.GetString2(-231460484));
						break;
					case FillMode.Alternate:
						WriteAttribute(StringTable.GetString2(-231460205), StringTable.GetString2(-231460494));
						break;
				}
			}
			else if (fill is GradientBrush)
			{
				// Linear, blend and path gradient brushes get a fresh id and are written later by
				// WriteDefs.
				long id = NextId();
				mDefs[id.ToString()] = fill;
				WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231459650) + id + StringTable.GetString2(-231417482));
			}
			else if (fill is PathGradientBrushModel)
			{
				// When the triangles already painted the gradient, the shape itself gets the same
				// fill value as a missing fill, so it does not cover them.
				if (gradientWritten)
				{
					WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231427594));
				}
				else
				{
					long id = NextId();
					mDefs[id.ToString()] = fill;
					WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231459650) + id + StringTable.GetString2(-231417482));
				}
			}
			else if (fill is HatchBrushInfo)
			{
				WriteHatchFill((HatchBrushInfo)fill);
			}
			else if (fill is TextureBrushSettings)
			{
				WriteTextureFill((TextureBrushSettings)fill);
			}
		}
		else
		{
			WriteAttribute(StringTable.GetString2(-231458842), StringTable.GetString2(-231427594));
		}

		// Equal opacities below 1 go into one combined attribute; alpha 128 on both gives one
		// 0.50196. Otherwise stroke and fill opacity are written separately, each only when below
		// 1.
		if (strokeOpacity == fillOpacity && fillOpacity != 1f)
		{
			WriteAttribute(StringTable.GetString2(-231459718), ToInvariantString(fillOpacity));
		}
		else
		{
			if (strokeOpacity != 1f)
			{
				WriteAttribute(StringTable.GetString2(-231460544), ToInvariantString(strokeOpacity));
			}
			if (fillOpacity != 1f)
			{
				WriteAttribute(StringTable.GetString2(-231460563), ToInvariantString(fillOpacity));
			}
		}
		if (geometry.GetDocument() != null)
		{
			if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
			{
				// The early return keeps the unscaled transform from being written a second time.
				WriteTransform(geometry.GetDocument(), mScale);
				return;
			}
			WriteTransform(geometry.GetDocument(), 1.0f);
		}
	}

	/// <summary>
	/// Writes the matrix as a transform, dividing only the two offsets: elements 1,0,0,1,10,20 with
	/// divisor 2 give offsets 5 and 10.
	/// </summary>
	private void WriteTransform(TransformMatrix matrix, float divisor)
	{
		float[] elements = matrix.GetElements();
		string name = StringTable.GetString2(-231418539);
		string format = StringTable.GetString2(-231459181);
		object[] args = new object[] { ToInvariantString(elements[0]), ToInvariantString(elements[1]), ToInvariantString(elements[2]), ToInvariantString(elements[3]),
										 ToInvariantString(elements[4] / divisor), ToInvariantString(elements[5] / divisor)};

		WriteAttribute(name, string.Format(format, args));
	}

	/// <summary>
	/// Closes the one rect, ellipse or path element that Visit(ShapeGeometry) left open.
	/// </summary>
	public override void Leave(ShapeGeometry geometry)
	{
		mWriter.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Formats floats with the invariant culture so a comma never appears as the decimal mark.
	/// </summary>
	private void WriteAttribute(string name, float value)
	{
		mWriter.WriteNonEmptyAttribute(name, ToInvariantString(value));
	}

	/// <summary>
	/// Starts the path element and writes its data without closing it; Leave(ShapeGeometry) closes
	/// it.
	/// </summary>
	private void WritePath(ShapeGeometry geometry)
	{
		mWriter.StartElement(StringTable.GetString2(-231459045));
		SvgPathBuilder builder = new SvgPathBuilder(mCanSetScale, mScale);
		string pathData = builder.BuildPath(geometry, false);

		WriteAttribute(StringTable.GetString2(-231458834), pathData);
	}

	private void WriteAttribute(string name, string value)
	{
		mWriter.WriteNonEmptyAttribute(name, value);
	}

	/// <summary>
	/// Plain Euclidean distance between the two points.
	/// </summary>
	private float Distance(PointF from, PointF to)
	{
		return (float)Math.Sqrt((to.X - from.X) * (to.X - from.X) + (to.Y - from.Y) * (to.Y - from.Y));
	}

	/// <summary>
	/// Builds a colour string from a table prefix and the formatted red, green and blue parts;
	/// alpha is not included and is written as a separate opacity.
	/// </summary>
	private static string ToColorString(ArgbColor color)
	{
		string result = StringTable.GetString2(-231446444);
		result += ValueFormatter.FormatIntStyleThree(color.Red2());
		result += ValueFormatter.FormatIntStyleThree(color.Green2());
		result += ValueFormatter.FormatIntStyleThree(color.Blue2());

		return result;
	}

	private static string ToInvariantString(float value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Joins the values with single spaces after dividing by mScale when scale is not in the
	/// matrix: 4 and 2 with mScale 2 give two formatted coordinates, 2 and 1.
	/// </summary>
	internal string FormatMatrix(float[] values)
	{
		StringBuilder sb = new StringBuilder();
		float divisor = 1f;

		if (!mSO.IsExportScaleInMatrix && mScale != 1.0f)
			divisor = mScale;

		for (int i = 0; i < values.Length; i++)
		{
			sb.Append(FormatCoordinate(values[i] / divisor));
			if (i < values.Length - 1)
				sb.Append(' ');
		}

		return sb.ToString();
	}

	/// <summary>
	/// Formats both coordinates with FormatCoordinate into the table format string.
	/// </summary>
	internal static string FormatPoint(PointF point)
	{
		return string.Format(StringTable.GetString2(-231460552), FormatCoordinate(point.X), FormatCoordinate(point.Y));
	}

	/// <summary>
	/// Converts to double first, then formats with a table format string in the invariant culture.
	/// </summary>
	public static string FormatCoordinate(float value)
	{
		return ((double)value).ToString(StringTable.GetString2(-231460594), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Post-increment: returns the current value, so the first id is 0.
	/// </summary>
	private long NextId()
	{
		return mIdCounter++;
	}

	/// <summary>
	/// Post-increment: the first saved image is numbered 0.
	/// </summary>
	private long NextImageId()
	{
		return mImageCounter++;
	}
}
