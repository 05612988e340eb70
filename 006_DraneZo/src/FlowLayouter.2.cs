/*
 * Splits a flow of content children across pages: each page gets its size from a first, odd or
 * even page setup, each pending child is measured and cut at the page bottom, and what does not
 * fit carries over to the next page. Layout drives the page loop, ComputeBounds gathers and trims
 * measured rectangles through a shared LayoutContext, SplitChild recurses into groups to divide
 * them, and GetPageFrame turns a setup into a usable area. Finished pages are appended to the
 * content object passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class FlowLayouter
{
	/// <summary>
	/// An id plus a list of child nodes; the one-argument constructor starts with an empty list,
	/// the other stores the caller's list as given.
	/// </summary>
	private sealed class TreeNode
	{
		private int id;

		private List<TreeNode> children;

		public TreeNode(int id)
		{
			SetId(id);
			SetChildren(new List<TreeNode>());
		}

		public TreeNode(int id, List<TreeNode> children)
		{
			SetId(id);
			SetChildren(children);
		}

		public int GetId()
		{
			return id;
		}

		private void SetId(int id)
		{
			this.id = id;
		}

		public List<TreeNode> GetChildren()
		{
			return children;
		}

		private void SetChildren(List<TreeNode> children)
		{
			this.children = children;
		}
	}

	/// <summary>
	/// Delegates cached in static fields: each is created through ?? the first time ComputeBounds
	/// needs it and reused on later calls, with Instance as the target of the method-based ones.
	/// </summary>
	[Serializable]
	private sealed class FuncCache
	{
		public static Func<ktf, ChildCopy, ktf> TransformSelector;

		public static Func<KeyValuePair<ChildCopy, RectangleF>, bool> EntryFilter;

		public static Func<KeyValuePair<ChildCopy, RectangleF>, RectangleF> ValueSelector;

		public static Func<RectangleF, float> TopSelector;

		public static Func<RectangleF, float> BottomSelector;

		public static Func<KeyValuePair<ChildCopy, RectangleF>, ChildCopy> KeySelector;

		public static readonly FuncCache Instance = new FuncCache();

		internal RectangleF SelectValue(KeyValuePair<ChildCopy, RectangleF> entry)
		{
			return entry.Value;
		}

		internal float SelectTop(RectangleF rect)
		{
			return rect.Top;
		}

		internal float SelectBottom(RectangleF rect)
		{
			return rect.Bottom;
		}

		internal ChildCopy SelectKey(KeyValuePair<ChildCopy, RectangleF> entry)
		{
			return entry.Key;
		}
	}

	/// <summary>
	/// State shared by the measuring callback and the bottom-limit filter during one ComputeBounds
	/// call.
	/// </summary>
	private sealed class LayoutContext
	{
		public Dictionary<ChildCopy, RectangleF> Positions;

		public float MaxTop;

		public float Scale;

		internal RectangleF StoreRect(RectangleF rect, ChildCopy child)
		{
			// A child reported more than once keeps only its last rectangle; the rectangle goes
			// back to the caller unchanged.
			Positions[child] = rect;
			return rect;
		}

		internal bool IsBeforeLimit(float bottom)
		{
			// Rejects bottoms five or more page heights (Scale) past the lowest top, e.g. MaxTop
			// 60 and Scale 100 accept bottoms under 560.
			return bottom < MaxTop + 5f * Scale;
		}
	}

	private aec source;

	public FlowLayouter(aec source)
	{
		this.source = source;
	}

	/// <summary>
	/// Returns the same content object with one page appended per pass; in unbounded mode the frame
	/// is infinite, so every child fits and the loop runs once.
	/// </summary>
	public aaan Layout(IGradientBuilder builder, aaan content, bool unbounded)
	{
		int num = 1;
		float val = 0f;
		List<rew> list = new List<rew>();
		List<ChildCopy> pending = new List<ChildCopy>();
		foreach (ChildCopy child in content)
		{
			pending.Add(child);
		}

		do
		{
			// Page numbers start at 1, which selects the first-page setup in GetPageFrame.
			int index = num++;
			Tuple<qve, RectangleF> tuple = GetPageFrame(index);
			rew obj2 = new rew(tuple.Item1, content.gpqv());
			// The page gets the negated running height val, matching the Y shift of the frame
			// below.
			obj2.emwe().__na2deddb57dad513005f499d7(0f, (float)(-gcr.bzsj(val).avcp(Dimension.dveg)));
			list.Add(obj2);
			RectangleF Item = tuple.Item2;
			// Moving the frame down by the height already used makes each page cover the next
			// slice, e.g. pages of height 700 cover 0-700, then 700-1400.
			Item.Y += val;
			if (unbounded)
			{
				Item.Width = float.PositiveInfinity;
				Item.Height = float.PositiveInfinity;
			}

			List<ChildCopy> list2 = new List<ChildCopy>();
			foreach (ChildCopy child in pending)
			{
				// Bounds are measured again for each child on each page, with the page height as
				// scale.
				Dictionary<ChildCopy, RectangleF> dictionary = ComputeBounds(builder, child, Item.Height);
				Tuple<ChildCopy, ChildCopy> tuple2 = SplitChild(child, Item, dictionary);
				if (tuple2.Item1 != null)
				{
					obj2.dccr(tuple2.Item1);
				}

				if (tuple2.Item2 != null)
				{
					list2.Add(tuple2.Item2);
				}
			}

			// Stops once nothing spills over; otherwise the remainders become the next page's
			// pending list.
			if (list2.Count == 0)
			{
				break;
			}

			pending = list2;
			val += Item.Height;
		} while (!unbounded);

		foreach (rew item in list)
		{
			content.dccr(item);
		}

		return content;
	}

	/// <summary>
	/// Records every rectangle the child reports under its hint transform, or a fixed fallback
	/// transform, then clips rectangles past a cutoff. Example, scale 100, non-group spans 0-40,
	/// 50-90, 60-900: MaxTop 60, limit 560, cutoff 90, so the last height becomes 30.
	/// </summary>
	internal static Dictionary<ChildCopy, RectangleF> ComputeBounds(IGradientBuilder builder, ChildCopy child, float scale)
	{
		LayoutContext context = new LayoutContext();
		context.Scale = scale;
		HintNode hint = child.__ne28047e1f2ef7ae165844f7c() as HintNode;
		ktf transform;
		if (hint != null)
		{
			transform = hint.crpr();
		}
		else
		{
			transform = dll.bhnm(1f, 0f, 0f, 1f, 0f, 0f);
		}

		context.Positions = new Dictionary<ChildCopy, RectangleF>();
		child.__n3ab4fb2bc46225b04b126683(builder, transform,
			new Func<RectangleF, ChildCopy, RectangleF>(context.StoreRect),
			FuncCache.TransformSelector ??
			(FuncCache.TransformSelector = (ktf current, ChildCopy item) => current));
		// Group (lhl) entries are left out of MaxTop and the cutoff, but are still clipped below.
		List<RectangleF> list = Enumerable.ToList(Enumerable.Select(
			Enumerable.Where(context.Positions,
				(KeyValuePair<ChildCopy, RectangleF> entry) => !(entry.Key is lhl)),
			FuncCache.ValueSelector ??
			(FuncCache.ValueSelector =
				new Func<KeyValuePair<ChildCopy, RectangleF>, RectangleF>(FuncCache.Instance.SelectValue))));
		context.MaxTop = ((list.Count != 0)
			? Enumerable.Max(Enumerable.Select(list,
				FuncCache.TopSelector ??
				(FuncCache.TopSelector = new Func<RectangleF, float>(FuncCache.Instance.SelectTop))))
			: 0f);
		// If no bottom is under the limit, DefaultIfEmpty makes the cutoff 0 instead of throwing.
		float num = ((list.Count != 0)
			? Enumerable.Max(Enumerable.DefaultIfEmpty(Enumerable.Where(Enumerable.Select(list,
					FuncCache.BottomSelector ??
					(FuncCache.BottomSelector = new Func<RectangleF, float>(FuncCache.Instance.SelectBottom))),
				new Func<float, bool>(context.IsBeforeLimit)), 0f))
			: 0f);
		// Keys are copied to a list first so entries can be overwritten inside the loop.
		foreach (ChildCopy item in Enumerable.ToList(Enumerable.Select(context.Positions,
			         FuncCache.KeySelector ??
			         (FuncCache.KeySelector =
				         new Func<KeyValuePair<ChildCopy, RectangleF>, ChildCopy>(FuncCache.Instance.SelectKey)))))
		{
			RectangleF rectangleF = context.Positions[item];
			if (rectangleF.Bottom > num)
			{
				// Height becomes cutoff minus Top, which is negative when the rectangle starts
				// below the cutoff.
				rectangleF.Height = num - rectangleF.Top;
				context.Positions[item] = rectangleF;
			}
		}

		return context.Positions;
	}

	/// <summary>
	/// Returns (part for this page, part for later), with null on a side the child does not reach;
	/// every child visited, group members included, needs an entry in positions or the indexer
	/// throws KeyNotFoundException.
	/// </summary>
	private Tuple<ChildCopy, ChildCopy> SplitChild(ChildCopy child, RectangleF area, Dictionary<ChildCopy, RectangleF> positions)
	{
		RectangleF bq = positions[child];
		// Starting exactly at the bottom counts as not fitting; ending exactly at it counts as
		// fitting.
		if (bq.Top >= area.Bottom)
		{
			return Tuple.Create<ChildCopy, ChildCopy>(null, child);
		}

		if (bq.Bottom <= area.Bottom)
		{
			return Tuple.Create<ChildCopy, ChildCopy>(child, null);
		}

		lhl group = child as lhl;
		if (group == null)
		{
			// A straddling non-group child goes on this page as the call's result and also stays
			// pending as itself.
			return Tuple.Create<ChildCopy, ChildCopy>(child.__n0bf0b9186cf36827a13c7f6b(), child);
		}

		// A straddling group gets two objects from the same call, filled member by member from
		// recursive splits; both are returned even when one has no members.
		lhl head = child.__n0bf0b9186cf36827a13c7f6b() as lhl;
		lhl tail = child.__n0bf0b9186cf36827a13c7f6b() as lhl;
		foreach (ChildCopy item in group)
		{
			Tuple<ChildCopy, ChildCopy> tuple = SplitChild(item, area, positions);
			if (tuple.Item1 != null)
			{
				head.dccr(tuple.Item1);
			}

			if (tuple.Item2 != null)
			{
				tail.dccr(tuple.Item2);
			}
		}

		return Tuple.Create<ChildCopy, ChildCopy>(head, tail);
	}

	public Tuple<qve, RectangleF> GetPageFrame(int pageNumber)
	{
		// Page 1 uses the first-page setup, other odd numbers the odd setup, even numbers the even
		// setup.
		qve qve = ((pageNumber != 1) ? ((pageNumber % 2 == 1) ? GetOddPageSetup() : GetEvenPageSetup()) : GetFirstPageSetup());
		oas oas = qve.ejjs().agrc();
		oas oas2 = qve.ejjs().agra();
		// Each amount is subtracted only when its glyt() check is false; frbn and frbj reduce the
		// width, frbh and frbl the height.
		if (qve.ejju() != null)
		{
			if (!qve.ejju().frbn().glyt())
			{
				oas -= qve.ejju().frbn().glyq();
			}

			if (!qve.ejju().frbj().glyt())
			{
				oas -= qve.ejju().frbj().glyq();
			}

			if (!qve.ejju().frbh().glyt())
			{
				oas2 -= qve.ejju().frbh().glyq();
			}

			if (!qve.ejju().frbl().glyt())
			{
				oas2 -= qve.ejju().frbl().glyq();
			}
		}

		return new Tuple<qve, RectangleF>(qve,
			new RectangleF(0f, 0f, (float)oas.avcp(Dimension.dveh), (float)oas2.avcp(Dimension.dveh)));
	}

	private qve GetFirstPageSetup()
	{
		// Falls back to the odd setup when cuvw is null.
		if (source.aimh().cuvw() != null)
		{
			return source.aimh().cuvw();
		}

		return GetOddPageSetup();
	}

	private qve GetOddPageSetup()
	{
		if (source.aimh().cuvs() != null)
		{
			return source.aimh().cuvs();
		}

		return source.aimh().cuvu();
	}

	private qve GetEvenPageSetup()
	{
		// Even pages use cuvt whenever cuvs is set, otherwise cuvu, the same fallback as odd
		// pages.
		if (source.aimh().cuvs() != null)
		{
			return source.aimh().cuvt();
		}

		return source.aimh().cuvu();
	}
}
