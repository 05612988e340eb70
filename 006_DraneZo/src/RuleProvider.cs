/*
 * Scans a document's kcq nodes, picked by one fixed key, and reports a zwq descriptor for each
 * node where a fixed marker string appears in one of two attribute values. The marker may be on
 * the node itself or on any of its Options. The constructor passes identifying strings to the base
 * and registers the same selector key through ethj. Predicates keeps its delegates in static
 * fields, so each is created on first use and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class RuleProvider : rtv, gkx
{
	[Serializable]
	private sealed class Predicates
	{
		public static readonly Predicates Instance;

		public static Func<NodeRef, kcq> CastToItem;

		public static Func<NodeRef, bool> IsNamedFilter;

		public static Func<NodeRef, bool> HasTagFilter;

		public static Func<NodeRef, bool> IsHiddenFilter;

		public static Func<NodeRef, bool> HiddenTagFilter;

		internal bool IsNamed(NodeRef node)
		{
			return node.gtwe(StringTable3.evnc(561351213));
		}

		internal bool HasTag(NodeRef node)
		{
			return node.gtvy(StringTable3.evnc(561351213)).Contains(StringTable3.evnc(561356533));
		}

		internal bool IsHidden(NodeRef node)
		{
			return node.gtwe(StringTable3.evnc(561356490));
		}

		static Predicates()
		{
			Instance = new Predicates();
		}
	}

	public RuleProvider()
		: base(StringTable3.evnc(561356507), StringTable3.evnc(561356461))
	{
		gjzv(StringTable3.evnc(561356474));
		ethj(new string[1] { StringTable3.evnc(561350526) });
	}

	internal override IList<zwq> GetDescriptors(rvn document)
	{
		List<zwq> list = new List<zwq>();
		kcq current = default(kcq);
		// Each node is cast with as, so one that is not a kcq becomes null.
		IEnumerator<kcq> enumerator = document.gcax(StringTable3.evnc(561350526)).Select(Predicates.CastToItem ?? (Predicates.CastToItem = (NodeRef node) => node as kcq)).GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				current = enumerator.Current;
				kqe item = new kqe(current);
				bool flag = false;
				// Each Contains call sits behind a null check. The second attribute is read only
				// when the first gave no match, so the flag stays true once set.
				if (current.gtvy(StringTable3.evnc(561351213)) != null)
				{
					flag = current.gtvy(StringTable3.evnc(561351213)).Contains(StringTable3.evnc(561356533));
				}
				if (current.gtvy(StringTable3.evnc(561356490)) != null && !flag)
				{
					flag = current.gtvy(StringTable3.evnc(561356490)).Contains(StringTable3.evnc(561356533));
				}
				if (current.Options != null && !flag)
				{
					// An option matches when it passes the gtwe test for the first attribute and
					// that attribute contains the marker. It also matches when it passes the test
					// for the second attribute and that attribute contains the marker.
					flag = current.Options.Where(Predicates.IsNamedFilter ?? (Predicates.IsNamedFilter = Predicates.Instance.IsNamed)).Where(Predicates.HasTagFilter ?? (Predicates.HasTagFilter = Predicates.Instance.HasTag)).Any()
						|| current.Options.Where(Predicates.IsHiddenFilter ?? (Predicates.IsHiddenFilter = Predicates.Instance.IsHidden)).Where((NodeRef option) => option.gtvy(StringTable3.evnc(561356490)).Contains(StringTable3.evnc(561356533))).Any();
				}
				if (flag)
				{
					// Each matching node yields one descriptor, built from this provider, gjzw()
					// and the kqe wrapper, in document order.
					list.Add(new zwq(this, gjzw(), item));
				}
			}
		}
		finally
		{
			enumerator?.Dispose();
		}
		return list;
	}
}
