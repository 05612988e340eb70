/*
 * Flattens a node tree into a list read through a movable cursor, and compresses byte arrays with
 * a hash-chained match finder that feeds three Huffman encoders. HashTreeList builds its list
 * lazily on first access, walking the tree through an IExpressionTree adapter and bracketing each
 * parent's children with open and close marker nodes. Its lookahead, seek, mark and rewind calls
 * all share one Position field. Codec3 primes a fixed window in front of the data, then at each
 * position picks a back-reference, a repeat symbol or a plain literal by comparing estimated bit
 * costs. The remaining classes are small holders: visitor table entries, a scaled coordinate, a
 * context that wires up rendering helpers, and a typed service lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// A Position of -1 means Items has not been built yet; most accessors check for it and call Build
/// first.
/// </summary>
internal sealed class HashTreeList : IIndexedCollection<INode>, ICounterState, IEnumerable<INode>
{

	protected INode OpenMarker;

	protected INode CloseMarker;

	protected INode EndMarker;

	protected IList<INode> Items;

	protected internal INode Root;
	
	protected EvaluationHost Delegate;

	private IExpressionTree Adapter;

	/// <summary>
	/// When true, AddMarker creates a fresh marker node for each use instead of sharing OpenMarker
	/// and CloseMarker. It only affects lists built after it is set.
	/// </summary>
	protected bool NamedMarkers;
	
	/// <summary>
	/// Index of the item that GetItem(1) returns; -1 means unbuilt.
	/// </summary>
	protected int Position = -1;

	/// <summary>
	/// A single saved cursor, written by GetCount and restored by Increment, separate from the
	/// Marks stack.
	/// </summary>
	protected int SavedPosition;
	
	/// <summary>
	/// Created on the first PushMark call; it holds the positions to return to, innermost on top.
	/// </summary>
	protected SimpleStack<int> Marks;

	public HashTreeList(IExpressionTree a, INode b, int c)
	{
		Root = b;

		Adapter = a;

		Items = new List<INode>(c);

		// The shared markers use kinds 2 and 3, the same values AddMarker tests to choose between
		// opening and closing.
		OpenMarker = a.CreateNodeWithText(2, StringDecoder2.GetString((int) 1580711281));

		CloseMarker = a.CreateNodeWithText(3, StringDecoder2.GetString((int) 1580711178));

		// Lookahead past the last item returns this sentinel instead of raising an index error.
		EndMarker = a.CreateNodeWithText(Defaults4.UnsetValue, MessageKeys.SecondaryText);
	}

	/// <summary>
	/// Builds the list on first use, then enumerates Items from index 0, whatever the cursor is.
	/// </summary>
	public IEnumerator<INode> GetEnumerator()
	{
		if (Position == -1)
		{
			Build();
		}
		return new Enumerator2(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
	
	protected void Build()
	{
		BuildFrom(Root);

		// Setting Position to 0 only after the walk marks the list as built and puts the cursor on
		// the first item.
		Position = 0;
	}

	/// <summary>
	/// Pre-order walk: a node is appended, then an open marker, its children recursively, then a
	/// close marker, with markers only when the node has children. Nodes for which IsLeafNode is
	/// true are neither appended nor bracketed, but their children are still walked. Example: R
	/// with childless children A and B gives R, open, A, B, close.
	/// </summary>
	public void BuildFrom(INode a)
	{
		bool flag = Adapter.IsLeafNode(a);
		if (!flag)
		{
			Items.Add(a);
		}
		int num = Adapter.GetChildCount(a);
		if (!flag)
		{
			if (num > 0)
			{
				AddMarker(2);
			}
		}
		for (int i = 0; i < num; i++)
		{
			INode a2 = Adapter.GetChildNode(a, i);
			BuildFrom(a2);
		}
		if (!flag && num > 0)
		{
			AddMarker(3);
		}
	}

	/// <summary>
	/// Linear search by reference rather than Equals, returning -1 when absent. With shared
	/// markers, a marker always matches its first occurrence.
	/// </summary>
	protected int IndexOf(INode a)
	{
		if (Position == -1)
		{
			Build();
		}
		for (int i = 0; i < Items.Count; i++)
		{
			if ((object)Items[i] == (object)a)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Any kind other than 2 produces a close marker.
	/// </summary>
	protected void AddMarker(int a)
	{
		INode a2 = null;
		if (a == 2)
		{
			if (HasNamedMarkers())
			{
				a2 = Adapter.CreateNodeWithText(2, StringDecoder2.GetString((int) 1580711281));
			}
			else
			{
				a2 = OpenMarker;
			}
		}
		else if (HasNamedMarkers())
		{
			a2 = Adapter.CreateNodeWithText(3, StringDecoder2.GetString((int) 1580711178));
		}
		else
		{
			a2 = CloseMarker;
		}
		Items.Add(a2);
	}

	public INode GetAt(int a)
	{
		if (Position == -1)
		{
			Build();
		}
		return Items[a];
	}

	/// <summary>
	/// Lookahead is 1-based from Position. With Position 3, GetItem(1) is Items[3] and GetItem(2)
	/// is Items[4], while GetItem(-1) is Items[2] via PeekBack. Zero gives null, and anything past
	/// the end gives EndMarker.
	/// </summary>
	public INode GetItem(int a)
	{
		if (Position == -1)
		{
			Build();
		}
		if (a == 0)
		{
			return null;
		}
		if (a < 0)
		{
			return PeekBack(-a);
		}
		if ((Position + a - 1) >= Items.Count)
		{
			return EndMarker;
		}
		return Items[Position + a - 1];
	}

	public INode Peek()
	{
		return GetItem(1);
	}

	/// <summary>
	/// Returns null instead of throwing when the look-back reaches before the start.
	/// </summary>
	protected INode PeekBack(int a)
	{
		if (a == 0)
		{
			return null;
		}
		if ((Position - a) < 0)
		{
			return null;
		}
		return Items[Position - a];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INode GetRoot()
	{
		return Root;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetLabel()
	{
		// Reads the label from the EvaluationHost held in Delegate, through the explicit interface
		// member below.
		return ((IIndexedCollection<INode>)this).GetEnumerator().GetLabel();
	}

	[System.Runtime.CompilerServices.SpecialName]
	EvaluationHost IIndexedCollection<INode>.GetEnumerator()
	{
		return Delegate;
	}

	public void SetInner(EvaluationHost a)
	{
		Delegate = a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IExpressionTree GetView()
	{
		return Adapter;
	}

	public void SetAdapter(IExpressionTree a)
	{
		Adapter = a;
	}

	public bool HasNamedMarkers()
	{
		return NamedMarkers;
	}

	/// <summary>
	/// Sets NamedMarkers, so call it before the list is built.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public void SetReadOnly(bool a)
	{
		NamedMarkers = a;
	}
	
	/// <summary>
	/// Saves the current Position on Marks, then seeks to a. PopMark seeks back to the saved value
	/// and returns it, so pushes and pops must pair.
	/// </summary>
	public void PushMark(int a)
	{
		if (Marks == null)
		{
			Marks = new SimpleStack<int>();
		}
		Marks.Push(Position);
		Subtract(a);
	}

	public int PopMark()
	{
		int num = Marks.Pop();
		Subtract(num);
		return num;
	}

	/// <summary>
	/// Puts Position back to -1, which the accessors read as unbuilt, and drops the saved position
	/// and all marks.
	/// </summary>
	public void Reset7()
	{
		Position = -1;
		SavedPosition = 0;
		if (Marks != null)
		{
			Marks.Clear();
		}
	}
	
	/// <summary>
	/// Edits the tree through the adapter only and ignores a null parent; Items keeps the flattened
	/// view from before the change.
	/// </summary>
	public void ReplaceChildren(INode a, int b, int c, INode d)
	{
		if (a != null)
		{
			Adapter.ReplaceChildren(a, b, c, d);
		}
	}

	/// <summary>
	/// Consumes one item. There is no bound check, so lookahead past the end afterwards yields
	/// EndMarker.
	/// </summary>
	public void Clear()
	{
		if (Position == -1)
		{
			Build();
		}
		Position++;
	}

	/// <summary>
	/// Uses GetItem's rules, so 0 passes null to the adapter.
	/// </summary>
	public int GetItemType(int a)
	{
		return Adapter.GetNodeLength(GetItem(a));
	}

	/// <summary>
	/// Acts as a mark: stores the current Position in SavedPosition and returns it, and Increment
	/// later seeks back there.
	/// </summary>
	public int GetCount()
	{
		if (Position == -1)
		{
			Build();
		}
		SavedPosition = GetTotal();
		return SavedPosition;
	}

	public void Add(int a)
	{
	}

	public void SetCount(int a)
	{
		Subtract(a);
	}

	public void Increment()
	{
		Subtract(SavedPosition);
	}

	/// <summary>
	/// An absolute seek: Position becomes a, with no range check.
	/// </summary>
	public void Subtract(int a)
	{
		if (Position == -1)
		{
			Build();
		}
		Position = a;
	}

	/// <summary>
	/// Returns the raw cursor without building, so it is -1 before first use.
	/// </summary>
	public int GetTotal()
	{
		return Position;
	}

	/// <summary>
	/// Total item count, markers included.
	/// </summary>
	public int GetValue()
	{
		if (Position == -1)
		{
			Build();
		}
		return Items.Count;
	}

	/// <summary>
	/// Each item becomes a leading space followed by its GetNodeLength value.
	/// </summary>
	public override string ToString()
	{
		if (Position == -1)
		{
			Build();
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i = 0;
		for (int count = Items.Count; i < count; i++)
		{
			INode a = Items[i];
			stringBuilder.Append(' ');
			stringBuilder.Append(Adapter.GetNodeLength(a));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Both bounds are inclusive and b is clamped to the last item; a start past the end yields an
	/// empty string.
	/// </summary>
	public string ToStringRange(int a, int b)
	{
		if (Position == -1)
		{
			Build();
		}
		StringBuilder stringBuilder = new StringBuilder();
		int num = 0;
		for (num = a; num < Items.Count && num <= b; num++)
		{
			INode a2 = Items[num];
			stringBuilder.Append(' ');
			stringBuilder.Append((object)Adapter.GetNodeToken(a2));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// With a Delegate, text comes from it by index range: the start comes from GetNodeFlag(a) and
	/// the stop from GetNodeDepth(b). A b of kind 3 uses a's depth instead, and EndMarker's kind
	/// uses GetValue() minus 2. Without a Delegate, items from a through b are concatenated.
	/// </summary>
	public string GetText(INode a, INode b)
	{
		if (a == null || b == null)
		{
			return null;
		}
		if (Position == -1)
		{
			Build();
		}
		if (Delegate != null)
		{
			int b2 = Adapter.GetNodeFlag(a);
			int num = Adapter.GetNodeDepth(b);
			if (Adapter.GetNodeLength(b) == 3)
			{
				num = Adapter.GetNodeDepth(a);
			}
			else if (Adapter.GetNodeLength(b) == Defaults4.UnsetValue)
			{
				num = GetValue() - 2;
			}
			return Delegate.GetText(b2, num);
		}
		// a and b are matched by reference. a must occur in Items with b after it, or the index
		// passes Items.Count and the list indexer throws.
		INode val2 = null;
		int num2 = 0;
		while (num2 < Items.Count)
		{
			val2 = Items[num2];
			if ((object)val2 == (object)a)
			{
				break;
			}
			num2++;
		}
		StringBuilder stringBuilder = new StringBuilder();
		val2 = Items[num2];
		while ((object)val2 != (object)b)
		{
			string text = Adapter.GetNodeText(val2);
			if (text == null)
			{
				// Items whose GetNodeText is null contribute a fixed prefix followed by their
				// GetNodeLength value.
				text = StringDecoder2.GetString((int) 1580706615) + Adapter.GetNodeLength(val2);
			}
			stringBuilder.Append(text);
			num2++;
			val2 = Items[num2];
		}
		string text2 = Adapter.GetNodeText(b);
		if (text2 == null)
		{
			text2 = StringDecoder2.GetString((int) 1580706615) + Adapter.GetNodeLength(b);
		}
		stringBuilder.Append(text2);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Walks the live Items list from index 0; it ignores Position and does not build the list
	/// itself.
	/// </summary>
	protected sealed class Enumerator2 : IEnumerator<INode>, IEnumerator, IDisposable
	{
		private HashTreeList list;

		private int index;

		private INode current;

		internal Enumerator2(HashTreeList a)
		{
			list = a;
			Reset();
		}

		public void Reset()
		{
			index = 0;
			current = null;
		}

		/// <summary>
		/// Throws before the first MoveNext and after MoveNext has returned false, since current is
		/// null then.
		/// </summary>
		public INode Current
		{
			get
			{
				if (current == null)
				{
					throw new InvalidOperationException(StringDecoder2.GetString((int) 1580709367));
				}
				return current;
			}
		}
		
		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}			

		public bool MoveNext()
		{
			// index only advances while it is below the count, so a false result leaves it at
			// Items.Count.
			if (index < list.Items.Count)
			{
				int num = index;
				index++;
				if (num < list.Items.Count)
				{
					current = list.Items[num];
				}
				else
				{
					current = list.EndMarker;
				}
				return true;
			}
			current = null;
			return false;
		}

		public void Dispose()
		{
		}
	}
}

/// <summary>
/// Compress creates a fresh instance per call, because the fields hold state for a single Encode.
/// </summary>
internal sealed class Codec3
{
	/// <summary>
	/// Chain link in hashTable: a position where a two-byte pair starts, newest first.
	/// </summary>
	private sealed class HashNode
	{
		internal int Position;

		internal HashNode Next;
	}

	private readonly BitWriter4 writer;
	
	/// <summary>
	/// Written as the first output bit; the only constructor sets it to false.
	/// </summary>
	private readonly bool headerFlag;

	private int length;
	
	private HuffmanEncoder distanceEncoder;

	private HuffmanEncoder lengthEncoder;

	/// <summary>
	/// Alphabet: bytes 0 to 255, then length-head symbols from 256, then the three repeat symbols.
	/// </summary>
	private HuffmanEncoder literalEncoder;

	/// <summary>
	/// Number of 3-bit groups a distance may need. It is fixed per input and sizes the literal
	/// alphabet.
	/// </summary>
	private int distanceDigits;
	
	/// <summary>
	/// Largest distance allowed, equal to 8 to the power distanceDigits.
	/// </summary>
	private int maxOffset;

	/// <summary>
	/// The three repeat symbols replace a literal when the current byte equals the byte 2, 4 or 6
	/// positions back.
	/// </summary>
	private int repeat2Symbol;

	private int repeat4Symbol;

	private int repeat6Symbol;

	private int symbolCount;

	/// <summary>
	/// WindowSize primed bytes followed by the input; every position is an index into this array.
	/// </summary>
	private byte[] buffer;

	/// <summary>
	/// One bucket per exact two-byte pair (65536), so chains never mix different pairs.
	/// </summary>
	private HashNode[] hashTable;

	/// <summary>
	/// Int32.MaxValue, so in practice only the 256-node visit limit trims chains.
	/// </summary>
	private int maxDistance = MaxDistanceLimit;

	/// <summary>
	/// Distances of 512 or more need matches of at least FarMinLength and encode lengths relative
	/// to 3 instead of 2.
	/// </summary>
	private static int FarDistance = 512;
	
	private static int MinDistance = 1;

	private static int DistanceBits = 3;

	private static int MinLength = 2;

	private static int FarMinLength = 3;

	private static int LengthBits = 3;

	/// <summary>
	/// Each 3-bit length symbol carries two value bits; the third bit flags that another chunk
	/// follows.
	/// </summary>
	private static int LengthChunk = LengthBits - 1;

	/// <summary>
	/// Prime fills exactly this many bytes: 32*96 pairs make 6144, and 256 values times 4 make
	/// 1024.
	/// </summary>
	private static int WindowSize = 7168;

	private static int MaxDistanceLimit = 2147483647;

	private Codec3()
	{
		writer = new BitWriter4();
		headerFlag = false;
	}

	/// <summary>
	/// Order matters: the alphabet sizes depend on the input length, and the input is copied past
	/// the window before EncodeBody primes the window in front of it.
	/// </summary>
	private void Encode(byte[] a)
	{			
		writer.WriteBit(headerFlag);
		length = a.Length;
		ComputeDistanceDigits(length);
		distanceEncoder = new HuffmanEncoder(writer, 1 << DistanceBits);
		lengthEncoder = new HuffmanEncoder(writer, 1 << LengthBits);
		literalEncoder = new HuffmanEncoder(writer, symbolCount);
		buffer = new byte[WindowSize + length];
		Array.Copy(a, 0, buffer, WindowSize, length);
		EncodeBody();
		writer.Flush();
	}

	/// <summary>
	/// Grows distanceDigits until 8^d covers the length, since maxOffset = MinDistance + 8^d - 1 =
	/// 8^d. Example: length 100 tries 8 and 64, then stops at 512 with 3 digits. That gives
	/// repeat2Symbol 256 + 8*3 = 280, repeat4 281, repeat6 282 and symbolCount 283.
	/// </summary>
	private void ComputeDistanceDigits(int a)
	{
		distanceDigits = 1;
		for (maxOffset = MinDistance + (1 << DistanceBits * distanceDigits) - 1; maxOffset < length; maxOffset = MinDistance + (1 << DistanceBits * distanceDigits) - 1)
		{
			distanceDigits++;
		}
		repeat2Symbol = 256 + (1 << LengthBits) * distanceDigits;
		repeat4Symbol = repeat2Symbol + 1;
		repeat6Symbol = repeat4Symbol + 1;
		symbolCount = repeat6Symbol + 1;
	}

	private void EncodeBody()
	{
		Prime();
		// Only the low 24 bits of the length are written.
		writer.WriteBits(length, 24);
		int num = length + WindowSize;
		// One-element array used as an out parameter for the match distance.
		int[] array = new int[1];
		int i = WindowSize;
		while (i < num)
		{
			int a = i;
			int num2 = FindMatch(i++, array);
			if (num2 > 0)
			{
				int b = DigitCount(array[0]);
				WriteLength(num2, array[0], b);
				WriteDistance(array[0], b);
				// FindMatch already inserted the first matched position; the rest are inserted
				// here so later searches can reach them.
				for (int j = 1; j < num2; j++)
				{
					Insert(i++);
				}
				continue;
			}
			byte b2 = buffer[a];
			// a is never below WindowSize, so these checks always pass and may read primed bytes.
			// The nearest repeat wins.
			if (a >= 2 && b2 == buffer[a - 2])
			{
				literalEncoder.Write(repeat2Symbol);
			}
			else if (a >= 4 && b2 == buffer[a - 4])
			{
				literalEncoder.Write(repeat4Symbol);
			}
			else if (a >= 6 && b2 == buffer[a - 6])
			{
				literalEncoder.Write(repeat6Symbol);
			}
			else
			{
				literalEncoder.Write((int)(buffer[a] & 0xFF));
			}
		}
	}

	/// <summary>
	/// Gives the first input bytes something to match: every pair j,k with j below 32 and k below
	/// 96, then four of each byte value. All of it is inserted into the chains, and only indices
	/// below WindowSize are written.
	/// </summary>
	private void Prime()
	{
		hashTable = new HashNode[65536];
		int i = 0;
		for (int j = 0; j < 32; j++)
		{
			for (int k = 0; k < 96; k++)
			{
				buffer[i] = (byte)j;
				Insert(i++);
				buffer[i] = (byte)k;
				Insert(i++);
			}
		}
		for (int m = 0; i < WindowSize && m < 256; m++)
		{
			buffer[i] = (byte)m;
			Insert(i++);
			buffer[i] = (byte)m;
			Insert(i++);
			buffer[i] = (byte)m;
			Insert(i++);
			buffer[i] = (byte)m;
			Insert(i++);
		}
	}

	/// <summary>
	/// Lazy selection: after the best match at a, it inserts a and tries a+1. If that match scores
	/// at least as well and the current per-byte cost exceeds the blend of one literal plus the
	/// next match, it returns 0 so a literal is sent.
	/// </summary>
	private int FindMatch(int a, int[] b)
	{
		int[] distance = new int[1];
		int[] score = new int[1];
		int[] averageCost = new int[1];
		int start = a;
		int num = FindLongestMatch(a, distance, score, averageCost);
		Insert(a++);
		if (score[0] > 0)
		{
			int[] nextDistance = new int[1];
			int[] nextScore = new int[1];
			int[] nextAverageCost = new int[1];
			int num2 = FindLongestMatch(a, nextDistance, nextScore, nextAverageCost);
			int literalCost = literalEncoder.GetCost((int)(buffer[start] & 0xFF));
			if (nextScore[0] >= score[0] && averageCost[0] > (nextAverageCost[0] * num2 + literalCost) / (num2 + 1))
			{
				num = 0;
			}
			else if (num > 3)
			{
				// For matches over 3 bytes, it checks whether ending one byte earlier lets a
				// longer, cheaper match start there, and shortens the match if the combined
				// per-byte cost drops.
				num2 = FindLongestMatch(start + num, nextDistance, nextScore, nextAverageCost);
				if (num2 >= 2)
				{
					int[] shortDistance = new int[1];
					int[] shortScore = new int[1];
					int[] shortAverageCost = new int[1];
					int num3 = FindLongestMatch(start + num - 1, shortDistance, shortScore, shortAverageCost);
					if (num3 > num2 && shortAverageCost[0] < nextAverageCost[0])
					{
						int digits = DigitCount(distance[0] + 1);
						int cost = LengthCost(num - 1, distance[0] + 1, digits) + DistanceCost(distance[0] + 1, digits) + shortAverageCost[0] * num3;
						if ((averageCost[0] * num + nextAverageCost[0] * num2) / (num + num2) > cost / (num - 1 + num3))
						{
							num--;
							// Distance counts from the match end (gap minus length plus 1), so
							// shortening by one adds one: gap 10 gives 6 at length 5 and 7 at
							// length 4.
							distance[0]++;
						}
					}
				}
			}
			// A two-byte match is dropped when repeat2Symbol plus one literal is cheaper. That
			// applies when the first byte repeats the byte two back, or when the second byte
			// equals the byte just before the start.
			if (num == 2)
			{
				if (start >= 2 && buffer[start] == buffer[start - 2])
				{
					int repeatCost = literalEncoder.GetCost(repeat2Symbol);
					if (averageCost[0] * 2 > repeatCost + literalEncoder.GetCost((int)(buffer[start + 1] & 0xFF)))
					{
						num = 0;
					}
				}
				else if (start >= 1 && start + 1 < buffer.Length && buffer[start + 1] == buffer[start - 1])
				{
					int repeatCost = literalEncoder.GetCost(repeat2Symbol);
					if (averageCost[0] * 2 > literalCost + repeatCost)
					{
						num = 0;
					}
				}
			}
		}
		b[0] = distance[0];
		return num;
	}

	/// <summary>
	/// Walks the chain for the pair at a, newest first, extends each candidate and keeps the
	/// highest score, which is gain minus cost. Gain is the summed literal cost of the matched
	/// bytes; cost is the length plus distance encoding. It returns the length (0 if none), with
	/// distance, score and average cost per byte in b, c and d.
	/// </summary>
	private int FindLongestMatch(int a, int[] b, int[] c, int[] d)
	{
		int costLimit = 32;
		int[] prefixCosts = new int[costLimit + 1];
		int remaining = buffer.Length - a;
		int bestLength = 0;
		int bestDistance = 0;
		int bestScore = 0;
		int bestCost = 0;
		int costedLength = 0;
		if (remaining > 1)
		{
			int key = ((buffer[a] & 0xFF) << 8) | (buffer[a + 1] & 0xFF);
			HashNode previous = null;
			int visited = 0;
			for (HashNode node = hashTable[key]; node != null; node = node.Next)
			{
				int num = node.Position;
				int distance = a - num;
				visited++;
				// After 256 visits the chain is cut at this node, dropping it and everything
				// older. previous is set whenever the node is not the head.
				if (visited > 256 || distance > maxDistance)
				{
					if ((object)hashTable[key] == (object)node)
					{
						hashTable[key] = null;
						break;
					}
					previous.Next = null;
					break;
				}
				// A match may neither reach the current position nor run past the buffer end.
				int limit = a - num;
				if (remaining < limit)
				{
					limit = remaining;
				}
				if (limit >= MinLength)
				{
					// The bucket key already guarantees the first two bytes match, so comparison
					// starts at offset 2.
					num += 2;
					int i = 2;
					for (; i < limit && buffer[num] == buffer[a + i]; num++, i++)
					{
					}
					if (i >= MinLength)
					{
						// Example: a at 7200 and a candidate at 7190 matching 4 bytes turns gap 10
						// into distance 10 - 4 + 1 = 7.
						distance = distance - i + 1;
						if (distance <= maxOffset)
						{
							if (i != 2 || distance < FarDistance)
							{
								// A candidate that is not longer is still scored if it is nearer,
								// or nearly as long and within 8 or 16 times the best distance.
								if (i > bestLength || distance <= bestDistance || (i > bestLength - 2 && (distance <= (bestDistance << DistanceBits) || (i >= bestLength && distance <= (bestDistance << (DistanceBits + 1))))))
								{
									int gain = 0;
									// prefixCosts[n] caches the literal cost of the first n bytes
									// and is extended only as needed, up to 32. Beyond that the
									// gain is extrapolated: 32 bytes costing 320 at length 40 give
									// 320 + 10*10 = 420.
									if (i > costedLength)
									{
										int end = i;
										if (end > costLimit)
										{
											end = costLimit;
										}
										for (num = costedLength; num < end; num++)
										{
											byte value = buffer[a + num];
											prefixCosts[num + 1] = prefixCosts[num] + literalEncoder.GetCost((int)(value & 0xFF));
										}
										costedLength = end;
										if (i > costLimit)
										{
											gain = prefixCosts[costLimit];
											gain += gain / costLimit * (i - costLimit);
										}
										else
										{
											gain = prefixCosts[i];
										}
									}
									else
									{
										gain = prefixCosts[i];
									}
									if (gain > bestScore)
									{
										int digits = DigitCount(distance);
										int cost = LengthCost(i, distance, digits);
										// digits << 16 stands in for the distance cost, so the
										// exact DistanceCost is computed only for candidates that
										// might still win.
										if (gain - cost - (digits << 16) > bestScore)
										{
											cost += DistanceCost(distance, digits);
											int netScore = gain - cost;
											if (netScore > bestScore)
											{
												bestScore = netScore;
												bestLength = i;
												bestDistance = distance;
												bestCost = cost;
											}
										}
									}
								}
							}
						}
					}
				}
				previous = node;
			}
		}
		// Integer division, giving 0 when nothing matched.
		d[0] = ((bestLength > 0) ? (bestCost / bestLength) : 0);
		b[0] = bestDistance;
		c[0] = bestScore;
		return bestLength;
	}

	/// <summary>
	/// The bit length of distance minus MinDistance, rounded up to 3-bit groups. It picks the
	/// length-head symbol row and the number of distance symbols.
	/// </summary>
	private static int DigitCount(int a)
	{
		return (HuffmanEncoder.BitLength(a - MinDistance) + DistanceBits - 1) / DistanceBits;
	}

	/// <summary>
	/// The length is stored relative to its minimum as 2-bit chunks, most significant first, each
	/// with a continuation flag. The first chunk goes to literalEncoder as 256 + chunk + (digits -
	/// 1) * 8, and later chunks go to lengthEncoder. Example, taking BitLength(5) as 3: length 7 at
	/// distance 10 is 5, giving head 4|1 = 5, then chunk 1.
	/// </summary>
	private void WriteLength(int a, int b, int c)
	{
		if (b >= FarDistance)
		{
			a -= FarMinLength;
		}
		else
		{
			a -= MinLength;
		}
		int num = HuffmanEncoder.BitLength(a);
		int num2 = LengthChunk;
		while (num2 < num)
		{
			num2 += LengthChunk;
		}
		// num2 is the bit length rounded up to an even count, so the top chunk starts at bit num2
		// - 1.
		int num3 = 1 << num2 - 1;
		int num5 = ((num > LengthChunk) ? 2 : 0);
		if ((a & num3) != 0)
		{
			num5 |= 1;
		}
		num3 >>= 1;
		num5 <<= 1;
		if ((a & num3) != 0)
		{
			num5 |= 1;
		}
		num3 >>= 1;
		literalEncoder.Write(256 + num5 + (c - 1) * (1 << LengthBits));
		num2 = num - LengthChunk;
		while (num2 >= 1)
		{
			num5 = ((num2 > LengthChunk) ? 2 : 0);
			if ((a & num3) != 0)
			{
				num5 |= 1;
			}
			num3 >>= 1;
			num5 <<= 1;
			if ((a & num3) != 0)
			{
				num5 |= 1;
			}
			num3 >>= 1;
			lengthEncoder.Write(num5);
			num2 -= LengthChunk;
		}
	}

	/// <summary>
	/// Mirrors WriteLength step for step, summing GetCost instead of writing; a change to one needs
	/// the same change in the other.
	/// </summary>
	private int LengthCost(int a, int b, int c)
	{
		if (b >= FarDistance)
		{
			a -= FarMinLength;
		}
		else
		{
			a -= MinLength;
		}
		int num = HuffmanEncoder.BitLength(a);
		int num2 = LengthChunk;
		while (num2 < num)
		{
			num2 += LengthChunk;
		}
		int num3 = 1 << num2 - 1;
		int num5 = ((num > LengthChunk) ? 2 : 0);
		if ((a & num3) != 0)
		{
			num5 |= 1;
		}
		num3 >>= 1;
		num5 <<= 1;
		if ((a & num3) != 0)
		{
			num5 |= 1;
		}
		num3 >>= 1;
		int num6 = literalEncoder.GetCost(256 + num5 + (c - 1) * (1 << LengthBits));
		num2 = num - LengthChunk;
		while (num2 >= 1)
		{
			num5 = ((num2 > LengthChunk) ? 2 : 0);
			if ((a & num3) != 0)
			{
				num5 |= 1;
			}
			num3 >>= 1;
			num5 <<= 1;
			if ((a & num3) != 0)
			{
				num5 |= 1;
			}
			num3 >>= 1;
			num6 += lengthEncoder.GetCost(num5);
			num2 -= LengthChunk;
		}
		return num6;
	}

	/// <summary>
	/// Writes distance minus 1 as b groups of 3 bits, most significant first: distance 10 with 2
	/// digits sends 1 then 1.
	/// </summary>
	private void WriteDistance(int a, int b)
	{
		a -= MinDistance;
		int num = (1 << DistanceBits) - 1;
		int num2 = (b - 1) * DistanceBits;
		while (num2 >= 0)
		{
			distanceEncoder.Write(a >> num2 & num);
			num2 -= DistanceBits;
		}
	}

	/// <summary>
	/// Mirrors WriteDistance, summing the cost of each group.
	/// </summary>
	private int DistanceCost(int a, int b)
	{
		int num = 0;
		a -= MinDistance;
		int num2 = (1 << DistanceBits) - 1;
		int num3 = (b - 1) * DistanceBits;
		while (num3 >= 0)
		{
			num += distanceEncoder.GetCost(a >> num3 & num2);
			num3 -= DistanceBits;
		}
		return num;
	}

	/// <summary>
	/// Links position a-1 under the pair formed by bytes a-1 and a, so a chain lists earlier starts
	/// of that pair. Position 0 has no predecessor and is skipped.
	/// </summary>
	private void Insert(int a)
	{
		byte a2 = buffer[a];
		if (a > 0)
		{
			HashNode node = new HashNode();
			int num = (buffer[a - 1] & 0xFF) << 8 | (a2 & 0xFF);
			node.Position = a - 1;
			node.Next = hashTable[num];
			hashTable[num] = node;
		}
	}

	private byte[] GetResult()
	{
		return writer.ToArray4();
	}

	/// <summary>
	/// Returns the writer's bytes after Encode has flushed it.
	/// </summary>
	public static byte[] Compress(byte[] a)
	{
		Codec3 codec = new Codec3();
		codec.Encode(a);
		return codec.GetResult();
	}

	public static int GetWindowSize()
	{
		return WindowSize;
	}
}

internal sealed class ElementList6 : IGlyphTables
{
	private IList<ConfigNode2> entries = new List<ConfigNode2>();

	public ElementList6()
	{
	}

	/// <summary>
	/// A FilterSource is recorded and reported as handled. A ComponentHost2 is recorded but still
	/// returns false, and anything else is ignored.
	/// </summary>
	public bool TryVisit(IGlyphTables a)
	{
		if (a is FilterSource)
		{
			entries.Add(new ConfigNode2(StringDecoder2.GetString((int) 1580719115), StringDecoder2.GetString((int) 1580716417), a, StringDecoder2.GetString(1580726898)));
			return true;
		}
		if (a is ComponentHost2)
		{
			entries.Add(new ConfigNode2(StringDecoder2.GetString((int) 1580719115), StringDecoder2.GetString((int) 1580716535), a, StringDecoder2.GetString(1580726898)));
		}
		return false;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		// A copy of the collected entries, in visit order.
		return entries.ToArray();
	}
}

internal sealed class Coordinate2 : IGlyphTables, INameProvider
{
	private uint rawValue;

	internal Coordinate2(uint a)
	{
		rawValue = a;
	}

	internal uint GetRawValue()
	{
		return rawValue;
	}

	internal void SetRawValue(uint a)
	{
		rawValue = a;
	}

	public float GetScaledValue()
	{
		// The raw value is in twentieths: 200 gives 10.0.
		return (float)rawValue / 20f;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	/// <summary>
	/// A single entry pairing a fixed label with the raw, unscaled value.
	/// </summary>
	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[1]
		{
			new ConfigNode2(StringDecoder2.GetString((int) 1580719538), rawValue.ToString())
		};
	}

	public string GetName()
	{
		return rawValue.ToString();
	}
}

internal sealed class PaintContext : IDocumentContext2
{
	private readonly IFontCatalog fontCatalog;

	private readonly PlacedElement element;

	private IRecordCollection records;

	private IFilterProvider filterProvider;

	private IStreamFactory streamFactory;

	/// <summary>
	/// Helpers are built in order: FontProvider from the catalog, then ItemReader given this
	/// context, then CascadeResolver from the element's context.
	/// </summary>
	public PaintContext(IFontCatalog a, PlacedElement b)
	{
		fontCatalog = a;
		element = b;
		streamFactory = new FontProvider(fontCatalog);
		records = new ItemReader(this);
		filterProvider = new CascadeResolver(b.GetContext());
	}

	/// <summary>
	/// Each call returns a new instance; CreateListProvider likewise.
	/// </summary>
	public ITableBuilder CreateSession()
	{
		return new ItemGrouper2();
	}

	public IListProvider CreateListProvider()
	{
		return new SegmentBuilder2(this);
	}

	public IFontCatalog GetHost()
	{
		return fontCatalog;
	}

	public IStreamFactory GetResolver()
	{
		return streamFactory;
	}

	public IRecordCollection GetBinder()
	{
		return records;
	}

	public IFilterProvider GetSink()
	{
		return filterProvider;
	}
}

internal sealed class ServiceCaster
{
	/// <summary>
	/// The explicit cast throws InvalidCastException when the component is not an ILogSink2; a null
	/// component comes back as null.
	/// </summary>
	public static ILogSink2 GetAs(ServiceProvider a)
	{
		return (ILogSink2)a.GetComponent(typeof(ILogSink2));
	}
}
