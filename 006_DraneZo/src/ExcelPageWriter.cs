/*
 * Turns rendered pages into workbook content and then writes that content in a spreadsheet format.
 * For each page, SetPageSize must run first: it creates the PathRecorder, and every Add and Write
 * call uses that recorder. After SetPageSize come the text, shape and image calls, then
 * CommitSheet, which passes the recorder to the workbook, and FinishSheet, which clears its items.
 * Save2 converts ExcelSaveOptions into RenderOptions4 and writes the result either as archive
 * entries or as a single raw buffer, chosen by the mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using DraneZo;
using Image = System.Drawing.Image;

internal sealed class ExcelPageWriter
{
	/// <summary>
	/// Lives as long as the writer and collects the content of every committed page.
	/// </summary>
	private DebugFlags workbook = new DebugFlags();
	/// <summary>
	/// Null until SetPageSize runs. Each SetPageSize call replaces it with a recorder sized to the
	/// new page.
	/// </summary>
	private PathRecorder recorder;

	/// <summary>
	/// The options are ignored here; they are only read later, in Save2.
	/// </summary>
	public ExcelPageWriter(ExcelSaveOptions options)
	{}

	public DebugFlags GetWorkbook()
	{
		return workbook;
	}

	public void SetPageSize(ResizableBox box)
	{
		recorder = new PathRecorder(box.GetWidth(), box.GetHeight());
	}

	public void CommitSheet()
	{
		workbook.__nf9c200a1c5f7060ff947cd67(this.recorder);
	}

	public void AddTextRegion(String text, RectangleF bounds, TextElement element, bool hidden, String fontName)
	{
		// The bounds are passed as left, top, right, bottom, followed by values read from the
		// element and the font name.
		Token3 token = new Token3(text, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom, element.cifh().biih().crxg(), element.cifi().gpeo(), fontName);
		token.Scale = element.cifh().biiq();
		token.eoop = element.cifh().biir();
		token.IsHidden = hidden;
		recorder.AddSegment(token);
	}

	public void WriteShape(PathElement path)
	{
		if (path != null)
		{
			// A null path still reaches GetOrCreateItems, as null, instead of being skipped.
			recorder.GetOrCreateItems(this.BuildShape(path));
		}
		else
		{
			recorder.GetOrCreateItems(null);
		}
	}

	public void FinishSheet()
	{
		recorder.ClearItems();
	}

	public NodeState2 BuildShape(PathElement path)
	{
		var shape = new NodeState2();
		// Only winding fill sets ctev. Any other fill mode leaves ctev unset.
		if (path.bulj() == FillMode.Winding)
		{
			shape.ctev = StringTable5.Lookup(-844303919);
		}

		// A fill colour is written only when the fill exists and its evpl() is 0, and then it is
		// cast to ContextBinding. Any other fill writes no colour.
		if (path.__n23568f38f78e8f4c538db4ad() != null && path.__n23568f38f78e8f4c538db4ad().evpl() == 0)
		{
			var fillColor = ((ContextBinding)path.__n23568f38f78e8f4c538db4ad()).GetSource();
			shape.WriteInt(fillColor.gpeo());
		}

		if (path.__n58e5c020d12bff3e0e512c0a() != null)
		{
			var pen = path.__n58e5c020d12bff3e0e512c0a();
			// The stroke follows the same rule as the fill and also records the pen width.
			if (pen.GetSource() != null && pen.GetSource().evpl() == 0)
			{
				var strokeColor = ((ContextBinding)pen.GetSource()).GetSource();
				shape.WriteDouble(strokeColor.gpeo(), pen.GetWidth());
			}
		}

		for (var i = 0; i < path.__n64eb089132e564ee1e3fe61e(); i++)
		{
			// Every child of the path becomes a group, appended to ctes in child order.
			var builder = path[i] as PathBuilder7;
			shape.ctes.evjk(this.BuildGroup(builder));
		}

		return shape;
	}

	public void AddShapeRow(PathElement path)
	{
		recorder.AddItem(BuildShape(path));
	}

	private byte[] ToPng(ImageElement5 image)
	{
		byte[] bytes;
		using (var stream = new MemoryStream())
		{
			image.GetImage().Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			bytes = stream.ToArray();
		}

		return bytes;
	}

	public void WriteImage(ImageElement5 image, String format)
	{
		GroupElement2 group = (GroupElement2)image.ctbk();
		BufferedMemoryStream stream = new BufferedMemoryStream();
		byte[] bytes;
		// An image whose raw format is MemoryBmp is re-encoded to PNG, and the format string is
		// replaced to match. Any other image passes its stored bytes through with the caller's
		// format.
		if (image.GetImage().RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp))
		{
			bytes = this.ToPng(image);
			format = StringTable5.Lookup(-844749156);
		}
		else
		{
			bytes = image.GetBytes();
		}

		for (var i = 0; i < bytes.Length; i++)
		{
			stream.WriteByte(bytes[i]);
		}

		// The placement values taken from the group's __n62113db0f464700548065f01 result go to the
		// recorder together with the buffered bytes and the format.
		recorder.__n8dcf2ebc63a9ac8cebe6e049(stream.GetBuffer(),
			group.__n62113db0f464700548065f01().ceyv(), group.__n62113db0f464700548065f01().ceyw(), format,
			group.__n62113db0f464700548065f01().ceyr(), group.__n62113db0f464700548065f01().ceyu());
	}

	public BoundedItem BuildGroup(PathBuilder7 builder)
	{
		var item = new BoundedItem();
		item.bvfm = builder.ggpz();
		for (var i = 0; i < builder.__n64eb089132e564ee1e3fe61e(); i++)
		{
			// Only BitmapElement and QuadShape children add anything; every other child type is
			// skipped.
			if (builder[i] is BitmapElement)
			{
				item.bvfo.evjk(this.BuildTextShape(builder[i] as BitmapElement));
			}
			else if (builder[i] is QuadShape)
			{
				item.bvfp.evjk(this.BuildLineShape(builder[i] as QuadShape));
			}
		}

		return item;
	}


	public AnchorGroup BuildTextShape(BitmapElement element)
	{
		var group = new AnchorGroup();
		// The colour comes from crsw(). Each point becomes an Anchor, kept in the original order.
		group.ggsp = new ColorSpec(null, element.crsw().gpeo());
		foreach (PointF point in element.crsv())
		{
			group.ggso.evjk(new Anchor(point.X, point.Y));
		}

		return group;
	}

	public PropertyHolderB BuildLineShape(QuadShape shape)
	{
		// Four anchors are taken from the shape: start, two control points and end.
		PropertyHolderB line = new PropertyHolderB
		{
			dgit = new ColorSpec(null, shape.GetStyle().gpeo()),
			dgip = new Anchor(shape.GetShape().GetStart().X, shape.GetShape().GetStart().Y),
			ControlPointA = new Anchor(shape.GetShape().GetControl1().X, shape.GetShape().GetControl1().Y),
			dgir = new Anchor(shape.GetShape().GetControl2().X, shape.GetShape().GetControl2().Y),
			dgis = new Anchor(shape.GetShape().GetEnd().X, shape.GetShape().GetEnd().Y)
		};
		return line;
	}

	public void Save2(ExcelSaveOptions options, Stream output)
	{
		RenderOptions4 renderOptions = CreateOptions(options);
		// dsma, dsmb, dsme and dsmc go down the archive path, and every other mode is written raw.
		// For example, XLSM maps to dsmb and is archived, while CSV maps to dsmd and is written
		// raw.
		if (renderOptions.mode == CompareOptions2.dsma || renderOptions.mode == CompareOptions2.dsmb || renderOptions.mode == CompareOptions2.dsme || renderOptions.mode == CompareOptions2.dsmc)
		{
			SaveArchive(renderOptions, output);
		}
		else
		{
			SaveRaw(renderOptions, output);
		}
	}

	private void SaveArchive(RenderOptions4 options, Stream output)
	{
		var entries = workbook.__n84257985cec24fc247d501ae(options);
		var archive = new ItemSequence();
		for (var i = 0; i < entries.GetCount(); i++)
		{
			var entry = entries.GetEntry(i);
			// Entries with a null gnol are left out of the archive.
			if (entry.gnol != null)
			{
				var buffer = entry.gnon;
				// Only the first length bytes of gnon are copied into an array of exactly that
				// size.
				var bytes = new byte[buffer.length];
				for (var j = 0; j < buffer.length; j++)
				{
					bytes[j] = buffer.data[j];
				}

				archive.gbxw(entry.gnol, entry.gnom, bytes);
			}
		}

		try
		{
			archive.gcaa(output);
		}
		finally
		{
			archive.Dispose();
		}
	}

	private void SaveRaw(RenderOptions4 options, Stream output)
	{
		ByteBuffer5 buffer = workbook.__nc3acbea9639e741edfaf1936(options);
		// Only the first length bytes of the buffer are written to the output.
		for (var i = 0; i < buffer.length; i++)
		{
			output.WriteByte(buffer.data[i]);
		}
	}

	private static RenderOptions4 CreateOptions(ExcelSaveOptions options)
	{
		RenderOptions4 result = new RenderOptions4();
		// With null options the mode is dsme, which takes the archive path, and the three flags
		// keep their defaults.
		if (options == null)
		{
			result.mode = CompareOptions2.dsme;
			return result;
		}

		result.isReadOnly = options.InsertBlankColumnAtFirst;
		result.isHidden = options.MinimizeTheNumberOfWorksheets;
		result.isEnabled = options.UniformWorksheets;
		switch (options.Format)
		{
			case ExcelSaveOptions.ExcelFormat.XMLSpreadSheet2003:
				result.mode = CompareOptions2.dslz;
				break;
			case ExcelSaveOptions.ExcelFormat.CSV:
				result.mode = CompareOptions2.dsmd;
				break;
			case ExcelSaveOptions.ExcelFormat.XLSM:
				result.mode = CompareOptions2.dsmb;
				break;
			case ExcelSaveOptions.ExcelFormat.ODS:
				result.mode = CompareOptions2.dsmc;
				break;
			default:
				// Any format not listed above, XLSX among them, ends up here as dsma.
				result.mode = CompareOptions2.dsma;
				break;
		}

		return result;
	}

	public String GetFileExtension()
	{
		return workbook.__nd74cc54a54ec98aac0192f00();
	}

	public void Reset()
	{
		// Reset passes the workbook fresh options whose mode is dsme.
		var options = new RenderOptions4();
		options.mode = CompareOptions2.dsme;
		workbook.__n28244e5cf07531e78192db8d(options);
	}
}
