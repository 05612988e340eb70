/*
 * A layer holding groups of points and tracks of Bezier shapes, plus an enabled flag and an owner.
 * It derives bounding boxes from either collection and builds a text signature of its contents.
 * The dynamic-member overrides map numeric ids to its fields and methods. GetFlags hands out
 * method bindings whose ids Invoke later dispatches, and SetHandler adds the member names to those
 * registered by the base.
 */
using System;

internal sealed class SceneLayer : DynamicMemberBase
{
	public bool IsEnabled;
	public LayoutNode13 Owner;
	public DynamicArray<object> Groups;
	public DynamicArray<object> Tracks;

	public SceneLayer()
	{
		InitializeFields(this);
	}

	/// <summary>
	/// A new layer is disabled, has no owner and has empty lists, so both Has checks start false.
	/// </summary>
	protected static void InitializeFields(SceneLayer layer)
	{
		layer.Groups = new DynamicArray<object>();
		layer.Tracks = new DynamicArray<object>();
		layer.IsEnabled = false;
		layer.Owner = null;
	}

	public bool HasTracks()
	{
		return Tracks.Count > 0;
	}

	public bool HasGroups()
	{
		return Groups.Count > 0;
	}

	/// <summary>
	/// The first shape's Bounds replaces the starting box, even when null; the next non-null Bounds
	/// fills a null result. Later bounds are merged into that same object, with Top and XMin taking
	/// maxima and Bottom and Left taking minima. With no tracks, the fresh empty box is returned.
	/// </summary>
	public LayoutBox2 ComputeTrackBounds()
	{
		LayoutBox2 bounds = new LayoutBox2();
		DynamicArray<object> tracks = Tracks;
		for (int i = 0; i < tracks.Count; i++)
		{
			BezierShape shape = (BezierShape)tracks[i];
			shape.ComputeBounds();
			if (i == 0)
			{
				bounds = shape.Bounds;
			}
			else if (shape.Bounds != null && bounds == null)
			{
				bounds = shape.Bounds;
			}
			else if (shape.Bounds != null)
			{
				bounds.Top = Math.Max(bounds.Top, shape.Bounds.Top);
				bounds.XMin = Math.Max(bounds.XMin, shape.Bounds.XMin);
				bounds.Bottom = Math.Min(bounds.Bottom, shape.Bounds.Bottom);
				bounds.Left = Math.Min(bounds.Left, shape.Bounds.Left);
			}
		}
		return bounds;
	}

	/// <summary>
	/// Returns null when the layer is disabled or has fewer than three groups. Points from every
	/// group are scanned as one sequence.
	/// </summary>
	public LayoutBox2 ComputeGroupBounds()
	{
		LayoutBox2 bounds = new LayoutBox2();
		if (!IsEnabled || Groups.Count < 3)
		{
			return null;
		}
		bool first = true;
		bool checkPair = true;
		CoordinatePair previous = null;
		ColorMatchOption color = null;
		DynamicArray<object> groups = Groups;
		for (int i = 0; i < groups.Count; i++)
		{
			MetadataBlock3 group = (MetadataBlock3)groups[i];
			DynamicArray<object> points = group.Points;
			for (int j = 0; j < points.Count; j++)
			{
				CoordinatePair point = (CoordinatePair)points[j];
				if (first)
				{
					bounds.Top = point.Y;
					bounds.Bottom = point.Y;
					bounds.Left = point.X;
					bounds.XMin = point.X;
					first = false;
				}
				else
				{
					bounds.Top = Math.Max(bounds.Top, point.Y);
					bounds.Bottom = Math.Min(bounds.Bottom, point.Y);
					bounds.Left = Math.Min(bounds.Left, point.X);
					bounds.XMin = Math.Max(bounds.XMin, point.X);
					// The toggle is never reset between groups, so the 3rd, 5th, 7th point and so
					// on must equal the point before it. For example, a, b, b, c, c, d passes,
					// while a, b, c fails and returns null.
					if (checkPair)
					{
						if (previous.X != point.X || previous.Y != point.Y)
						{
							return null;
						}
					}
				}
				previous = point;
				checkPair = !checkPair;
			}
			color = group.Color;
		}
		// Every border label takes the name of the last group's colour.
		bounds.TopBorder = new DisplaySettings();
		bounds.TopBorder.Label = color.GetName();
		bounds.RightBorder = new DisplaySettings();
		bounds.RightBorder.Label = color.GetName();
		bounds.BottomBorder = new DisplaySettings();
		bounds.BottomBorder.Label = color.GetName();
		bounds.LeftBorder = new DisplaySettings();
		bounds.LeftBorder.Label = color.GetName();
		return bounds;
	}

	/// <summary>
	/// The signature is a fixed prefix and an enabled or disabled marker, then every group summary
	/// followed by every track summary, then a closing suffix.
	/// </summary>
	public string BuildSignature()
	{
		string state = StringDecoder2.GetString(1581240285);
		if (!IsEnabled)
		{
			state = StringDecoder2.GetString(1580205839);
		}
		string text = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579423782), state), StringDecoder2.GetString(1580689435));
		DynamicArray<object> groups = Groups;
		for (int i = 0; i < groups.Count; i++)
		{
			MetadataBlock3 group = (MetadataBlock3)groups[i];
			text = StringOps.Concat(text, group.BuildSummary());
		}
		DynamicArray<object> tracks = Tracks;
		for (int i = 0; i < tracks.Count; i++)
		{
			BezierShape shape = (BezierShape)tracks[i];
			text = StringOps.Concat(text, shape.BuildSummary());
		}
		return StringOps.Concat(text, StringDecoder2.GetString(1579423937));
	}

	/// <summary>
	/// List values are resolved through DynamicArray before they are stored. The incoming value is
	/// returned unchanged, and unknown ids fall through to the base.
	/// </summary>
	public override object SetMember(string name, int id, object value, bool flag)
	{
		switch (id)
		{
			case 2089873027:
				Tracks = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
				return value;
			case 750541811:
				Groups = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
				return value;
			case 1611986959:
				Owner = (LayoutNode13)value;
				return value;
			case 1080885590:
				IsEnabled = StringOps.ToBool(value);
				return value;
			default:
				return base.SetMember(name, id, value, flag);
		}
	}

	/// <summary>
	/// Field ids return current values, and the two Has ids return computed booleans. Method ids
	/// return a binding to this layer carrying the same id, and Invoke runs that id.
	/// </summary>
	public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
			case 126198740:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579423910), 126198740);
			case 337445660:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579422093), 337445660);
			case 684945593:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579423884), 684945593);
			case 750541811:
				return Groups;
			case 1080885590:
				return IsEnabled;
			case 1106780114:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579423976), 1106780114);
			case 1693227522:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579423897), 1693227522);
			case 2089873027:
				return Tracks;
			case 1611986959:
				return Owner;
			case 1615703417:
				return HasGroups();
			case 2088424637:
				return HasTracks();
			default:
				return base.GetFlags(name, id, flag1, flag2, flag3);
		}
	}

	/// <summary>
	/// Five ids map to the local methods; every other id falls through to the base.
	/// </summary>
	public override object Invoke(string name, int id, object[] arguments)
	{
		switch (id)
		{
			case 1106780114:
				return ComputeGroupBounds();
			case 684945593:
				return ComputeTrackBounds();
			case 1693227522:
				return HasGroups();
			case 126198740:
				return HasTracks();
			case 337445660:
				return BuildSignature();
			default:
				return base.Invoke(name, id, arguments);
		}
	}

	/// <summary>
	/// Six member names are added before the base adds its own.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1579424584));
		names.Add(StringDecoder2.GetString(1579424597));
		names.Add(StringDecoder2.GetString(1579424613));
		names.Add(StringDecoder2.GetString(1579425155));
		names.Add(StringDecoder2.GetString(1579425196));
		names.Add(StringDecoder2.GetString(1581227390));
		base.SetHandler(names);
	}
}
