/*
 * Holds several unrelated internal helpers: a pipeline step that runs an execution plan
 * synchronously or as a tracked task, bidirectional-text classification and splitting into display
 * runs, a reader for a per-glyph offset table, a renderer that turns stored outline points into
 * move, line and quadratic commands, and a four-part comparable key. The types share no state with
 * one another. They connect only through collaborators supplied from elsewhere, such as the stream
 * context, the font objects and the path sink.
 */
using System.Runtime.CompilerServices;

internal sealed class AsyncStepHandler : NotifierBase
{
	public override bool Accept(StreamContext context)
	{
		return true;
	}

	/// <summary>
	/// With a task tracker in scope, the plan starts asynchronously and its task is handed to the
	/// tracker; otherwise it runs to completion on the executor first. In both cases Dispatch runs
	/// after the plan has been started or finished.
	/// </summary>
	public override void Process(StreamContext context)
	{
		TaskTracker tracker = context.GetScope().GetTaskTracker();
		if (tracker != null)
		{
			StartTracked(context, tracker);
			Dispatch(context);
		}
		else
		{
			context.GetScope().GetServices().GetExecutor().Execute(context.GetContext().GetPlan(), context.GetChannel());
			Dispatch(context);
		}
	}

	private static void StartTracked(StreamContext context, TaskTracker tracker)
	{
		// Cancellation is checked before ExecuteAsync, so a token that is already cancelled throws
		// here and no task is created or tracked.
		System.Threading.CancellationToken cancellationToken = tracker.GetCallerToken();
		cancellationToken.ThrowIfCancellationRequested();
		ExecutionPlan codeCommentStream = context.GetContext().GetPlan();
		System.Threading.Tasks.Task task = context.GetScope().GetServices().GetExecutor().ExecuteAsync(codeCommentStream, context.GetChannel(), tracker.GetCallerToken());
		if (task == null)
		{
			throw new System.InvalidOperationException(StringDecoder2.GetString(1580262022));
		}
		// An unfinished task is rejected when the plan's state is still the default value, and the
		// message carries the plan's target; a task that has already completed is tracked even in
		// that case.
		if (!task.IsCompleted && codeCommentStream.GetState() == default)
		{
			throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580264779), (object)codeCommentStream.GetTarget()));
		}
		tracker.Track(task);
	}
}
internal sealed partial class BidiText
{
	public sealed class BidiRun
	{
		private string text;

		private bool isRtl;

		internal BidiRun(string text, bool isRtl)
		{
			this.text = text;
			this.isRtl = isRtl;
		}

		public string GetText()
		{
			return this.text;
		}

		public void SetText(string value)
		{
			text = value;
		}

		public bool GetIsRtl()
		{
			return this.isRtl;
		}

		public void SetIsRtl(bool value)
		{
			isRtl = value;
		}
	}

	private static byte[] rangeCategories;

	private static int[] rangeEnds;

	private static int[] rangeStarts;

	private static byte[] hebrewArabicCategories;

	private static byte[] latinCategories;

	/// <summary>
	/// Code points up to 255 and 1424–1791 come straight from two dense tables, the second indexed
	/// from 1424. Anything else is binary-searched in the sorted range starts. For example, with
	/// starts {10, 20} and ends {15, 25}, code point 12 gives ~1, so num becomes 1 and 12 ≤ ends[0]
	/// yields rangeCategories[0]; code point 17 exceeds 15 and falls back to LeftToRight.
	/// </summary>
	internal static BidiCategory GetBidiCategory(int codePoint)
	{
		if (codePoint <= 255)
		{
			return (BidiCategory)latinCategories[codePoint];
		}
		if (codePoint >= 1424 && codePoint <= 1791)
		{
			return (BidiCategory)hebrewArabicCategories[codePoint - 1424];
		}
		int num = System.Array.BinarySearch(rangeStarts, codePoint);
		if (num >= 0)
		{
			return (BidiCategory)rangeCategories[num];
		}
		// The complement is the insertion point, so the candidate range is the one just before it;
		// an insertion point of 0 means the value lies below every start.
		num = ~num;
		if (num == 0)
		{
			return BidiCategory.LeftToRight;
		}
		if (codePoint <= rangeEnds[num - 1])
		{
			return (BidiCategory)rangeCategories[num - 1];
		}
		return BidiCategory.LeftToRight;
	}

	internal static bool IsRightToLeft(char c)
	{
		// These are the Hebrew, Arabic, Arabic Supplement and Arabic Presentation Forms blocks,
		// tested by fixed range and not through the category tables.
		if ((c >= '\u0600' && c <= '\u06FF') || (c >= '\u0750' && c <= '\u077F') || (c >= '\u0590' && c <= '\u05FF') || (c >= '\uFE70' && c <= '\uFEFF') || (c >= '\uFB50' && c <= '\uFDFF'))
		{
			return true;
		}
		return false;
	}

	internal static bool IsRtlCategory(char c)
	{
		BidiCategory category = GetBidiCategory(c);
		// This relies on the declared order of BidiCategory placing every right-to-left category
		// between these two members.
		if (category >= BidiCategory.RightToLeft && category <= BidiCategory.RightToLeftOverride)
		{
			return true;
		}
		return false;
	}

	public static bool ContainsRtl(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (IsRtlCategory(text[i]))
			{
				return true;
			}
		}
		return false;
	}

	public static bool ContainsNeutral(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (GetBidiCategory(text[i]) == BidiCategory.OtherNeutral)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Popping returns the items in reverse push order and leaves the stack empty.
	/// </summary>
	internal static string PopAllToString(System.Collections.Generic.Stack<object> stack)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		while (stack.Count > 0)
		{
			stringBuilder.Append(stack.Pop());
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Splits text into alternating runs by RTL category, starting from an assumed left-to-right
	/// state; an empty leading run is not emitted. For example, two Latin letters, two Hebrew
	/// letters and one Latin letter yield three parts.
	/// </summary>
	internal static string[] SplitByDirection(string text)
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		bool flag = false;
		for (int i = 0; i < text.Length; i++)
		{
			if (IsRtlCategory(text[i]) == flag)
			{
				stringBuilder.Append(text[i]);
				continue;
			}
			if (stringBuilder.Length > 0)
			{
				list.Add(stringBuilder.ToString());
				stringBuilder.Remove(0, stringBuilder.Length);
			}
			flag = !flag;
			stringBuilder.Append(text[i]);
		}
		if (stringBuilder.Length > 0)
		{
			list.Add(stringBuilder.ToString());
		}
		return list.ToArray();
	}

	/// <summary>
	/// Text with neither RTL nor neutral characters becomes a single left-to-right run. Otherwise
	/// each space-separated word becomes one or more runs, and runs from words other than the last
	/// are followed by a separator run or a trailing space.
	/// </summary>
	public static System.Collections.Generic.List<BidiRun> BuildBidiRuns(string text)
	{
		int num = 0;
		System.Collections.Generic.List<BidiRun> list = new System.Collections.Generic.List<BidiRun>();
		if (ContainsRtl(text) || ContainsNeutral(text))
		{
			System.Collections.Generic.Stack<BidiRun> stack = new System.Collections.Generic.Stack<BidiRun>();
			string[] array = text.Split(' ');
			num = 0;
			while (num < array.Length)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				if (ContainsRtl(array[num]))
				{
					string[] array2 = SplitByDirection(array[num]);
					for (int i = 0; i < array2.Length; i++)
					{
						string part = array2[i];
						if (ContainsRtl(part))
						{
							// RTL parts are stored with their characters reversed; left-to-right
							// parts within the same word keep their order.
							for (int num2 = part.Length - 1; num2 >= 0; num2--)
							{
								stringBuilder.Append(part[num2]);
							}
						}
						else
						{
							stringBuilder.Append(part);
						}
						stack.Push(new BidiRun(stringBuilder.ToString(), ContainsRtl(array2[i])));
						stringBuilder.Length = 0;
					}
					// Moving every item onto a second stack and then popping restores the order
					// the parts were pushed in, so the parts of a word end up in the list in their
					// original sequence.
					System.Collections.Generic.Stack<BidiRun> stack2 = new System.Collections.Generic.Stack<BidiRun>();
					while (stack.Count > 0)
					{
						stack2.Push(stack.Pop());
					}
					stack = stack2;
					while (stack.Count > 0)
					{
						list.Add(stack.Pop());
					}
					if (num != array.Length - 1)
					{
						list.Add(new BidiRun(StringDecoder2.GetString(1580706615), isRtl: false));
					}
				}
				else if (ContainsNeutral(array[num]))
				{
					// A word with neutral characters but no RTL character is kept as is and
					// flagged as right-to-left.
					list.Add(new BidiRun(array[num], isRtl: true));
					if (num != array.Length - 1)
					{
						list.Add(new BidiRun(StringDecoder2.GetString(1580706615), isRtl: false));
					}
				}
				else
				{
					stringBuilder.Append(array[num]);
					if (num != array.Length - 1)
					{
						stringBuilder.Append(' ');
					}
					list.Add(new BidiRun(stringBuilder.ToString(), isRtl: false));
				}
				num++;
			}
		}
		else
		{
			list.Add(new BidiRun(text, isRtl: false));
		}
		return list;
	}
}
internal sealed class ValueTableSection : DataBlock2
{
	internal sealed class ValueTable
	{
		private readonly System.Collections.Generic.List<uint> values;

		internal ValueTable(int capacity)
		{
			values = new System.Collections.Generic.List<uint>(capacity);
		}

		public int GetCount()
		{
			return values.Count;
		}

		public uint GetValue(int index)
		{
			return values[index];
		}

		public void SetValue(int index, uint value)
		{
			values[index] = value;
		}

		public void Add(uint value)
		{
			values.Add(value);
		}

		/// <summary>
		/// A negative int is cast unchecked to uint, so its bits are reinterpreted rather than
		/// rejected.
		/// </summary>
		public void Add(int value)
		{
			values.Add((uint)value);
		}

		/// <summary>
		/// Returns the live backing list, so changes made by callers show up in the table.
		/// </summary>
		public System.Collections.Generic.List<uint> GetValues()
		{
			return values;
		}
	}

	private ValueTable table;

	internal ValueTable GetTable()
	{
		return table;
	}

	/// <summary>
	/// After the base read, a section that is not streamed is read eagerly from its stored position
	/// and holds GlyphCount + 1 entries. With IndexToLocFormat 0 each entry is a 16-bit value that
	/// is doubled, so 3 glyphs read 4 entries and a stored 0x0010 becomes 32; otherwise 32-bit
	/// values are stored as read. A streamed section gets an empty table.
	/// </summary>
	internal override void Read(BinaryStreamReader reader)
	{
		int i = 0;
		base.Read(reader);
		if (!IsStreamed())
		{
			reader.SeekTo(GetPosition());
			int num = 1 + GetSource().GetFont().GetMaxProfile().GlyphCount;
			table = new ValueTable(num);
			if (GetSource().GetFont().GetHeader().IndexToLocFormat == 0)
			{
				for (int i2 = 0; i2 < num; i2++)
				{
					table.Add(reader.ReadUInt16() * 2u);
				}
			}
			else
			{
				for (i = 0; i < num; i++)
				{
					table.Add(reader.ReadUInt32());
				}
			}
		}
		else
		{
			table = new ValueTable(1);
		}
	}
}
internal sealed class ScaledPathRenderer : IShapeDrawer
{
	private readonly SegmentCollection3 segments;

	public ScaledPathRenderer(int unitsPerEm)
	{
		// The stored points are scaled so that one em spans 1024 units; for example, 2048 units
		// per em gives a factor of 0.5.
		segments = new SegmentCollection3(1024f / (float)unitsPerEm);
	}

	internal SegmentCollection3 GetPoints()
	{
		return segments;
	}

	/// <summary>
	/// Walks the points in order, starting each contour with MoveTo and mapping Y to its negation.
	/// A point that is leaf or marked produces a line. Two consecutive non-leaf points produce a
	/// quadratic curve that ends at a point synthesized halfway between them. The first point of
	/// each contour is marked so that the contour is closed back to it.
	/// </summary>
	public void Draw(IPathSink sink)
	{
		Draw(sink, 1f);
	}

	public void Draw(IPathSink sink, float scale)
	{
		if (segments.GetSegmentCount() == 0)
		{
			return;
		}
		RangeInfo uRQEdge = segments[0];
		uRQEdge.SetMarked(true);
		RangeInfo uRQEdge2 = uRQEdge;
		System.Drawing.PointF pointF = new System.Drawing.PointF(uRQEdge.GetMinValue(), -uRQEdge.GetMaxValue());
		if (scale != 1f)
		{
			sink.MoveTo(Scale(pointF, scale));
		}
		else
		{
			sink.MoveTo(pointF);
		}
		bool flag = false;
		for (int i = 1; i <= segments.GetSegmentCount(); i++)
		{
			RangeInfo uRQEdge3;
			// At the end of the points, or after a terminal point, the step wraps back to the
			// contour's first point, and the next point becomes the new contour start.
			if (i >= segments.GetSegmentCount() || uRQEdge2.IsTerminal())
			{
				uRQEdge3 = uRQEdge;
				if (segments[i] != null)
				{
					uRQEdge = segments[i];
					uRQEdge.SetMarked(true);
				}
			}
			else
			{
				uRQEdge3 = segments[i];
			}
			if (uRQEdge3.IsLeaf() || uRQEdge3.IsMarked())
			{
				System.Drawing.PointF pointF2 = new System.Drawing.PointF(uRQEdge3.GetMinValue(), -uRQEdge3.GetMaxValue());
				if (flag)
				{
					if (scale != 1f)
					{
						sink.MoveTo(Scale(pointF, scale));
					}
					else
					{
						sink.MoveTo(pointF);
					}
					flag = false;
				}
				if (scale != 1f)
				{
					sink.LineTo(Scale(pointF2, scale));
				}
				else
				{
					sink.LineTo(pointF2);
				}
				pointF = pointF2;
			}
			else
			{
				RangeInfo uRQEdge4;
				if (i + 1 >= segments.GetSegmentCount() || uRQEdge3.IsTerminal())
				{
					uRQEdge4 = uRQEdge;
					if (segments[i + 1] != null)
					{
						uRQEdge = segments[i + 1];
						uRQEdge.SetMarked(true);
					}
				}
				else
				{
					uRQEdge4 = segments[i + 1];
				}
				if (uRQEdge4.IsLeaf())
				{
					System.Drawing.PointF pointF3 = new System.Drawing.PointF(uRQEdge2.GetMinValue(), -uRQEdge2.GetMaxValue());
					System.Drawing.PointF pointF4 = new System.Drawing.PointF(uRQEdge4.GetMinValue(), -uRQEdge4.GetMaxValue());
					if (flag)
					{
						if (scale != 1f)
						{
							sink.MoveTo(Scale(pointF3, scale));
						}
						else
						{
							sink.MoveTo(pointF3);
						}
						flag = false;
					}
					if (scale != 1f)
					{
						sink.QuadraticTo(Scale(new System.Drawing.PointF(uRQEdge3.GetMinValue(), -uRQEdge3.GetMaxValue()), scale), Scale(pointF4, scale));
					}
					else
					{
						sink.QuadraticTo(new System.Drawing.PointF(uRQEdge3.GetMinValue(), -uRQEdge3.GetMaxValue()), pointF4);
					}
					pointF = pointF4;
					uRQEdge2 = uRQEdge3;
					uRQEdge3 = uRQEdge4;
					// The following point has just been used as the end of the curve, so it is
					// skipped.
					i++;
				}
				else
				{
					// The end point of this curve is built from half the rounded difference to the
					// following control point. For example, control points (100, 200) and (140,
					// 260) give offsets 20 and 30, so the curve ends at (120, 230).
					int num = DataHelpers.RoundToInt((uRQEdge4.GetMinValue() - uRQEdge3.GetMinValue()) / 2f);
					int num2 = DataHelpers.RoundToInt((uRQEdge4.GetMaxValue() - uRQEdge3.GetMaxValue()) / 2f);
					RangeInfo uRQEdge5 = new RangeInfo(num, num2, uRQEdge3.GetMinValue() + num, uRQEdge3.GetMaxValue() + num2, true, false);
					System.Drawing.PointF pointF5 = new System.Drawing.PointF(uRQEdge2.GetMinValue(), -uRQEdge2.GetMaxValue());
					if (flag)
					{
						if (scale != 1f)
						{
							sink.MoveTo(Scale(pointF5, scale));
						}
						else
						{
							sink.MoveTo(pointF5);
						}
						flag = false;
					}
					System.Drawing.PointF pointF6 = new System.Drawing.PointF(uRQEdge5.GetMinValue(), -uRQEdge5.GetMaxValue());
					if (scale != 1f)
					{
						sink.QuadraticTo(Scale(new System.Drawing.PointF(uRQEdge3.GetMinValue(), -uRQEdge3.GetMaxValue()), scale), Scale(pointF6, scale));
					}
					else
					{
						sink.QuadraticTo(new System.Drawing.PointF(uRQEdge3.GetMinValue(), -uRQEdge3.GetMaxValue()), pointF6);
					}
					pointF = pointF6;
					uRQEdge2 = uRQEdge3;
					uRQEdge3 = uRQEdge5;
				}
			}
			// After a terminal point, BeginPath is called and the flag is set so that the next
			// drawn segment issues a MoveTo to the new contour's start first.
			if (uRQEdge2.IsTerminal())
			{
				sink.BeginPath();
				flag = true;
				if (i < segments.GetSegmentCount())
				{
					uRQEdge3 = segments[i];
					pointF = new System.Drawing.PointF(uRQEdge3.GetMinValue(), -uRQEdge3.GetMaxValue());
				}
			}
			uRQEdge2 = uRQEdge3;
		}
		// When the loop ended on a terminal point, BeginPath has already been issued; otherwise
		// the last contour is joined to its start point before BeginPath.
		if (flag)
		{
			return;
		}
		if (uRQEdge != null)
		{
			System.Drawing.PointF pointF7 = new System.Drawing.PointF(uRQEdge.GetMinValue(), -uRQEdge.GetMaxValue());
			if (scale != 1f)
			{
				sink.LineTo(Scale(pointF7, scale));
			}
			else
			{
				sink.LineTo(pointF7);
			}
		}
		sink.BeginPath();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static System.Drawing.PointF Scale(System.Drawing.PointF point, float scale)
	{
		return new System.Drawing.PointF(point.X * scale, point.Y * scale);
	}
}
internal sealed class QuadVersion : System.IComparable<QuadVersion>
{
	protected int first;

	protected int second;

	protected int third;

	protected int fourth;

	internal QuadVersion(int first, int second, int third, int fourth)
	{
		this.first = first;
		this.second = second;
		this.third = third;
		this.fourth = fourth;
	}

	internal int GetFirst()
	{
		return first;
	}

	internal int GetSecond()
	{
		return second;
	}

	internal int GetThird()
	{
		return third;
	}

	internal int GetFourth()
	{
		return fourth;
	}

	/// <summary>
	/// The first component is appended through its FontTable.PlatformId enum value, and the second
	/// and third are formatted with the same format string.
	/// </summary>
	public string Describe()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1580485711));
		stringBuilder.Append((FontTable.PlatformId)first);
		stringBuilder.Append(StringDecoder2.GetString(1580485702));
		stringBuilder.Append(string.Format(StringDecoder2.GetString(1580473118), (object)second));
		stringBuilder.Append(StringDecoder2.GetString(1580485717));
		stringBuilder.Append(string.Format(StringDecoder2.GetString(1580473118), (object)third));
		stringBuilder.Append(StringDecoder2.GetString(1580485736));
		stringBuilder.Append(fourth);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Components are compared in order, first through fourth, and the first one that differs
	/// decides the result.
	/// </summary>
	public int CompareTo(QuadVersion other)
	{
		if (first != other.first)
		{
			return first - other.first;
		}
		if (second != other.second)
		{
			return second - other.second;
		}
		if (third != other.third)
		{
			return third - other.third;
		}
		return fourth - other.fourth;
	}

	public bool IsSameKey(QuadVersion other)
	{
		if ((object)other == null)
		{
			return false;
		}
		if ((object)this == (object)other)
		{
			return true;
		}
		return other.first == first && other.second == second && other.third == third && other.fourth == fourth;
	}

	public override bool Equals(object obj)
	{
		return IsSameKey(obj as QuadVersion);
	}

	public override int GetHashCode()
	{
		// Packs the low 6 bits of second at bit 26, the low 6 bits of fourth at bit 16, the low 4
		// bits of first at bit 12 and the low 8 bits of third at bit 0. For example, (3, 1, 1033,
		// 0) gives (1 << 26) | (3 << 12) | 9 = 67121161. Equal keys hash alike, while keys that
		// differ only in the discarded high bits collide.
		return ((second & 0x3F) << 26) | ((fourth & 0x3F) << 16) | ((first & 0xF) << 12) | (third & 0xFF);
	}

	public static bool operator ==(QuadVersion left, QuadVersion right)
	{
		// object.Equals returns true when both operands are null and false when only one is,
		// before it calls Equals.
		return object.Equals(left, right);
	}

	public static bool operator !=(QuadVersion left, QuadVersion right)
	{
		return !object.Equals(left, right);
	}
}
