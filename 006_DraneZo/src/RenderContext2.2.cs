/*
 * Carries the page, drawer, host session, DPI, units and world transform for one render, and
 * produces RenderResults on request. Resolve looks a name up among the named result factories,
 * limited to the first frame entries, and falls back to RenderByName. RenderByName maps a
 * lowercased name to a page, document or gradient render, or else to an empty result. RenderBitmap
 * renders one resource's contents into an in-memory page and returns the decoded bitmap with
 * whole-number bounds. ConvertPoint scales coordinates by DPI relative to 96, in some units also
 * multiplied by the drawer's bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;

internal sealed class RenderContext2
{
	/// <summary>
	/// Ordered pairs of a name and a factory that is called only when Resolve picks that entry.
	/// </summary>
	List<Tuple<string, Func<RenderResult>>> namedResults;
	readonly PageSource canvas;
	readonly PageDrawer drawer;
	float resolutionX;
	float resolutionY;
	IEditSession host;
	ushort units;
	System.Drawing.Drawing2D.Matrix transform;

	public RenderContext2(PageSource destination, IEditSession settings, 
		PageDrawer context, 
		float dpiX, 
		float dpiY, 
		ushort resolutionUnits, 
		ushort textAntialiasingMode, 
		System.Drawing.Drawing2D.Matrix worldTransform)
	{
		SetNamedResults(new List<Tuple<string, Func<RenderResult>>>());
		canvas = destination;
		drawer = context;
		resolutionX = dpiX;
		resolutionY = dpiY;
		host = settings;
		// The units field receives the textAntialiasingMode argument, and ConvertPoint later
		// switches on that value.
		SetUnits(textAntialiasingMode);
		transform = worldTransform;
	}

	internal List<Tuple<string, Func<RenderResult>>> GetNamedResults()
	{
		return namedResults;
	}

	internal void SetNamedResults(List<Tuple<string, Func<RenderResult>>> results)
	{
		namedResults = results;
	}
	
	internal PageDrawer GetDrawer()
	{
		return drawer;
	}

	/// <summary>
	/// Gets horizontal DPI.
	/// </summary>
	internal float GetResolutionX()
	{
		return resolutionX;
	}

	/// <summary>
	/// Gets vertical DPI.
	/// </summary>
	internal float GetResolutionY()
	{
		return resolutionY;
	}

	internal IEditSession GetHost()
	{
		return host;
	}

	/// <summary>
	/// Gets the units.
	/// </summary>
	internal ushort GetUnits()
	{
		return units;
	}

	/// <summary>
	/// Sets the units.
	/// </summary>
	private void SetUnits(ushort value)
	{
		units = value;
	}

	/// <summary>
    /// Gets world transform.
    /// </summary>
    internal System.Drawing.Drawing2D.Matrix GetTransform()
    {
        // Returns a Matrix.Clone copy, so callers can change or dispose it without touching the
        // stored transform.
        return transform.Clone();
    }

    /// <summary>
    /// Gets horizontal scale transform.
    /// </summary>
    internal float GetScaleX()
    {
        // Treats 96 DPI as scale 1. For example, 144 DPI gives 1.5.
        return resolutionX / 96;
    }

    /// <summary>
    /// Gets vertical scale transform.
    /// </summary>
    internal float GetScaleY()
    {
        return resolutionY / 96;
    }

    internal PageSource GetCanvas()
    {
        return canvas;
    }

    private Tuple<bool, RenderResult> FindResult(int frame, string url)
    {
        // Searches only the first frame entries, from the latest backwards, so the most recent
        // match before index frame wins. The factory runs only on a hit.
        var found = GetNamedResults().Take(frame).Reverse().FirstOrDefault(tp => tp.Item1 == url);
        if (found == null)
        {
            return Tuple.Create<bool, RenderResult>(false, null);
        }

        return Tuple.Create<bool, RenderResult>(true, found.Item2());
    }

    public RenderResult Resolve(int frame, Bounds2 bounds, string url, CancellationToken token)
    {
        if (url.Length == 0)
        {
            // With no entries or frame 0, the default table name is rendered directly.
            if (GetNamedResults().Count == 0 || frame == 0)
            {
                return RenderByName(bounds, StringTable.Get(391353755), token);
            }
            // Otherwise the name of the entry at frame minus one is used. If frame exceeds the
            // count, Take returns every entry, so the last entry's name is used.
            url = GetNamedResults().Take(frame).Last().Item1;
        }

        var tpl = FindResult(frame, url);
        if (!tpl.Item1)
        {
            // A name with no stored factory is rendered directly by name.
            return RenderByName(bounds, url, token);
        }

		return tpl.Item2;
	}

    public RenderResult RenderByName(Bounds2 bounds, string name, CancellationToken token)
    {
        // Lowercases the name before comparing it with the table strings.
        string q = name.ToLower();
        if (q == StringTable.Get(391353755))
        {
            // The two page variants differ only in the boolean flag, and both receive a copy of
            // the world transform. The document variants below take no transform.
            return RenderHelper.RenderPage(bounds, drawer, canvas, resolutionX, resolutionY, false, GetTransform(), token);
        }

        if (q == StringTable.Get(391353775))
        {
            return RenderHelper.RenderPage(bounds, drawer, canvas, resolutionX, resolutionY, true, GetTransform(), token);
        }

        if (q == StringTable.Get(391353789))
        {
            return RenderHelper.RenderDocument(bounds, drawer, canvas, resolutionX, resolutionY, false, token);
        }

        if (q == StringTable.Get(391353799))
        {
            return RenderHelper.RenderDocument(bounds, drawer, canvas, resolutionX, resolutionY, true, token);
        }

        if (q == StringTable.Get(391353833))
        {
            // Renders a gradient image from the host's fill paint, which CreateFillPaint reads
            // inside a TemporaryValue scope over the host's empty flag.
            return RenderHelper.RenderGradientImage(host.GetBookmark(), bounds, CreateFillPaint, resolutionX, resolutionY);
        }

        if (q == StringTable.Get(391353849))
        {
            return RenderHelper.RenderGradientImage(host.GetBookmark(), bounds, () =>
            {
                // The stroke paint is read inside a TemporaryValue scope built from the host's
                // empty-flag getter and setter with the value true.
                using (new TemporaryValue<bool>(IsHostEmpty, RestoreHostEmpty, true))
                {
                    return host.GetContainer().GetStrokePaint();
                }
            }
            , resolutionX, resolutionY); 
        }

		// Any unrecognized name yields a plain result for the given bounds.
		return new RenderResult(bounds);
	}

	public Tuple<Bitmap, Bounds2> RenderBitmap(IResource resource, CancellationToken ct)
    {
        FloatRect rect = ((ResourceItem)resource).GetRect();
        // Floors the origin and ceils the size. For example, a rect of 2.5, 3.2, 10.1 by 4 gives
        // bounds 2, 3, 11 by 4.
        Bounds2 bounds = new Bounds2((int)Math.Floor((double)rect.X), (int)Math.Floor((double)rect.Y), (int)Math.Ceiling((double)rect.Width), (int)Math.Ceiling((double)rect.Height));
        // The page spans from the origin to the rect's far edge plus one. For example, X 2.5 with
        // width 10.1 gives ceil(13.6), which is 14.
        var size = RenderHelper.CreatePage(new Bounds2(0, 0, (int)Math.Ceiling((double)(rect.X + rect.Width + 1f)), (int)Math.Ceiling((double)(rect.Y + rect.Height + 1f))), resolutionX, resolutionY);
        using (var memoryStream = new MemoryStream())
        using (var source = new Renderer(size, memoryStream, canvas.GetPage() as Renderer))
        {
            IStream sourceFormState = IStream.Create(source.GetSurface(), (SvgDocument)resource.OwnerDocument);
            try
            {
				// Runs the content read and render inside a TemporaryValue scope over the
				// graphics' invert-Y flag with the value true.
				using (new TemporaryValue<bool>(() => GraphicsOptions.Default.GetInvertY(sourceFormState.GetGraphicsState().GetGraphics()), applyYInvert => GraphicsOptions.Default.SetInvertY(sourceFormState.GetGraphicsState().GetGraphics(), applyYInvert), true))
				{
					using (var sourceContentItems = sourceFormState.GetContentReader().ReadContents(resource, host.GetCurrent(), ct))
					using (var pdfRenderer = ContentRenderer.Create(source, (SvgDocument)resource.OwnerDocument))
					{
						var sourceDocumentState = new OperatorGroup(new StateBuilder(sourceFormState.GetGraphicsState()).Build(1).Item1);
						// Moves every content item, in order, into one group seeded from the
						// form's graphics state. That group then becomes the only item rendered.
						while (sourceContentItems.GetCount() != 0)
						{
							RenderableElement item = sourceContentItems[0];
							sourceDocumentState.Add(item);
							sourceContentItems.Remove(item);
						}

						sourceContentItems.Add(sourceDocumentState);
						sourceContentItems.Render(pdfRenderer, ct);
					}
				}
				// Decodes the bitmap from the memory stream handed to the renderer, after the
				// content renderer scope has closed.
				return Tuple.Create((Bitmap)Image.FromStream(memoryStream), bounds);
            }
            finally
            {
				// Sits in finally, so the form state is disposed even when rendering throws or is
				// cancelled.
				if (sourceFormState != null)
				{
					((IDisposable)sourceFormState).Dispose();
				}
            }
        }
    }

    /// <summary>
    /// Scales a point according to the units and the resolution.
    /// </summary>
    /// <param name="x">X value of the point to be transformed.</param>
    /// <param name="y">Y value of the point to be transformed.</param>
    /// <returns></returns>
    internal System.Drawing.PointF ConvertPoint(float x, float y)
    {
        // Units 1 scale by DPI only. Units 2 also multiply by the drawer's bounds, so 0.5 on a
        // width of 200 at 96 DPI gives 100. Any other units give PointF.Empty.
        switch (GetUnits())
        {
            case 1:
            {
                return new System.Drawing.PointF(
                    x * GetScaleX(), 
                    y * GetScaleY());
            }

            case 2:
            {
                var boundary = drawer.GetBounds(canvas);
                return new System.Drawing.PointF(
                    x * boundary.Width * GetScaleX(), 
                    y * boundary.Height * GetScaleY());
            }
        }

        return System.Drawing.PointF.Empty;
    }

    private BrushPaint CreateFillPaint()
    {
        using (new TemporaryValue<bool>(() => host.IsEmpty(), SetHostEmpty, true))
        {
            return host.GetContainer().GetFillPaint();
        }
    }

    private void SetHostEmpty(bool applyYInvert)
    {
        host.SetEmpty(applyYInvert);
    }

	private bool IsHostEmpty()
	{
		return host.IsEmpty();
	}

    private void RestoreHostEmpty(bool applyYInvert)
    {
		host.SetEmpty(applyYInvert);
    }
}
