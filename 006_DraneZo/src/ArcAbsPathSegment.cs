using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>Represents an SVG Path Segment defined as an absolute elliptical arc.</summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegArcAbs")]
[Scope(ElementKind.Shared)]
internal sealed class ArcAbsPathSegment : PathSeg
{
	private float _x;
	private float _y;
	private float _radiusX;
	private float _radiusY;
	private float _angle;
	private bool _largeArcFlag;
	private bool _sweepFlag;

	/// <summary>
	/// The values are stored as given. Nothing checks their range, so zero or negative radii are
	/// kept exactly as passed.
	/// </summary>
	internal ArcAbsPathSegment(float x, float y, float radiusX, float radiusY, float angle, bool largeArcFlag, bool sweepFlag)
		: base(10, StringDecoder2.GetString(1580727373))
	{
		_x = x;
		_y = y;
		_radiusX = radiusX;
		_radiusY = radiusY;
		_angle = angle;
		_largeArcFlag = largeArcFlag;
		_sweepFlag = sweepFlag;
	}

	/// <summary>Gets or sets the x attribute of the segment.</summary>
	[Tag("x")]
	public float X
	{
		get
		{
			return _x;
		}
		set
		{
			// Every setter checks sharing before anything else. An edit to a shared segment throws
			// before the field changes or any notification is raised.
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			// SetProperty writes through the ref field and reports the change under the given
			// name. All seven setters follow this same guard-then-set order.
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref _x, value, StringDecoder2.GetString(1580565930));
		}
	}

	/// <summary>Gets or Sets the y attribute of the segment.</summary>
	[Tag("y")]
	public float Y
	{
		get
		{
			return _y;
		}
		set
		{
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref _y, value, StringDecoder2.GetString(1580565922));
		}
	}

	/// <summary>Gets or Sets the r1 attribute of the segment.</summary>
	[Tag("r1")]
	public float RadiusX
	{
		get
		{
			return _radiusX;
		}
		set
		{
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref _radiusX, value, StringDecoder2.GetString(1580336694));
		}
	}

	/// <summary>Gets or sets the r2 attribute of the segment.</summary>
	[Tag("r2")]
	public float RadiusY
	{
		get
		{
			return _radiusY;
		}
		set
		{
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref _radiusY, value, StringDecoder2.GetString(1580336841));
		}
	}

	/// <summary>Gets or sets the angle attribute of the segment.</summary>
	[Tag("angle")]
	public float Angle
	{
		get
		{
			return _angle;
		}
		set
		{
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref _angle, value, StringDecoder2.GetString(1580380531));
		}
	}

	/// <summary>Gets or sets the largeArcFlag attribute of the segment.</summary>
	[Tag("largeArcFlag")]
	public bool LargeArcFlag
	{
		get
		{
			return _largeArcFlag;
		}
		set
		{
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<bool>(this, ref _largeArcFlag, value, StringDecoder2.GetString(1580336832));
		}
	}

	/// <summary>Gets or sets the sweepFlag attribute of the segment.</summary>
	[Tag("sweepFlag")]
	public bool SweepFlag
	{
		get
		{
			return _sweepFlag;
		}
		set
		{
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<bool>(this, ref _sweepFlag, value, StringDecoder2.GetString(1580336877));
		}
	}

	/// <summary>
	/// The copy takes all seven fields by value into a new segment. Later edits to either one do
	/// not affect the other.
	/// </summary>
	internal override object CreateInstance()
	{
		return new ArcAbsPathSegment(_x, _y, _radiusX, _radiusY, _angle, _largeArcFlag, _sweepFlag);
	}

	[DebuggerStepThrough]
	internal override ArcAbsPathSegment AsCurveToQuadraticSmoothRel()
	{
		return this;
	}
}
