/*
 * Records drawing calls into a GraphicsCanvas and, once the document is completed, serializes the
 * recorded commands to a stream. Most members forward straight to the canvas. Commit and AddText
 * first push the base class's page or graphics state into the canvas, and BeginPath runs the base
 * PrepareOperation first. Complete ends the canvas and then writes output, either to the stream
 * given at construction or to one created through the base class's output provider, and only a
 * stream created here is disposed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;





internal sealed class RecordingGraphics : CanvasBase, IDocumentSink, IScopeHandler
{
	/// <summary>
	/// Holds the recorded commands that WriteOutput reads back through GetCommands.
	/// </summary>
	private GraphicsCanvas _canvas;
	/// <summary>
	/// Stream supplied by the caller; when it is null, WriteOutput asks the output provider for a
	/// stream and owns that one.
	/// </summary>
	private Stream _outputStream;
	/// <summary>
	/// Starts as a string-table value and is replaced only when WriteOutput creates its own output.
	/// </summary>
	private string _outputFileName = StringTable2.GetString(735838944);

	public RecordingGraphics() : base()
	{
		_canvas = new GraphicsCanvas();
		// Seeds the base class's graphics state from the new canvas, so both start from the same
		// state.
		SetGraphicsState(_canvas.GetGraphicsState());
	}

	/// <param name="stream">Output stream</param>
	public RecordingGraphics(Stream stream) : this()
	{
		_outputStream = stream;
	}

	[global::System.Obsolete("This constructor has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	protected internal RecordingGraphics(RecordingGraphics source) : base(source)
	{
		// The copy gets its own canvas built from the source's, but it writes to the same stream
		// object as the source.
		_canvas = new GraphicsCanvas(source._canvas);
		_outputStream = source._outputStream;
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void Flush()
	{
		_canvas.Flush();
	}

	public override int PageCount
	{
		get
		{
			int pageCount = _canvas.PageCount;

			return pageCount;
		}
	}

	public override bool IsEnabled
	{
		get { return true; }
	}

	public override string OutputFileName
	{
		get
		{
			string result = _outputFileName;

			return result;
		}
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override CanvasBase Clone()
	{
		RecordingGraphics clone = new RecordingGraphics(this);
		// After copying, it is this instance's canvas that has its pending state reset, not the
		// clone's.
		_canvas.ResetPending();
		return clone;
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void Start()
	{
		_canvas.Start();
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void Commit()
	{
		// The page state set on the base class has to reach the canvas before Commit, or the
		// committed page would not reflect it.
		_canvas.SetPageState(GetPageState());
		_canvas.Commit();
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void Complete()
	{
		_canvas.Complete();
		// Output is written only after the canvas has completed, so it includes every command
		// recorded up to this point.
		WriteOutput();
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void SetSize(global::System.Single width, global::System.Single height)
	{
		_canvas.SetSize(width, height);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void Reset()
	{
		_canvas.Reset();
	}

	internal override void SetAuthor(string author)
	{
		_canvas.SetAuthor(author);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void DrawFrame(global::System.Drawing.RectangleF bounds, global::System.Drawing.Pen pen, string text)
	{
		_canvas.DrawFrame(bounds, pen, text);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public void AddGlyph(string glyph, global::System.Drawing.PointF position)
	{
		_canvas.AddGlyph(glyph, position);
	}

	public void AddBox(int index, global::System.Drawing.RectangleF box)
	{
		_canvas.AddBox(index, box);
	}

	public global::System.Collections.Generic.IDictionary<int, global::System.Collections.Generic.List<global::System.Drawing.RectangleF>> GetBoxes
	{
		get
		{
			global::System.Collections.Generic.IDictionary<int, global::System.Collections.Generic.List<global::System.Drawing.RectangleF>> result = _canvas.GetBoxes;

			return result;
		}
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void SetTransform(global::System.Drawing.Drawing2D.Matrix matrix)
	{
		_canvas.SetTransform(matrix);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void ClipPath(global::System.Drawing.Drawing2D.GraphicsPath path)
	{
		_canvas.ClipPath(path);
	}

	public override global::System.Drawing.Pen CurrentPen
	{
		get
		{
			global::System.Drawing.Pen result = _canvas.CurrentPen;

			return result;
		}
		set
		{
			_canvas.CurrentPen = value;
		}
	}

	public override global::System.Drawing.Brush CurrentBrush
	{
		get
		{
			global::System.Drawing.Brush result = _canvas.CurrentBrush;

			return result;
		}
		set
		{
			_canvas.CurrentBrush = value;
		}
	}

	public override float LineWidth
	{
		get
		{
			float result = _canvas.LineWidth;

			return result;
		}
		set
		{
			_canvas.LineWidth = value;
		}
	}

	public override float FontSize
	{
		get
		{
			float result = _canvas.FontSize;

			return result;
		}
		set
		{
			_canvas.FontSize = value;
		}
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void AddText(string text, global::System.Single x, global::System.Single y, global::System.Collections.Generic.List<GlyphInfo> glyphs)
	{
		// Text is added with the base class's current graphics state, copied into the canvas
		// first. The other drawing calls here do no such sync.
		_canvas.SetGraphicsState(GetGraphicsState());
		_canvas.AddText(text, x, y, glyphs);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void BeginPath(global::System.Drawing.Drawing2D.GraphicsPath path)
	{
		PrepareOperation();
		_canvas.BeginPath(path);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void FillPath(global::System.Drawing.Drawing2D.GraphicsPath path)
	{
		_canvas.FillPath(path);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public override void DrawImage(global::System.Drawing.PointF location, global::System.Drawing.SizeF size, byte[] imageData)
	{
		_canvas.DrawImage(location, size, imageData);
	}

	internal void DrawImage(global::System.Drawing.PointF location, global::System.Drawing.SizeF size, byte[] imageData, global::System.Drawing.RectangleF clip)
	{
		_canvas.DrawImage(location, size, imageData, clip);
	}

	internal override void DrawTextBlock(global::System.Drawing.PointF location, global::System.Drawing.SizeF size, string text, global::System.Collections.Generic.List<DrawCommand> commands, int index)
	{
		_canvas.DrawTextBlock(location, size, text, commands, index);
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public void Begin()
	{
		_canvas.Begin();
	}

	[global::System.Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.")]
	public void End()
	{
		_canvas.End();
	}

	private void WriteOutput()
	{
		DocumentWriter2 writer;
		System.IO.Stream stream;
		DocumentInfo2 info;
		// True when no stream was supplied. It decides where output goes and whether the finally
		// block disposes the stream.
		bool ownsStream = _outputStream == null;
		if (ownsStream)
		{
			bool noOutput = GetOutputProvider() == null;
			if (noOutput)
				throw new global::System.IO.IOException(StringTable2.GetString(735841522));
			// The base output name plus a fixed suffix names the output, and the same combined
			// name is stored so that OutputFileName reports it afterwards.
			stream = GetOutputProvider().CreateOutput(GetOutputName() + StringTable2.GetString(734678445)).GetStream();
			_outputFileName = GetOutputName() + StringTable2.GetString(734678445);
		}
		else
			stream = _outputStream;

		info = new DocumentInfo2();
		info.SetCreator(StringTable2.GetString(735841519));
		info.SetCreationDate(global::System.DateTime.Now);
		WriterOptions options = new WriterOptions();
		options.SetCompressed(false);
		writer = new DocumentWriter2(info, options, true);

		try
		{
			// Commands are added in recorded order, and Finish must run before the document is
			// fetched and saved.
			foreach (DrawCommand command in _canvas.GetCommands())
			{
				writer.AddCommand(command);
			}
			writer.Finish();

			writer.GetDocument().Save(stream);
		}
		finally
		{
			// Runs even if adding, finishing or saving throws. The writer is always disposed, but
			// the stream only when it was created here, so a caller's stream stays open.
			writer.Dispose();
			if (ownsStream)
			{
				stream.Dispose();
			}
		}
	}
}
