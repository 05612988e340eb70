/*
 * Collects characters into one buffer and records a SyntaxSpan for each appended run, linking that
 * character range to a Node10. Process takes per-character levels from LineBreaker3.fgtn and
 * splits spans where the level changes. It then sets minimum orders on ancestor nodes and applies
 * each span's index. ToString serializes the root, the escaped text and the spans.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class TextSpanBuilder
{
	private Node10 root;

	private StringBuilder text;

	private List<SyntaxSpan> spans;

	public TextSpanBuilder(Node10 authority)
	{
		root = authority;
		text = new StringBuilder();
		spans = new List<SyntaxSpan>();
	}

	public Node10 GetRoot()
	{
		return root;
	}

	/// <summary>
	/// Records one span for the whole run read from the cursor, from the buffer length before the
	/// run up to that length plus the characters added.
	/// </summary>
	public void Append(CharCursor cursor, Node10 authority)
	{
		if (cursor != null && cursor.IsEmpty())
		{
			int length = text.Length;
			int num = length;
			while (cursor.IsEmpty())
			{
				char current = cursor.PeekChar();
				text.Append(current);
				num++;
			}
			spans.Add(new SyntaxSpan(authority, length, num));
		}
	}

	public void Append(char c, Node10 authority)
	{
		// A zero character is ignored; otherwise the span is one character wide, e.g. with 5
		// characters buffered it covers 5 to 6.
		if (c != 0)
		{
			int length = text.Length;
			int num = length + 1;
			text.Append(c);
			spans.Add(new SyntaxSpan(authority, length, num));
		}
	}

	public bool IsEmpty()
	{
		return text.Length == 0;
	}

	public void Process()
	{
		// Indexing spans[0] needs at least one appended span; the first span's node decides the
		// layout source.
		ILayoutSource source = ElementHandler.FindInChain(spans[0].GetNode());
		if (source != null)
		{
			ApplyLevels(source.GetLeft(), source.GetRoot());
		}
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1579570479) + root.__n3fabb84777053298af0acb1f() + StringDecoder2.GetString(1579570464) + CharacterClassifier3.EscapeXml(text.ToString()) + StringDecoder2.GetString(1580706472));
		stringBuilder.Append(StringDecoder2.GetString(1579570485));
		bool flag = true;
		foreach (SyntaxSpan item in spans)
		{
			if (flag)
			{
				flag = false;
			}
			else
			{
				stringBuilder.Append(',');
			}
			stringBuilder.Append(item.Serialize());
		}
		stringBuilder.Append(StringDecoder2.GetString(1579570625));
		return stringBuilder.ToString();
	}

	private void ApplyLevels(ObjectKind4 kind, TextEncoding2 encoding)
	{
		int[] array = LineBreaker3.fgtn(new CharArrayWrapper(text.ToString().ToCharArray()), kind, spans);
		if (array != null)
		{
			// For Ansi every level is raised by one, so [0,0,1] becomes [1,1,2].
			if (encoding == TextEncoding2.Ansi)
			{
				int num = 0;
				while (num < array.Length)
				{
					array[num]++;
					num++;
				}
			}
			// Splitting comes first so that each span has a single level before min orders and
			// indices are applied.
			SplitSpans(array);
			UpdateMinOrders(kind);
			ApplyIndices();
		}
	}

	private void SplitSpans(int[] offsets)
	{
		List<SyntaxSpan> list = new List<SyntaxSpan>(spans.Count);
		foreach (SyntaxSpan item in spans)
		{
			list.AddRange(SplitSpan(item, offsets));
		}
		if (!list.Equals(spans))
		{
			spans = list;
		}
	}

	private static List<SyntaxSpan> SplitSpan(SyntaxSpan oldSection, int[] offsets)
	{
		List<SyntaxSpan> list = new List<SyntaxSpan>();
		Node10 authority = oldSection.GetNode();
		int num = oldSection.GetStart();
		int end = oldSection.GetEnd();
		int num3;
		// Groups consecutive positions with equal levels, so levels [0,0,1,1] over a span from 0
		// to 4 give pieces 0–2 at level 0 and 2–4 at level 1; offsets is indexed by absolute text
		// position.
		for (int num2 = num; num2 < end; num2 = num3)
		{
			int num4 = (num3 = num2);
			int num5 = offsets[num4];
			while (num3 < end && offsets[num3] == num5)
			{
				num3++;
			}
			// When a single run covers the whole span, the existing span is reused and only its
			// index is set.
			if (oldSection.GetStart() == num4 && oldSection.GetEnd() == num3)
			{
				oldSection.SetIndex(num5);
			}
			else
			{
				oldSection = new SyntaxSpan(authority, num, num4, num3, num5);
			}
			list.Add(oldSection);
		}
		return list;
	}

	private void ApplyIndices()
	{
		foreach (SyntaxSpan item in spans)
		{
			item.ApplyIndex();
		}
	}

	private void UpdateMinOrders(ObjectKind4 kind)
	{
		int order = ((kind == ObjectKind4.Secondary) ? 1 : 0);
		foreach (SyntaxSpan item in spans)
		{
			Node10 node = item.GetNode();
			ApplyMinOrder(node, order);
		}
	}

	private static void ApplyMinOrder(Node10 node, int order)
	{
		// Climbs via ajwp() to the first TreeNodeBase with default placement and sets its min
		// order only if that order is still negative.
		for (Node10 current = node; current != null; current = current.ajwp())
		{
			if (current is TreeNodeBase treeNode)
			{
				if (treeNode.IsDefaultPlacement())
				{
					if (treeNode.GetMinOrder() >= 0)
					{
						break;
					}
					treeNode.UpdateMinOrder(order);
					return;
				}
			}
		}
	}
}
