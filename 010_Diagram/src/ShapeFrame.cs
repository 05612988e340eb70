/*
 * Extends BoundingBox with optional begin and end points, child points, a label point, a parent
 * frame and a lock flag. Offset moves the box together with its attached points. The copy
 * constructor clones each point so that a copy can be moved on its own.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class ShapeFrame : BoundingBox
{
	private BoundingBox _xformBase;

	private Point2D _beginx;

	private Point2D _endx;

	private List<Point2D> _controlsx;

	private Point2D _limits;

	private bool _unbounded;

	/// <summary>
	/// Because it is static, setting it to false stops Offset from moving child points for every
	/// ShapeFrame at once.
	/// </summary>
	public static bool applyToChildren = true;

	public ShapeFrame()
		: this(0.0, 0.0, 0.0, 0.0)
	{
	}

	public ShapeFrame(double x, double y, double w, double h)
		: base(x, y, w, h)
	{
	}

	public ShapeFrame(ShapeFrame src)
		: base(src.GetX(), src.GetY(), src.Width(), src.Height())
	{
		// Null members stay null in the copy, and non-null ones are taken through Clone or Clone2.
		if (src.Children != null)
		{
			Children = new List<Point2D>();
			foreach (Point2D controle in src.Children)
			{
				Children.Add(controle.Clone());
			}
		}
		if (src.BeginNode != null)
		{
			BeginNode = src.BeginNode.Clone();
		}
		if (src.EndNode != null)
		{
			EndNode = src.EndNode.Clone();
		}
		if (src.Label != null)
		{
			Label = src.Label.Clone();
		}
		if (src.ParentFrame != null)
		{
			ParentFrame = src.ParentFrame.Clone2();
		}
		IsLocked = src.IsLocked;
	}

	public bool IsEmpty()
	{
		// The frame is empty only when the origin, width and height are all exactly zero, so a
		// zero-size box at (1, 0) is not empty.
		if (GetX() == 0.0 && GetY() == 0.0 && Width() == 0.0)
		{
			return this.Height() == 0.0;
		}
		return false;
	}

	public BoundingBox ParentFrame
	{
		get
		{
			return _xformBase;
		}
		set
		{
			_xformBase = value;
		}
	}

	public Point2D BeginNode
	{
		get
		{
			return _beginx;
		}
		set
		{
			_beginx = value;
		}
	}

	public Point2D EndNode
	{
		get
		{
			return _endx;
		}
		set
		{
			_endx = value;
		}
	}

	public List<Point2D> Children
	{
		get
		{
			return _controlsx;
		}
		set
		{
			_controlsx = value;
		}
	}

	public Point2D Label
	{
		get
		{
			return _limits;
		}
		set
		{
			_limits = value;
		}
	}

	public bool IsLocked
	{
		get
		{
			return _unbounded;
		}
		set
		{
			_unbounded = value;
		}
	}

	/// <summary>
	/// true selects BeginNode and false selects EndNode, the same convention AssignEnd uses.
	/// </summary>
	public Point2D PickEnd(bool start)
	{
		if (!start)
		{
			return EndNode;
		}
		return BeginNode;
	}

	public Point2D AssignEnd(Point2D pnt, bool first)
	{
		if (first)
		{
			BeginNode = pnt;
		}
		else
		{
			EndNode = pnt;
		}
		return pnt;
	}

	public void Offset(double dx, double dy, bool forOffset)
	{
		// A locked frame, or a call with forOffset set, keeps its origin but still moves its
		// points. For example, Offset(2, 3, false) on an unlocked box at (1, 1) with BeginNode (0,
		// 0) gives origin (3, 4) and BeginNode (2, 3).
		if (!IsLocked && !forOffset)
		{
			SetX(GetX() + dx);
			SetY(GetY() + dy);
		}
		if (BeginNode != null)
		{
			Point2D pnt = BeginNode;
			// Points are changed in place, so any other holder of the same Point2D object sees the
			// move too.
			pnt.SetX(pnt.GetX() + dx);
			Point2D pnt2 = BeginNode;
			pnt2.SetY(pnt2.GetY() + dy);
		}
		if (EndNode != null)
		{
			Point2D pnt3 = EndNode;
			pnt3.SetX(pnt3.GetX() + dx);
			Point2D pnt4 = EndNode;
			pnt4.SetY(pnt4.GetY() + dy);
		}
		if (!applyToChildren || Children == null)
		{
			return;
		}
		int count = Children.Count;
		for (int i = 0; i < count; i++)
		{
			Point2D pnt5 = Children[i];
			pnt5.SetX(pnt5.GetX() + dx);
			Point2D pnt6 = Children[i];
			pnt6.SetY(pnt6.GetY() + dy);
		}
	}

	public ShapeFrame Clone5()
	{
		return new ShapeFrame(this);
	}
}
