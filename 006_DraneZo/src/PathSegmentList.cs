/*
 * Keeps path nodes in an ElementGroup and lines up every added shape on one baseline: the first
 * ShapeElement3 sets baselineY, and later shapes are moved vertically onto it. The indexer and the
 * location getter need the group to have exactly one row. The height and measure helpers walk the
 * nodes through GridCursor enumeration and also look into the cursors of ScriptedAtom nodes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

internal class PathSegmentList : ElementGroup
{
    /// <summary>
    /// -1 marks that no shape has set the baseline yet.
    /// </summary>
    private float baselineY;

    internal PathSegmentList()
    {
        baselineY = -1f;
    }

    internal PathSegmentList(List<PathNode2> nodes) : this()
    {
        elements.gthq(nodes);
    }

    internal PathSegmentList(PathNode2 node) : this()
    {
        // A PathSegmentList argument is flattened: each of its nodes is added on its own, so each
        // one goes through baseline alignment.
        PathSegmentList list = node as PathSegmentList;
        int num;
        if (list != null)
        {
            num = 0;
            while (num < list.GetCount())
            {
                AddElement(list[num]);
                num++;
            }
        }
        else
        {
            AddElement(node);
        }
    }

    internal GridCursor CreateSegment(int column)
    {
        int num = 0;
        // The cursor starts at row 0 and the given column of elements.
        int num2 = column;
        return new GridCursor(num, num2, elements);
    }

    internal override bool AddElement(PathNode2 node)
    {
        // Only ShapeElement3 nodes are aligned; other nodes keep their location.
        ShapeElement3 shape = node as ShapeElement3;
        if (shape != null)
        {
            AlignBaseline(shape);
        }
        return base.AddElement(node);
    }

    private void AlignBaseline(ShapeElement3 shape)
    {
		PointF pointF2;
		// The first shape sets baselineY and keeps its own location; if it sits at y 12, a later
		// shape at (5, 20) is moved to (5, 12).
		if (baselineY.Equals(-1f))
		{
			baselineY = shape.GetLocation().Y;
			return;
		}
		pointF2 = shape.GetLocation();
		if (!pointF2.Y.Equals(baselineY))
		{
			ShapeElement3 target = shape;
			pointF2 = shape.GetLocation();
			target.SetLocation(new PointF(pointF2.X, baselineY));
		}
	}

	/// <summary>
	/// Shifts every node in the single row by the offset, so an offset of (3, -2) moves (10, 10) to
	/// (13, 8).
	/// </summary>
	internal void Translate(PointF offset)
    {
		int num;

		PointF pointF;
		num = 0;
		while (num < GetCount())
		{
			pointF = this[num].GetLocation();
			this[num].SetLocation(new PointF(pointF.X + offset.X, pointF.Y + offset.Y));
			num++;
		}
	}

	/// <summary>
	/// Averages the n node scales together with the n-1 horizontal gaps between neighbours, giving
	/// 2n-1 values in all; for example, scales 4 and 6 with a gap of 2 give (6 + 2 + 4) / 3 = 4.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal override float GetScale() {
		float num = GetCount() > 0 ? this[GetCount() - 1].GetScale() : 0f;
		for (int i = 0; i < GetCount() - 1; i++) {
			num += (float)LayoutMath.HorizontalGapBetween(this[i], this[i + 1]);
			num += this[i].GetScale();
		}
		// An empty list returns 0 here, before the divisor 2 * 0 - 1 = -1 would be used.
		if (GetCount() <= 0) {
			return 0f;
		}
		return num / (float)(2 * GetCount() - 1);
	}

	[System.Runtime.CompilerServices.IndexerName("Item")]
	internal PathNode2 this[int index] {
		get {
            // With several rows, GetSingleCount throws ArgumentException; with no row, or with an
            // index outside the row, an InvalidOperationException is thrown.
            if (GetSingleCount() == 1)
            {
                if (index >= 0 && index < elements[0].Count)
                {
                    return elements[0][index];
                }
                throw new InvalidOperationException(StringDecoder2.GetString(1580688084));
            }
            throw new InvalidOperationException(StringDecoder2.GetString(1580688022));
        }
	}

	/// <summary>
	/// Returns true as soon as any enumerated cursor's current node equals the given node.
	/// </summary>
	internal bool ContainsItem(PathNode2 node)
    {
        foreach (GridCursor cursor in this)
        {
            if (cursor.GetCurrent() == node)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the tallest label height among direct shapes and among the shapes reached through a
    /// ScriptedAtom's own cursors and its atom collection. Other nodes add nothing, and an empty
    /// group gives 0.
    /// </summary>
    internal float MaxHeight()
    {
        float num = 0f;
        foreach (GridCursor cursor in this)
        {
            ShapeElement3 shape = cursor.GetCurrent() as ShapeElement3;
            if (shape != null)
            {
                // The height comes from measuring the shape's label with its path style.
                num = Math.Max(num, shape.GetPathStyle().foav(shape.GetLabel()).Height);
                continue;
            }
            ScriptedAtom atom = cursor.GetCurrent() as ScriptedAtom;
            if (atom != null)
            {
                IEnumerator<GridCursor> enumerator2 = atom.GetEnumerator();
                try
                {
                    while (enumerator2.MoveNext())
                    {
                        GridCursor cursor2 = enumerator2.Current;
                        num = MaxHeightOf(num, cursor2);
                    }
                }
                finally
                {
                    enumerator2?.Dispose();
                }
                enumerator2 = atom.ToAtomCollection().GetEnumerator();
                try
                {
                    while (enumerator2.MoveNext())
                    {
                        GridCursor cursor3 = enumerator2.Current;
                        num = MaxHeightOf(num, cursor3);
                    }
                }
                finally
                {
                    enumerator2?.Dispose();
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Only a ShapeElement3 cursor can raise the height, so an atom nested inside an atom is not
    /// measured.
    /// </summary>
    private static float MaxHeightOf(float height, GridCursor cursor)
    {
        ShapeElement3 shape = cursor.GetCurrent() as ShapeElement3;
		if (shape != null)
		{
			float currentHeight = height;
			SizeF size = shape.GetPathStyle().foav(shape.GetLabel());
			height = Math.Max(currentHeight, size.Height);
		}
		return height;
    }

    /// <summary>
    /// Adds up this value over every enumerated node.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override float __n611c9a8794f051bcab77dcbd()
    {
        float num = 0f;
        foreach (GridCursor cursor in this)
        {
            num += cursor.GetCurrent().__n611c9a8794f051bcab77dcbd();
        }
        return num;
    }

    internal int GetSingleCount()
    {
        // Zero or one row is returned as the count, and more rows throw, so the indexer and
        // GetLocation fail instead of reading an arbitrary row.
        if (RowCount() <= 1)
        {
            return RowCount();
        }
        throw new ArgumentException(StringDecoder2.GetString(1580690793));
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override PointF GetLocation()
    {
        // Reads the first node, so an empty list throws through the indexer.
        return this[0].GetLocation();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetLocation(PointF location)
    {
        base.SetLocation(location);
    }

    internal int GetCount()
    {
        // Returns 0 unless elements reports exactly one row through gtir().
        return (elements.gtir() == 1) ? elements[0].Count : 0;
    }
}
