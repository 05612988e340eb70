/*
 * Accumulates a path from relative moves. Each move is scaled, passed through a 2x2 matrix that
 * starts as identity, rounded by cgcc and added to the running position. It is then stored with
 * both its delta and its absolute point. SetOrigin and SetTransform change the state that later
 * moves use, so call them before the moves they should affect.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class PathBuilder9 : IEnumerable<Item2>, IEnumerable
{
	[IndexerName("Point")]
	public Item2 this[int index]
	{
		get
		{
			if (index < 0 || index >= this.items.Count)
			{
				return null;
			}
			return this.items[index];
		}
	}

	public PathBuilder9(float scale)
	{
		this.items = new List<Item2>();
		this.scale = scale;
	}

	public void AddPoint(int dx, int dy, bool first, bool second)
	{
		// For example, scale 2 with the identity matrix turns dx 3, dy -1 into deltas cgcc(6) and
		// cgcc(-2), which are added to the current position.
		int num = UnitConverter2.cgcc((float)dx * this.scale * this.m11 + (float)dy * this.scale * this.m12);
		int num2 = UnitConverter2.cgcc((float)dx * this.scale * this.m21 + (float)dy * this.scale * this.m22);
		this.currentX += num;
		this.currentY += num2;
		Item2 item = new Item2(num, num2, this.currentX, this.currentY, first, second);
		// A new item is dropped only when both it and the last stored item report cocn(), though
		// the position above has already advanced; Last() returns null on an empty list because
		// the indexer returns null for index -1.
		if (this.Last() == null || !this.Last().cocn() || !item.cocn())
		{
			this.items.Add(item);
		}
	}

	internal void SetOrigin(int x, int y)
	{
		this.currentX = UnitConverter2.cgcc((float)x * this.scale);
		this.currentY = UnitConverter2.cgcc((float)y * this.scale);
	}

	internal void SetTransform(float m11, float m12, float m21, float m22)
	{
		this.m11 = m11;
		this.m12 = m12;
		this.m21 = m21;
		this.m22 = m22;
	}

	public int Count()
	{
		return this.items.Count;
	}

	private Item2 Last()
	{
		return this[this.items.Count - 1];
	}

	public IEnumerator<Item2> GetEnumerator()
	{
		return this.items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	private int currentX;

	private int currentY;

	private readonly List<Item2> items;

	private readonly float scale;

	private float m11 = 1f;

	private float m12;

	private float m21;

	private float m22 = 1f;
}
