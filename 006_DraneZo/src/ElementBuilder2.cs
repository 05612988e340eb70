/*
 * Collects render binders and turns them into a GraphicsPath2. Elements are bound one at a time
 * into ClosedPath groups, and those groups are attached to the path. The fill paint comes from the
 * state when enabled, and a stroke paint is made from the state when the mode is not None. Scale
 * and minimum width are pushed into the state before any binding happens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class ElementBuilder2
{
	private ParseMode mode;

	private double minimumWidth = -1.0;

	private List<IRenderBinder> elements = new List<IRenderBinder>();

	private bool isEnabled = true;

	private double scale = -1.0;

	/// <summary>
	/// Writes elements into a path the caller supplies, but only when the mode is not None, and
	/// sets no paints.
	/// </summary>
	internal void EmitTo(GraphicsPath2 path, IPaintState state)
	{
		if (GetMode() != ParseMode.None)
		{
			WriteElements(state, path);
		}
	}

	internal void Add(IRenderBinder element)
	{
		if (element != null)
		{
			elements.Add(element);
		}
	}

	internal GraphicsPath2 Build(IPaintState state)
	{
		GraphicsPath2 path = null;
		// Nothing is built when the builder is disabled and the mode is None, since neither a fill
		// nor a stroke would apply.
		if (GetIsEnabled() || GetMode() != ParseMode.None)
		{
			try
			{
				path = new GraphicsPath2();
				WriteElements(state, path);
				if (GetIsEnabled())
				{
					path.SetFillPaint(state.GetFillPaint());
				}
				path.SetStrokePaint(CreatePaint(state, path));
				return path;
			}
			catch (Exception ex)
			{
				// Any failure while binding or creating the paint goes to debug output and yields
				// null rather than a partial path.
				string message = ex.Message;
				Debug.WriteLine(message);
				return null;
			}
		}
		return null;
	}

	protected void WriteElements(IPaintState state, GraphicsPath2 path)
	{
		// The size goes to the state before binding so every binder sees it. Both values stay -1
		// unless a setter changed them.
		state.SetSize(GetScale(), GetMinimumWidth());
		ClosedPath closedPath = null;
		foreach (IRenderBinder element in GetElements())
		{
			// Groups are opened lazily, so after a flush a new group exists only if another
			// element follows.
			if (closedPath == null)
			{
				closedPath = new ClosedPath();
			}
			element.Bind(state, closedPath);
			bool flag = false;
			// A DefaultValueApplier always ends the current group. An AnchoredPointEffect ends it
			// only when the group already has children. Empty groups are dropped by AddPath.
			if (element is DefaultValueApplier)
			{
				flag = true;
			}
			if (element is AnchoredPointEffect && closedPath.GetChildCount() > 0)
			{
				flag = true;
			}
			if (flag)
			{
				AddPath(path, closedPath);
				closedPath = null;
			}
		}
		// Flushes the trailing group left open by the last elements.
		if (closedPath != null)
		{
			AddPath(path, closedPath);
		}
	}

	private IChainable2 CreateFilter()
	{
		// Light variants use 0.6 and Strong variants use 0.8. None and Original give no filter,
		// and any other value throws.
		return GetMode() switch
		{
			ParseMode.ScaleLight => new ColorChannelScaler(ScaledCoordinate.FromValue(0.6)), 
			ParseMode.ScaleStrong => new ColorChannelScaler(ScaledCoordinate.FromValue(0.8)), 
			ParseMode.AdjustLight => new ColorAdjuster(ScaledCoordinate.FromValue(0.6)), 
			ParseMode.AdjustStrong => new ColorAdjuster(ScaledCoordinate.FromValue(0.8)), 
			ParseMode.None => null, 
			ParseMode.Original => null, 
			_ => throw new ArgumentOutOfRangeException(), 
		};
	}

	private ScaledSource CreatePaint(IPaintState state, GraphicsPath2 path)
	{
		// For example, Original yields content made with a null filter, while None yields no
		// stroke paint at all.
		if (GetMode() == ParseMode.None)
		{
			return null;
		}
		IChainable2 filter = CreateFilter();
		return state.CreateContent(filter, path);
	}

	private static void AddPath(GraphicsPath2 path, ClosedPath closedPath)
	{
		if (closedPath.GetChildCount() > 0)
		{
			path.AddChild(closedPath);
		}
	}

	public List<IRenderBinder> GetElements()
	{
		return elements;
	}

	public double GetScale()
	{
		return scale;
	}

	public void SetScale(double value)
	{
		scale = value;
	}

	public double GetMinimumWidth()
	{
		return minimumWidth;
	}

	public void SetMinimumWidth(double value)
	{
		minimumWidth = value;
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public ParseMode GetMode()
	{
		return mode;
	}

	public void SetMode(ParseMode value)
	{
		mode = value;
	}
}
