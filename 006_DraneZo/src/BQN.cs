/*
 * Helpers for type lookup, dictionary reads and cubic Bezier bounds, plus a byte-buffer holder and
 * a table-cell layout. BezierBounds keeps the curve's derivative roots in instance fields:
 * GetBounds fills them through FindExtrema, then CollectPoints reads them. TableCellLayout picks a
 * rectangle from a property id read through GetSize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

static class TypeSearch {
	static public Type FindGenericBase(Type a, Type b) {
		Type t = null;
		// Only the type itself and its interfaces are visited, and the first one that passes byaq
		// with a matching generic definition wins.
		foreach (var i in EnumerateTypeHierarchy(a)) {
			t = i;
			if (!BaseTypeProvider.byaq(t))
				continue;
			if (t.GetGenericTypeDefinition() == b)
				return t;
		}
		return null;
	}

	static public IEnumerable<Type> EnumerateTypeHierarchy(Type a) {
		var t = a;
		// Base classes are not walked; the interfaces come from GetInterfaces, which covers all
		// that the type implements.
		if (BaseTypeProvider.byas(t))
			yield return t;
		foreach (var i in t.GetInterfaces())
			yield return i;
	}
}
static class DictionaryLookup {
	/// <summary>
	/// Returns the default when the key is missing or when the stored value is not a TResult.
	/// </summary>
	static public TResult GetValueOrDefaultAs<TKey, TValue, TResult>(Dictionary<TKey, TValue> me, TKey key, TResult defaultValue) where TResult : TValue =>
		me.ContainsKey(key)
		? me[key] is TResult val ? val : defaultValue
		: defaultValue;
}

/// <summary>
/// Computes the axis-aligned bounds of a cubic Bezier from its end points plus the points where
/// dx/dt or dy/dt is zero.
/// </summary>
sealed class BezierBounds {
	int rootCount;
	/// <summary>
	/// Each axis gives at most two roots, so four slots are enough.
	/// </summary>
	double[] roots = new double[4];

	public BezierBounds() {
	}

	public RectangleF GetBounds(PathShape3 a) {
		if (a == null)
			return RectangleF.Empty;
		var t = a.GetGeometry();
		return GetBounds(t.GetStartPoint(), t.GetControlPoint1(), t.GetControlPoint2(), t.GetEndPoint());
	}

	public RectangleF GetBounds(PointF a, PointF b, PointF c, PointF d) {
		// When all four points coincide, the result is a zero-size rectangle at that point.
		if (a == b && a == c && a == d)
			return new RectangleF(a, SizeF.Empty);
		// The roots are instance state, so the count must be reset before each curve.
		rootCount = 0;
		FindExtrema(a, b, c, d);
		return BoundingRect(CollectPoints(a, b, c, d));
	}

	static double EvaluateCubic(double a, double b, double c, double d, double e) =>
		(d - 3 * c + 3 * b - a) * Math.Pow(e, 3) + (3 * c - 6 * b + 3 * a) * Math.Pow(e, 2) + (3 * b - 3 * a) * e + a;

	/// <summary>
	/// DerivativeA, DerivativeB and DerivativeC are the t², t and constant coefficients of the
	/// cubic's derivative. For x = 0,3,3,0 they give 0, -18 and 9, so the linear branch finds t =
	/// 0.5 and EvaluateCubic gives x = 2.25.
	/// </summary>
	static double DerivativeA(double a, double b, double c, double d) =>
		3 * d - 9 * c + 9 * b - 3 * a;

	static double DerivativeB(double a, double b, double c) =>
		6 * c - 12 * b + 6 * a;

	static double DerivativeC(double a, double b) =>
		3 * b - 3 * a;

	static double Discriminant(double a, double b, double c) =>
		(b * b) - 4 * a * c;

	static double QuadraticRoot(double a, double b, double c, bool d) =>
		(-b + Math.Sqrt(Discriminant(a, b, c)) * (d ? 1 : -1)) / (2 * a);

	void FindExtrema(PointF a, PointF b, PointF c, PointF d) {
		var t = DerivativeA(a.X, b.X, c.X, d.X);
		var u = DerivativeB(a.X, b.X, c.X);
		var v = DerivativeC(a.X, b.X);
		var w = DerivativeA(a.Y, b.Y, c.Y, d.Y);
		var x = DerivativeB(a.Y, b.Y, c.Y);
		var y = DerivativeC(a.Y, b.Y);
		SolveQuadratic(t, u, v);
		SolveQuadratic(w, x, y);
	}

	List<PointF> CollectPoints(PointF a, PointF b, PointF c, PointF d) {
		var list = new List<PointF>();
		list.Add(a);
		list.Add(d);
		for (var i = 0; i < rootCount; ++i) {
			var j = roots[i];
			var x = EvaluateCubic(a.X, b.X, c.X, d.X, j);
			var y = EvaluateCubic(a.Y, b.Y, c.Y, d.Y, j);
			var p = new PointF((float)x, (float)y);
			list.Add(p);
		}
		return list;
	}

	/// <summary>
	/// The list always holds at least the two end points, so the min and max sentinels are always
	/// replaced.
	/// </summary>
	static RectangleF BoundingRect(List<PointF> a) {
		float minX = float.MaxValue;
		float minY = float.MaxValue;
		float maxX = float.MinValue;
		float maxY = float.MinValue;
		foreach (var p in a) {
			minX = Math.Min(p.X, minX);
			minY = Math.Min(p.Y, minY);
			maxX = Math.Max(p.X, maxX);
			maxY = Math.Max(p.Y, maxY);
		}
		return new RectangleF(minX, minY, maxX - minX, maxY - minY);
	}

	void SolveQuadratic(double a, double b, double c) {
		var d = Discriminant(a, b, c);
		if (d < 0)
			return;
		// A zero t² coefficient leaves a linear equation, and a zero t coefficient too leaves no
		// root.
		if (a == 0) {
			if (b != 0)
				AddRoot(-c / b);
			return;
		}
		if (d == 0) {
			AddRoot(QuadraticRoot(a, b, c, true));
			return;
		}
		AddRoot(QuadraticRoot(a, b, c, true));
		AddRoot(QuadraticRoot(a, b, c, false));
	}

	void AddRoot(double a) {
		// Roots outside 0..1 lie off the curve segment and are dropped.
		if (a < 0 || 1 < a)
			return;
		roots[rootCount] = a;
		++rootCount;
	}
}

sealed class BufferState {
	byte[] bytes;
	bool flagOne;
	bool flagTwo;
	/// <summary>
	/// Defaults to 4 until SetLimit is called.
	/// </summary>
	int limit = 4;

	public BufferState() {
	}

	public byte[] GetBytes() =>
		bytes;

	public void SetBytes(byte[] a) {
		bytes = a;
	}

	public int GetLimit() =>
		limit;

	public void SetLimit(int a) {
		limit = a;
	}

	public bool GetFlagOne() =>
		flagOne;

	public void SetFlagOne(bool a) {
		flagOne = a;
	}

	public bool GetFlagTwo() =>
		flagTwo;

	public void SetFlagTwo(bool a) {
		flagTwo = a;
	}
}

internal sealed class TableCellLayout : TextLayoutBase4 {
	override public RectangleF MeasureBounds(Point22 a) {
		var t = GetShape(0);
		var u = GetShapeAlt(0);
		// The id read from GetSize selects which shape's slot width is used and how the rectangle
		// is placed.
		PropertyId m = (PropertyId)GetSize().byin();
		Argument2 v; RectangleF r;
		var slots = (ITimingValues)GetExtent();
		switch (m) {
		case PropertyId.FO_TABLE_ROW:
		default:
			v = u;
			r = new RectangleF((float)(a.X - slots.GetSlot(t)), 0, (float)slots.GetSlot(t), (float)a.Y);
			break;
		case PropertyId.PR_LEFT:
		case PropertyId.PR_RETRIEVE_BOUNDARY:
			v = t;
			// The width and height are taken from a.Y and the slot, the reverse of the default
			// case.
			r = new RectangleF((float)(a.X - slots.GetSlot(u)), 0, (float)a.Y, (float)slots.GetSlot(u));
			break;
		case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
			v = u;
			// This case anchors the rectangle at the origin rather than at a.X.
			r = new RectangleF(0, 0, (float)slots.GetSlot(t), (float)a.Y);
			break;
		}
		ApplyInsets(r, GetSize(), v);
		return r;
	}

	internal override string __ncde9d737cc4c705240bd37fc() =>
		StringDecoder2.GetString(1580694982);

	override public string __n3fabb84777053298af0acb1f() =>
		StringDecoder2.GetString(1580694877);

	override public int GetElementId() =>
		59;
}
