/*
 * Holds an ink context whose six preferences (canvas, canvas transform, trace format, source,
 * brush, timestamp) are resolved with inheritance. Parse runs one resolver per preference in a
 * fixed order. Each resolver takes the first of these that applies: an inline child element, then
 * a non-default reference id looked up in inkPredefinedData, then the referenced parent context.
 * It parses whichever one it picks before reading from it. The chosen value is copied through
 * OverrideInfo into a fresh instance on the context returned by GetResolvedContext, and
 * OverrideInfo can also merge a whole context into this one, one preference at a time.
 */
using Aspose.Cells;

namespace Aspose.Cells.InkML
{
	/// <summary>
	/// Provides information for a context element of ICL.
	/// </summary>
	internal class InkContext : BaseInk
	{
		internal string _id = "";
		internal string _contextRef = "";
		/// <summary>
		/// A reference still at its initial value ("#DefaultCanvas", "#DefaultTraceFormat",
		/// "#DefaultBrush", or "" for the others) makes the matching resolver skip it and fall back
		/// to _contextRef.
		/// </summary>
		internal string _canvasRef = "#DefaultCanvas";
		internal string _canvasTransformRef = "";
		internal string _traceFormatRef = "#DefaultTraceFormat";
		internal string _inkSourceRef = "";
		internal string _brushRef = "#DefaultBrush";
		internal string _timestampRef = "";

		/// <summary>
		/// Inline child elements: a non-null one outranks both its reference field and _contextRef
		/// when its preference is resolved.
		/// </summary>
		internal InkCanvas Canvas = null;
		internal InkCanvasTransform CanvasTransform = null;
		internal InkTraceFormat TraceFormat = null;
		internal InkSource Source = null;
		internal InkBrush Brush = null;
		internal InkTimestamp Timestamp = null;

		internal InkContext() : base(InkElementType.Context)
		{
		}

		/// <summary>
		/// Passing false marks the context as already parsed, so Parse returns at once and no
		/// inheritance is resolved for it.
		/// </summary>
		internal InkContext(bool isRequiredParsing) : base(InkElementType.Context)
		{
			this._isParsed = !isRequiredParsing;
		}

		internal InkContext(InkContext curContext)
			: base(InkElementType.Context, curContext)
		{
		}

		/// <summary>
		/// Parses this context with inheritance.
		/// </summary>
		internal override void Parse()
		{
			// The flag limits Parse to one pass; it is set only after all six resolvers finish, so
			// a resolver that throws leaves the context marked unparsed.
			if (_isParsed) return;

			//Resolve canvas
			this.ParseCanvas();
			//Resolve canvasTransform
			this.ParseCanvasTransform();
			//Resolve traceFormat
			this.ParseTraceFormat();
			//Resolve source
			this.ParseSource();
			//Resolve brush
			this.ParseBrush();
			//Resolve timestamp
			this.ParseTimestamp();

			_isParsed = true;
		}

		/// <summary>
		/// Parses the preference "canvas" of this InkContext with inheritance.
		/// </summary>
		internal void ParseCanvas()
		{
			//Gets the context reference
			InkContext curContext = this.GetResolvedContext();
			// Example: with Canvas null, _canvasRef still "#DefaultCanvas" and _contextRef set,
			// the third branch parses the referenced context and takes its resolved Canvas.
			InkCanvas curCanvas = null;

			if (this.Canvas != null)
			{
				this.Canvas.Parse();
				curCanvas = this.Canvas.GetResolvedContext().Canvas;
			}
			else if (this._canvasRef != "#DefaultCanvas")
			{
				// The id must be registered in inkPredefinedData as an InkCanvas, because the
				// entry is cast and parsed without a check.
				InkCanvas refCanvas = (InkCanvas)inkPredefinedData[GetRefName(this._canvasRef)];
				refCanvas.Parse();
				curCanvas = refCanvas.GetResolvedContext().Canvas;
			}
			else if (this._contextRef != "")
			{
				InkContext refContext = (InkContext)inkPredefinedData[GetRefName(this._contextRef)];
				refContext.Parse();
				curCanvas = refContext.GetResolvedContext().Canvas;
			}

			if (curCanvas != null)
			{
				// A new InkCanvas receives the inherited values via OverrideInfo instead of
				// holding the referenced object; when no branch yields a canvas, the resolved
				// context keeps whatever Canvas it already had.
				curContext.Canvas = new InkCanvas();
				curContext.Canvas.OverrideInfo(curCanvas);
			}
		}

		/// <summary>
		/// Parses the preference "canvasTransform" of this InkContext with inheritance.
		/// </summary>
		internal void ParseCanvasTransform()
		{
			//Gets the context reference
			InkContext curContext = this.GetResolvedContext();
			// Same precedence as ParseCanvas, except that any non-empty _canvasTransformRef counts
			// as explicit, since its initial value is empty.
			InkCanvasTransform curCanvasTransform = null;

			if (this.CanvasTransform != null)
			{
				this.CanvasTransform.Parse();
				curCanvasTransform = this.CanvasTransform.GetResolvedContext().CanvasTransform;
			}
			else if (this._canvasTransformRef != "")
			{
				InkCanvasTransform refCanvasTransform = (InkCanvasTransform)inkPredefinedData[GetRefName(this._canvasTransformRef)];
				refCanvasTransform.Parse();
				curCanvasTransform = refCanvasTransform.GetResolvedContext().CanvasTransform;
			}
			else if (this._contextRef != "")
			{
				InkContext refContext = (InkContext)inkPredefinedData[GetRefName(this._contextRef)];
				refContext.Parse();
				curCanvasTransform = refContext.GetResolvedContext().CanvasTransform;
			}

			if (curCanvasTransform != null)
			{
				curContext.CanvasTransform = new InkCanvasTransform();
				curContext.CanvasTransform.OverrideInfo(curCanvasTransform);
			}
		}

		/// <summary>
		/// Parses the preference "traceFormat" of this InkContext with inheritance.
		/// </summary>
		internal void ParseTraceFormat()
		{
			//Gets the context reference
			InkContext curContext = this.GetResolvedContext();
			// Only a _traceFormatRef other than "#DefaultTraceFormat" is treated as explicit; the
			// default value falls through to the parent context.
			InkTraceFormat curTraceFormat = null;

			if (this.TraceFormat != null)
			{
				this.TraceFormat.Parse();
				curTraceFormat = this.TraceFormat.GetResolvedContext().TraceFormat;
			}
			else if (this._traceFormatRef != "#DefaultTraceFormat")
			{
				InkTraceFormat refTraceFormat = (InkTraceFormat)inkPredefinedData[GetRefName(this._traceFormatRef)];
				refTraceFormat.Parse();
				curTraceFormat = refTraceFormat.GetResolvedContext().TraceFormat;
			}
			else if (this._contextRef != "")
			{
				InkContext refContext = (InkContext)inkPredefinedData[GetRefName(this._contextRef)];
				refContext.Parse();
				curTraceFormat = refContext.GetResolvedContext().TraceFormat;
			}

			if (curTraceFormat != null)
			{
				curContext.TraceFormat = new InkTraceFormat();
				curContext.TraceFormat.OverrideInfo(curTraceFormat);
			}
		}

		/// <summary>
		/// Parses the preference "source" of this InkContext with inheritance.
		/// </summary>
		internal void ParseSource()
		{
			//Gets the context reference
			InkContext curContext = this.GetResolvedContext();
			InkSource curSource = null;

			if (this.Source != null)
			{
				this.Source.Parse();
				curSource = this.Source.GetResolvedContext().Source;
			}
			else if (this._inkSourceRef != "")
			{
				InkSource refSource = (InkSource)inkPredefinedData[GetRefName(this._inkSourceRef)];
				refSource.Parse();
				curSource = refSource.GetResolvedContext().Source;
			}
			else if (this._contextRef != "")
			{
				InkContext refContext = (InkContext)inkPredefinedData[GetRefName(this._contextRef)];
				refContext.Parse();
				curSource = refContext.GetResolvedContext().Source;
			}

			if (curSource != null)
			{
				curContext.Source = new InkSource();
				curContext.Source.OverrideInfo(curSource);
			}
		}

		/// <summary>
		/// Parses the preference "brush" of this InkContext with inheritance.
		/// </summary>
		internal void ParseBrush()
		{
			//Gets the context reference
			InkContext curContext = this.GetResolvedContext();
			InkBrush curBrush = null;

			if (this.Brush != null)
			{
				this.Brush.Parse();
				curBrush = this.Brush.GetResolvedContext().Brush;
			}
			else if (this._brushRef != "" && this._brushRef != "#DefaultBrush")
			{
				InkBrush refBrush = (InkBrush)inkPredefinedData[GetRefName(this._brushRef)];
				refBrush.Parse();
				curBrush = refBrush.GetResolvedContext().Brush;
			}
			else if (this._contextRef != "")
			{
				InkContext refContext = (InkContext)inkPredefinedData[GetRefName(this._contextRef)];
				refContext.Parse();
				curBrush = refContext.GetResolvedContext().Brush;
			}


			if (curBrush != null)
			{
				curContext.Brush = new InkBrush();
				curContext.Brush.OverrideInfo(curBrush);
			}
		}

		/// <summary>
		/// Parses the preference "timestamp" of this InkContext with inheritance.
		/// </summary>
		internal void ParseTimestamp()
		{
			//Gets the context reference
			InkContext curContext = this.GetResolvedContext();
			InkTimestamp curTimestamp = null;

			if (this.Timestamp != null)
			{
				this.Timestamp.Parse();
				curTimestamp = this.Timestamp.GetResolvedContext().Timestamp;
			}
			else if (this._timestampRef != "")
			{
				InkTimestamp refTimestamp = (InkTimestamp)inkPredefinedData[GetRefName(this._timestampRef)];
				refTimestamp.Parse();
				curTimestamp = refTimestamp.GetResolvedContext().Timestamp;
			}
			else if (this._contextRef != "")
			{
				InkContext refContext = (InkContext)inkPredefinedData[GetRefName(this._contextRef)];
				refContext.Parse();
				curTimestamp = refContext.GetResolvedContext().Timestamp;
			}


			if (curTimestamp != null)
			{
				curContext.Timestamp = new InkTimestamp();
				curContext.Timestamp.OverrideInfo(curTimestamp);
			}
		}

		/// <summary>
		/// Override this InkContext information by target InkContext information.
		/// </summary>
		/// <param name="baseInk">A BaseInk element instance.</param>
		internal override void OverrideInfo(BaseInk baseInk)
		{
			// Null or any element that is not a context leaves this context unchanged.
			if (baseInk == null || baseInk._inkType != InkElementType.Context) return;

			InkContext curContext = (InkContext)baseInk;
			// Each preference is merged only when the source has it: a missing target is created
			// first, then the child's OverrideInfo layers the source values on top, so preferences
			// absent from the source keep their current values; for example, if this context has
			// only a Brush and the source has only a Canvas, the result has both.
			if (curContext.Canvas != null)
			{
				if (this.Canvas == null)
				{
					this.Canvas = new InkCanvas();
				}
				this.Canvas.OverrideInfo(curContext.Canvas);
			}

			if (curContext.CanvasTransform != null)
			{
				if (this.CanvasTransform == null)
					this.CanvasTransform = new InkCanvasTransform();
				this.CanvasTransform.OverrideInfo(curContext.CanvasTransform);
			}

			if (curContext.TraceFormat != null)
			{
				if (this.TraceFormat == null)
				{
					this.TraceFormat = new InkTraceFormat();
				}
				this.TraceFormat.OverrideInfo(curContext.TraceFormat);
			}

			if (curContext.Source != null)
			{
				if (this.Source == null)
				{
					this.Source = new InkSource();
				}
				this.Source.OverrideInfo(curContext.Source);
			}

			if (curContext.Brush != null)
			{
				if (this.Brush == null)
				{
					this.Brush = new InkBrush();
				}
				this.Brush.OverrideInfo(curContext.Brush);
			}

			if (curContext.Timestamp != null)
			{
				if (this.Timestamp == null)
				{
					this.Timestamp = new InkTimestamp();
				}
				this.Timestamp.OverrideInfo(curContext.Timestamp);
			}
		}

	}
}
