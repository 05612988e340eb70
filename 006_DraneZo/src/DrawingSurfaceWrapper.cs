/*
 * Wraps a RenderSession and exposes its drawing, page and state operations, mostly as virtual
 * methods that forward straight to the session so subclasses can intercept single calls. The
 * constructor hands the same session to the base class and registers the wrapper with it, and
 * every later call goes through the session field set there. Nested WrapperAccessors lets code
 * outside the class reach that private session and the protected hooks. StateHolder carries the
 * ComparisonKind that GetFlag tests, and StreamWrapper presents an existing Stream as a
 * ContentSource2.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Internal)]
internal abstract class DrawingSurfaceWrapper<TState, TSurface> : PropertyHolder3, IPrintSession, IDisposable where TState : ElementState, new() where TSurface : PlotSurface
{
	[Scope(ElementKind.Internal)]
	public enum ComparisonKind : sbyte
	{
		/// <summary>
		/// None is the zero value, so a new StateHolder starts with it until SetKind is called.
		/// </summary>
		None,
		Equal,
		NotEqual,
		Less,
		Greater
	}

	[Scope(ElementKind.Internal)]
	public sealed class StateHolder
	{
		private ComparisonKind kind;

		public ComparisonKind GetKind()
		{
			return kind;
		}

		public void SetKind(ComparisonKind value)
		{
			kind = value;
		}
	}

	/// <summary>
	/// Gives out the one stream it was built with, whatever path, content type or buffer size is
	/// asked for; writing does nothing, and disposing only drops the reference without closing the
	/// stream.
	/// </summary>
	private sealed class StreamWrapper : ContentSource2, IDisposable
	{
		private Stream stream;

		public StreamWrapper(Stream source)
		{
			stream = source;
		}

		public Stream OpenRead(string path, string contentType)
		{
			return stream;
		}

		public Stream OpenReadBuffered(string path, string contentType, int bufferSize)
		{
			return stream;
		}

		public void WriteStream(Stream output)
		{
		}

		public void Dispose()
		{
			stream = null;
		}
	}

	/// <summary>
	/// Static entry points that read the wrapper's private session or call its protected members;
	/// the first three go through RenderSession.SessionAccessor on that session.
	/// </summary>
	internal static class WrapperAccessors
	{
		public static DomDocument ExtractPen(DrawingSurfaceWrapper<TState, TSurface> wrapper)
		{
			return RenderSession<TState, TSurface>.SessionAccessor.GetPart(wrapper.session);
		}

		public static bool ExtractFlag(DrawingSurfaceWrapper<TState, TSurface> wrapper)
		{
			return RenderSession<TState, TSurface>.SessionAccessor.IsSaved(wrapper.session);
		}

		public static int ExtractCount(DrawingSurfaceWrapper<TState, TSurface> wrapper)
		{
			return RenderSession<TState, TSurface>.SessionAccessor.ReadDepth(wrapper.session);
		}

		public static RenderSession<TState, TSurface> ExtractBackend(DrawingSurfaceWrapper<TState, TSurface> wrapper)
		{
			return wrapper.session;
		}

		public static StateHolder ExtractHolder(DrawingSurfaceWrapper<TState, TSurface> wrapper)
		{
			return wrapper.GetStateHolder();
		}

		public static string ExtractLabel(DrawingSurfaceWrapper<TState, TSurface> wrapper)
		{
			return wrapper.GetLabel();
		}

		public static void ResetOwner(DrawingSurfaceWrapper<TState, TSurface> wrapper)
		{
			wrapper.OnReset();
		}
	}

	private readonly RenderSession<TState, TSurface> session;

	[Scope(ElementKind.Default)]
	internal DrawingSurfaceWrapper(RenderSession<TState, TSurface> renderSession)
		: base(renderSession)
	{
		// Assigned before SetState, so the wrapper's forwarders already have a session if
		// registration calls back into them.
		session = renderSession;
		session.SetState(this);
	}

	protected virtual void OnReset()
	{
		session.ResetFrames();
	}

	public TSurface GetTarget()
	{
		return session.GetConfig();
	}

	/// <summary>
	/// Asks the session on every call; an override can supply a different holder, which also
	/// changes what GetFlag and ExtractHolder see.
	/// </summary>
	protected virtual StateHolder GetStateHolder()
	{
		return session.CreateInitialState();
	}

	internal override bool? GetFlag()
	{
		// Never yields null despite the nullable type: true only when the holder's kind is Equal,
		// false for None, NotEqual, Less and Greater.
		return GetStateHolder().GetKind() == ComparisonKind.Equal;
	}

	/// <summary>
	/// Explicit IPrintSession members return the typed target and context as their base types
	/// PlotSurface and ElementState.
	/// </summary>
	PlotSurface IPrintSession.GetPrintSettings()
	{
		return GetTarget();
	}

	public TState GetContext()
	{
		return session.PeekFrame();
	}

	ElementState IPrintSession.GetGraphics()
	{
		return GetContext();
	}

	protected ContentSource2 GetStreamReader()
	{
		return session.GetStreamSource();
	}

	protected Stream OpenStream()
	{
		return session.GetStream();
	}

	public virtual void BeginPage()
	{
		session.BeginPage();
	}

	public virtual void EndPage()
	{
		session.EndPage();
	}

	protected internal int GetDepth()
	{
		return session.GetDepth();
	}

	protected internal void SetDepth(int depth)
	{
		session.SetDepth(depth);
	}

	internal DomDocument GetPen()
	{
		return session.GetCurrentPart();
	}

	internal void SetPen(DomDocument part)
	{
		session.SetCurrentPart(part);
	}

	protected virtual string GetLabel()
	{
		return session.GetSourceName();
	}

	public virtual void SetPageSettings(DomDocument document)
	{
		session.SetPageSettings(document);
	}

	public virtual void Reset()
	{
		session.Reset();
	}

	public virtual void SetPageSize(SizeF size)
	{
		session.SetPageSize(size);
	}

	public virtual void Flush()
	{
		session.Flush();
	}

	public virtual void Dispose7()
	{
		session.Dispose7();
	}

	public virtual bool Contains(Element6 element, RectangleF bounds)
	{
		return session.Contains(element, bounds);
	}

	public virtual void DrawElement(Element6 element)
	{
		session.DrawElement(element);
	}

	public virtual void BeginPath()
	{
		session.BeginPath();
	}

	public virtual void MoveTo(PointF point)
	{
		session.MoveTo(point);
	}

	public virtual void LineTo(PointF point)
	{
		session.LineTo(point);
	}

	public virtual void AddRectangle(RectangleF rectangle)
	{
		session.AddRectangle(rectangle);
	}

	public virtual void CurveTo(PointF control1, PointF control2, PointF end)
	{
		session.CurveTo(control1, control2, end);
	}

	public virtual void ClosePath()
	{
		session.ClosePath();
	}

	public virtual void SetFill(FillRule3 rule)
	{
		session.SetFill(rule);
	}

	public virtual void SetStroke(FillRule3 rule)
	{
		session.SetStroke(rule);
	}

	public virtual void SetClip2(FillRule3 rule)
	{
		session.SetClip2(rule);
	}

	public virtual void DrawText(string text, PointF location)
	{
		session.DrawText(text, location);
	}

	public virtual void DrawTextOutline(string text, PointF location)
	{
		session.DrawTextOutline(text, location);
	}

	public virtual void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF bounds)
	{
		session.DrawBitmap(data, format, bounds);
	}

	public void Dispose()
	{
		// Disposes through the virtual hook, then suppresses finalization; DisposeCore disposes
		// the session whatever the flag, so an override that skips the base call leaves the
		// session open.
		DisposeCore(disposing: true);
		GC.SuppressFinalize(this);
	}

	protected virtual void DisposeCore(bool disposing)
	{
		session.Dispose();
	}
}
