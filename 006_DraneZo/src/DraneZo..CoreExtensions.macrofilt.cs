/*
 * Computes character-level edit scripts and keeps image-resource state for a graphics pipeline.
 * DiffEngine.Diff trims trivial and shared-affix cases in ComputeDiff. It then runs a
 * bidirectional diagonal search in Bisect, which alternates StepForward and StepReverse and
 * recurses through SplitAndDiff when the two searches meet. ImageResourceState decodes image bytes
 * by a leading code in LoadImage, caches the result under the active key, and then lets
 * EncodeImage feed further bytes into that stream. An encoder can be carried between EncodeImage
 * calls. Triple is a mutable three-value holder, and NumericOperand wraps a double.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DraneZo.Comparison;
using DraneZo.Comparison.Diff;

/// <summary>
/// The search fields below are overwritten by every Bisect call, so one instance can run only one
/// diff at a time.
/// </summary>
internal sealed class DiffEngine
{
	private readonly ComparisonOptions options;

	private int sourceLength;

	private int targetLength;

	/// <summary>
	/// Set to ceil((sourceLength + targetLength) / 2); it bounds both the depth loop and the
	/// diagonal offset used as an array index.
	/// </summary>
	private int maxDepth;

	private int vectorLength;

	private int vectorIndex;

	/// <summary>
	/// For each diagonal k, stored at index k + maxDepth, holds the furthest x reached from the
	/// start of both strings, or -1 if that diagonal has not been reached.
	/// </summary>
	private int[] forwardVector;

	/// <summary>
	/// Same layout as forwardVector, but x and y count characters consumed from the ends of the
	/// strings.
	/// </summary>
	private int[] reverseVector;

	/// <summary>
	/// With an odd delta, overlap between the two searches is tested in the forward pass; with an
	/// even delta it is tested in the reverse pass.
	/// </summary>
	private int delta;

	private bool isDeltaOdd;

	private SearchBounds forwardBounds = new SearchBounds();

	private SearchBounds reverseBounds = new SearchBounds();

	private IDiffRenderer operationOrderer;

	public DiffEngine(ComparisonOptions options)
	{
		this.options = options;
		operationOrderer = new EditOperationOrderer(options.EditOperationsOrder);
	}

	public List<DiffOperation> Diff(string source, string target)
	{
		// The orderer rearranges the computed list in place before it is returned.
		List<DiffOperation> operations = ComputeDiff(source, target);
		operationOrderer.__n7feac8a520b73350498da237(operations);
		return operations;
	}

	private List<DiffOperation> ComputeDiff(string source, string target)
	{
		List<DiffOperation> list;
		// If both strings are empty, neither branch applies and TryHandleEqual returns an empty
		// list.
		if (source.Length == 0 && target.Length > 0)
		{
			list = new List<DiffOperation>();
			list.Add(new DiffOperation(Operation.Insert, target));
			return list;
		}
		if (source.Length > 0 && target.Length == 0)
		{
			list = new List<DiffOperation>();
			list.Add(new DiffOperation(Operation.Delete, source));
			return list;
		}
		if (TryHandleEqual(source, target, out list))
		{
			return list;
		}
		string prefix = CommonAffix.bber(source, target);
		string suffix = string.Empty;
		// The suffix is taken only from what remains after the prefix, so the two cannot overlap.
		// When the prefix covers a whole string, no suffix is searched.
		if (prefix.Length != source.Length && prefix.Length != target.Length)
		{
			suffix = CommonAffix.bbes(source.Substring(prefix.Length), target.Substring(prefix.Length));
		}
		if (prefix.Length != 0 || suffix.Length != 0)
		{
			int affixLength = suffix.Length + prefix.Length;
			// Example: a source of length 5 with a prefix of 2 and a suffix of 1 gives
			// Substring(2, 2), the two middle characters.
			source = source.Substring(prefix.Length, source.Length - affixLength);
			target = target.Substring(prefix.Length, target.Length - affixLength);
		}
		// Only the middle part is searched; the trimmed affixes are put back as Equal operations
		// at the front and back.
		list = Bisect(source, target);
		if (prefix.Length != 0)
		{
			list.Insert(0, new DiffOperation(Operation.Equal, prefix));
		}
		if (suffix.Length != 0)
		{
			list.Add(new DiffOperation(Operation.Equal, suffix));
		}
		return list;
	}

	/// <summary>
	/// Two equal non-empty strings give one Equal operation; two empty strings give an empty list.
	/// </summary>
	private bool TryHandleEqual(string source, string target, out List<DiffOperation> result)
	{
		if (source == target)
		{
			result = new List<DiffOperation>();
			if (source.Length > 0)
			{
				result.Add(new DiffOperation(Operation.Equal, source));
			}
			return true;
		}
		result = null;
		return false;
	}

	/// <summary>
	/// Assumes second is at least as long as first; the callers pass two arrays of the same length.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void ResetVectors(int[] first, int[] second)
	{
		for (int i = 0; i < first.Length; i++)
		{
			first[i] = -1;
			second[i] = -1;
		}
	}

	/// <summary>
	/// Marking diagonal 1 with x = 0 lets depth 0, diagonal 0 start at the origin, because
	/// SelectStart takes vector[index + 1] when k == -depth.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void SeedVector(int[] vector, int offset)
	{
		vector[offset + 1] = 0;
	}

	[MethodImpl(MethodImplOptions.AggressiveOptimization)]
	private List<DiffOperation> Bisect(string source, string target)
	{
		if (source.Length == 0)
		{
			return new List<DiffOperation> { new DiffOperation(Operation.Insert, target) };
		}
		if (target.Length == 0)
		{
			return new List<DiffOperation> { new DiffOperation(Operation.Delete, source) };
		}
		// Single characters that reach this point differ, because ComputeDiff has already removed
		// equal strings and common affixes.
		if (source.Length == 1 && target.Length == 1)
		{
			return new List<DiffOperation>
			{
				new DiffOperation(Operation.Delete, source),
				new DiffOperation(Operation.Insert, target)
			};
		}
		InitializeSearch(source, target);
		// Each depth runs one forward pass and then one reverse pass. The first pass that detects
		// overlap splits the problem.
		for (int depth = 0; depth < maxDepth; depth++)
		{
			if (StepForward(source, target, depth, out var forwardResult))
			{
				return forwardResult;
			}
			if (StepReverse(source, target, depth, out var reverseResult))
			{
				return reverseResult;
			}
		}
		// If the searches never meet within maxDepth, the whole middle is replaced.
		return CreateReplacement(source, target);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void InitializeSearch(string source, string target)
	{
		sourceLength = source.Length;
		targetLength = target.Length;
		// Example: lengths 3 and 4 give maxDepth (3 + 4 + 1) / 2 = 4 and vectorLength 8, so
		// diagonals -3..3 map to indices 1..7.
		maxDepth = (sourceLength + targetLength + 1) / 2;
		vectorLength = 2 * maxDepth;
		vectorIndex = 0;
		forwardVector = new int[vectorLength];
		reverseVector = new int[vectorLength];
		ResetVectors(forwardVector, reverseVector);
		SeedVector(forwardVector, maxDepth);
		SeedVector(reverseVector, maxDepth);
		delta = sourceLength - targetLength;
		isDeltaOdd = delta % 2 != 0;
		forwardBounds.Reset();
		reverseBounds.Reset();
	}

	/// <summary>
	/// Walks diagonals from the ends of the strings. Reverse diagonal k is compared with forward
	/// diagonal delta - k, which lives at index mirror - k.
	/// </summary>
	private bool StepReverse(string source, string target, int depth, out List<DiffOperation> result)
	{
		result = null;
		// Diagonals step by 2 because at a given depth they share parity. The bounds narrow the
		// range once paths have run off the edit grid.
		for (int k = -depth + reverseBounds.lowerBound; k <= depth - reverseBounds.upperBound; k += 2)
		{
			vectorIndex = k + maxDepth;
			int x = SelectStart(k, depth, reverseVector, vectorIndex);
			int y = x - k;
			FollowReverseSnake(source, target, ref x, ref y);
			reverseVector[vectorIndex] = x;
			if (IsOutOfBounds(x, y, reverseBounds))
			{
				continue;
			}
			if (!isDeltaOdd)
			{
				int mirror = maxDepth + delta;
				// The first two tests keep mirror - k inside 0..vectorLength-1. Overlap means the
				// forward x reaches at least the point where the reverse path ends, counted from
				// the front.
				if (k <= mirror && k > mirror - vectorLength && forwardVector[mirror - k] != -1 && forwardVector[mirror - k] >= sourceLength - reverseVector[vectorIndex])
				{
					// The split point is the forward path's x, and its y is x minus the forward
					// diagonal delta - k.
					result = SplitAndDiff(source, forwardVector[mirror - k], target, forwardVector[mirror - k] + k - delta);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same walk from the start of both strings. Forward diagonal k is checked against reverse
	/// diagonal delta - k.
	/// </summary>
	private bool StepForward(string source, string target, int depth, out List<DiffOperation> result)
	{
		result = null;
		for (int k = -depth + forwardBounds.lowerBound; k <= depth - forwardBounds.upperBound; k += 2)
		{
			vectorIndex = k + maxDepth;
			int x = SelectStart(k, depth, forwardVector, vectorIndex);
			int y = x - k;
			FollowForwardSnake(source, target, ref x, ref y);
			forwardVector[vectorIndex] = x;
			if (IsOutOfBounds(x, y, forwardBounds))
			{
				continue;
			}
			if (isDeltaOdd)
			{
				int mirror = maxDepth + delta;
				// The split uses this path's own x and y, since the reverse path has already
				// covered the rest.
				if (k <= mirror && k > mirror - vectorLength && reverseVector[mirror - k] != -1 && x >= sourceLength - reverseVector[mirror - k])
				{
					result = SplitAndDiff(source, x, target, y);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A path past the right edge (x &gt; sourceLength) raises upperBound and trims the high
	/// diagonals. A path past the bottom raises lowerBound and trims the low diagonals. Either way
	/// the diagonal is skipped for overlap checks.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool IsOutOfBounds(int x, int y, SearchBounds bounds)
	{
		if (x > sourceLength)
		{
			bounds.upperBound += 2;
			return true;
		}
		if (y > targetLength)
		{
			bounds.lowerBound += 2;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Compares characters from the ends: with x = 0 and y = 0 it compares the last character of
	/// each string.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static void FollowReverseSnake(string source, string target, ref int x, ref int y)
	{
		int length = source.Length;
		int length2 = target.Length;
		while (x < length && y < length2 && source[length - x - 1] == target[length2 - y - 1])
		{
			x++;
			y++;
		}
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static void FollowForwardSnake(string source, string target, ref int x, ref int y)
	{
		int length = source.Length;
		int length2 = target.Length;
		while (x < length && y < length2 && source[x] == target[y])
		{
			x++;
			y++;
		}
	}

	/// <summary>
	/// Diagonal -depth can only come from k + 1, a downward move that keeps x. Diagonal depth can
	/// only come from k - 1, a rightward move that adds 1 to x. Otherwise the larger x wins, and
	/// ties go to k - 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static int SelectStart(int k, int depth, int[] vector, int index)
	{
		int result;
		if (k == -depth || (k != depth && vector[index - 1] < vector[index + 1]))
		{
			result = vector[index + 1];
		}
		else
		{
			result = vector[index - 1] + 1;
		}
		return result;
	}

	/// <summary>
	/// Each half is diffed again through ComputeDiff, which may re-enter Bisect and overwrite the
	/// search fields. This is harmless because the caller returns straight after.
	/// </summary>
	private List<DiffOperation> SplitAndDiff(string source, int sourceSplit, string target, int targetSplit)
	{
		List<DiffOperation> item = ComputeDiff(source.Substring(0, sourceSplit), target.Substring(0, targetSplit));
		List<DiffOperation> collection = ComputeDiff(source.Substring(sourceSplit), target.Substring(targetSplit));
		item.AddRange(collection);
		return item;
	}

	private List<DiffOperation> CreateReplacement(string source, string target)
	{
		List<DiffOperation> list = new List<DiffOperation>();
		list.Add(new DiffOperation(Operation.Delete, source));
		list.Add(new DiffOperation(Operation.Insert, target));
		return list;
	}

	/// <summary>
	/// Offsets applied to both ends of the diagonal range, each grown in steps of 2 by
	/// IsOutOfBounds.
	/// </summary>
	private sealed class SearchBounds
	{
		public int lowerBound;

		public int upperBound;

		public void Reset()
		{
			lowerBound = (upperBound = 0);
		}
	}
}
/// <summary>
/// Mutable holder for three values; ToTuple copies the current values into an immutable Tuple.
/// </summary>
internal sealed class Triple<T0, T1, T2>
{
	private T0 first;

	private T1 second;

	private T2 third;

	public Triple(T0 first, T1 second, T2 third)
	{
		SetFirst(first);
		SetSecond(second);
		SetThird(third);
	}

	public T0 GetFirst()
	{
		return first;
	}

	public void SetFirst(T0 value)
	{
		first = value;
	}

	public T1 GetSecond()
	{
		return second;
	}

	public void SetSecond(T1 value)
	{
		second = value;
	}

	public T2 GetThird()
	{
		return third;
	}

	public void SetThird(T2 value)
	{
		third = value;
	}

	public Tuple<T0, T1, T2> ToTuple()
	{
		return new Tuple<T0, T1, T2>(GetFirst(), GetSecond(), GetThird());
	}
}
/// <summary>
/// Holds decoded image entries keyed by the active key and sub-image entries keyed by the alternate
/// key. It also holds the stream selected for encoding and an encoder that can be carried across
/// EncodeImage calls.
/// </summary>
internal class ImageResourceState
{
	protected internal IPdfGraphicsState graphicsState;

	private int activeKey;

	private int activeAltKey;

	protected internal int transparentIndex;

	private Dictionary<int, ColorSpace2> cachedImages;

	internal ImageStream currentStream;

	private Dictionary<int, SubImageEntry> subImages;

	internal SubImageEntry activeSubImage;

	internal IImageEncoder pendingEncoder;

	protected internal IImageCodec2 imageCodec;

	internal ImageResourceState(IPdfGraphicsState state)
	{
		graphicsState = state;
		Initialize();
	}

	private void Initialize()
	{
		cachedImages = new Dictionary<int, ColorSpace2>();
		subImages = new Dictionary<int, SubImageEntry>();
	}

	public virtual int GetActiveKey()
	{
		return activeKey;
	}

	/// <summary>
	/// Changing the key reselects the cached stream, or null if none is cached under it. Setting
	/// the same key again leaves currentStream as it is.
	/// </summary>
	public virtual void SetActiveKey(int key)
	{
		if (activeKey != key)
		{
			if (cachedImages.ContainsKey(key))
			{
				currentStream = cachedImages[key].djun();
			}
			else
			{
				currentStream = null;
			}
		}
		activeKey = key;
	}

	public virtual int GetActiveAltKey()
	{
		return activeAltKey;
	}

	public virtual void SetActiveAltKey(int key)
	{
		if (activeAltKey != key)
		{
			if (subImages.ContainsKey(key))
			{
				activeSubImage = subImages[key];
			}
			else
			{
				activeSubImage = null;
			}
		}
		activeAltKey = key;
	}

	public virtual int GetTransparentIndex()
	{
		return transparentIndex;
	}

	public virtual void SetTransparentIndex(int index)
	{
		transparentIndex = index;
	}

	public virtual void SetImageCodec(IImageCodec2 codec)
	{
		imageCodec = codec;
	}

	/// <summary>
	/// Reads a position and then a code byte masked to 0..255; the code picks the color model,
	/// stream type and codec. Two known kinds and any unknown code throw NotSupportedException.
	/// </summary>
	internal virtual void LoadImage(byte[] data)
	{
		ByteReader reader = new ByteReader(new MemoryStream(data));
		int pos = reader.fqbe();
		int code = reader.fqbj() & 0xFF;
		MarkerKind kind;
		if (code == ImageFormatCodes.dtxk(MarkerKind.as4ci) || code == ImageFormatCodes.dtxk(MarkerKind.as4cj))
		{
			kind = ((code != ImageFormatCodes.dtxk(MarkerKind.as4ci)) ? MarkerKind.as4cj : MarkerKind.as4ci);
			ColorModel colorModel = new ColorModel(kind);
			DecodedImageStream decodedStream = new DecodedImageStream(colorModel, activeKey);
			imageCodec = new RawImageCodec();
			imageCodec.__n1ac1827fbb94cd6e9b50ce42(reader, colorModel, pos);
			currentStream = decodedStream;
		}
		else if (code == ImageFormatCodes.dtxk(MarkerKind.as4cn))
		{
			kind = MarkerKind.as4cn;
			ColorDescriptor descriptor = new ColorDescriptor(kind);
			IndexedImageStream indexedStream = new IndexedImageStream(descriptor, activeKey);
			imageCodec = new DeflateImageCodec();
			imageCodec.__n1ac1827fbb94cd6e9b50ce42(reader, descriptor, pos);
			currentStream = indexedStream;
		}
		else
		{
			if (code == ImageFormatCodes.dtxk(MarkerKind.as4sm) || code == ImageFormatCodes.dtxk(MarkerKind.as4sn))
			{
				kind = ((code != ImageFormatCodes.dtxk(MarkerKind.as4sm)) ? MarkerKind.as4sn : MarkerKind.as4sm);
				throw new NotSupportedException(string.Format(StringTable2.eqpa(734317484), ImageFormatCodes.dtxm(kind)));
			}
			throw new NotSupportedException(string.Format(StringTable2.eqpa(734317425), code));
		}
		ColorSpace2 value;
		if (currentStream == null)
		{
			value = new ColorSpace2(graphicsState.GetFontState().__nb58f6302a388f071cd81caf6(ImageDictionaryKeys.alsy, ImageDictionaryKeys.alta, ImageDictionaryKeys.alsz));
		}
		else
		{
			value = new ColorSpace2(currentStream);
		}
		// Dictionary.Add throws if an entry already exists under activeKey, so each key can be
		// loaded only once.
		cachedImages.Add(activeKey, value);
		if (int.TryParse(currentStream.__ne257a18cb6a9a3e1994db366().__nec6ffd5de2317526b1e671de(), out var result))
		{
			Diagnostics2.bzvi(result, currentStream.__ne257a18cb6a9a3e1994db366().__nec6ffd5de2317526b1e671de());
		}
	}

	/// <summary>
	/// Needs an earlier LoadImage, because currentStream is dereferenced. Codes that do not match
	/// the current stream's kind are ignored.
	/// </summary>
	internal virtual void EncodeImage(byte[] data)
	{
		ByteReader reader = new ByteReader(new MemoryStream(data));
		int code = reader.fqbj();
		if (code == ImageFormatCodes.dtxn(MarkerKind.as4sm) || code == ImageFormatCodes.dtxn(MarkerKind.as4sn))
		{
			return;
		}
		// When this flag is set, the encoder left in pendingEncoder by the previous call is
		// continued instead of creating a new one.
		bool reuseEncoder = reader.fqbg();
		if (code != ImageFormatCodes.dtxn(currentStream.__ne257a18cb6a9a3e1994db366().__n332b637eda734c5bd318683b()))
		{
			return;
		}
		if (currentStream.__ne257a18cb6a9a3e1994db366().__n332b637eda734c5bd318683b().Equals(MarkerKind.as4ci) || currentStream.__ne257a18cb6a9a3e1994db366().__n332b637eda734c5bd318683b().Equals(MarkerKind.as4cj))
		{
			EncodedImageWriter writer = null;
			if (reuseEncoder)
			{
				if (pendingEncoder == null)
				{
					throw new SystemException(StringTable2.eqpa(734317337));
				}
				writer = (EncodedImageWriter)pendingEncoder;
			}
			else
			{
				writer = new EncodedImageWriter(currentStream.__ne257a18cb6a9a3e1994db366().__n332b637eda734c5bd318683b());
				writer.__n4d9380dccd84564c73b68530(transparentIndex);
				if (writer.__nb7d4409f06e4f3ac2fd024cd() == 32)
				{
					writer.__n4d9380dccd84564c73b68530(255);
				}
				((DecodedImageStream)currentStream).__n5285f018e83cb570de2e6056(writer, transparentIndex);
			}
			imageCodec.__n25900cb1277d4675b2219d06(reader, writer);
			// The writer stays pending only while this check returns false, so a following call
			// with the reuse flag can continue it.
			if (writer.__nb4ef3eb65dfa1af7e6402455())
			{
				pendingEncoder = null;
			}
			else
			{
				pendingEncoder = writer;
			}
			return;
		}
		if (code == ImageFormatCodes.dtxn(MarkerKind.as4cn))
		{
			StoredRecord record = null;
			if (reuseEncoder)
			{
				record = (StoredRecord)pendingEncoder;
			}
			else if (transparentIndex == 65535)
			{
				record = (StoredRecord)pendingEncoder;
				record.SetIsDirty(true);
			}
			else
			{
				record = new StoredRecord(currentStream.__ne257a18cb6a9a3e1994db366().__n332b637eda734c5bd318683b());
				((IndexedImageStream)currentStream).__n5285f018e83cb570de2e6056(record, transparentIndex);
				record.__n4d9380dccd84564c73b68530(transparentIndex);
				if (record.__nb7d4409f06e4f3ac2fd024cd() == 32)
				{
					record.__n4d9380dccd84564c73b68530(255);
				}
			}
			imageCodec.__n25900cb1277d4675b2219d06(reader, record);
			if (transparentIndex != 65535)
			{
				pendingEncoder = record;
			}
		}
		else if (code != ImageFormatCodes.dtxn(MarkerKind.as4sm))
		{
			ImageFormatCodes.dtxn(MarkerKind.as4sn);
		}
	}

	internal ImageStream GetCurrentStream()
	{
		return currentStream;
	}

	internal void SetCurrentStream(ImageStream stream)
	{
		currentStream = stream;
	}

	internal virtual ColorSpace2 GetCachedImage(int key)
	{
		if (cachedImages.ContainsKey(key))
		{
			return cachedImages[key];
		}
		return null;
	}

	internal virtual void SetCachedImage(int key, ColorSpace2 image)
	{
		if (cachedImages.ContainsKey(key))
		{
			cachedImages[key] = image;
		}
		else
		{
			cachedImages.Add(key, image);
		}
	}

	/// <summary>
	/// Scores every cached entry: 16 for a name match, then 8 for the kind or size test, 4 for
	/// element, 1 for choice and 2 for flag, nested as written. The best score is kept, and ties
	/// keep the earliest key. An entry is returned only at 24 or more, so both the name and the
	/// second test must pass.
	/// </summary>
	internal virtual ColorSpace2 FindBestImage(string name, bool choice, bool element, float size, bool flag)
	{
		int score = 0;
		int bestScore = 0;
		int bestKey = 0;
		int index = 0;
		foreach (int key in cachedImages.Keys)
		{
			ColorSpace2 candidate = cachedImages[key];
			if (candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366()
				.__nec6ffd5de2317526b1e671de()
				.Equals(name))
			{
				score += 16;
				// Example: a size difference of 0.3 rounds to 0 and passes. With element not
				// matching, choice matching and flag matching, the score is 16 + 8 + 1 + 2 = 27.
				if (candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366()
					.__n332b637eda734c5bd318683b() > MarkerKind.as4cj || RoundedDifference(candidate.__n3a6389bfeb6057c5dd57f756(), size) == 0)
				{
					score += 8;
					if (IsMatchingElement(candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366().__ncf1a27e1742a3bf5f65a7b81()) == element)
					{
						score += 4;
						if (IsHighChoice(candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366().__n734d8191e0393aa9ac504750()) == choice)
						{
							score++;
							if (candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366().__nf65e009d225aa6a522a5ac5a() == flag)
							{
								score += 2;
							}
						}
						else if (candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366().__nf65e009d225aa6a522a5ac5a() == flag)
						{
							score += 2;
						}
					}
					else if (IsHighChoice(candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366().__n734d8191e0393aa9ac504750()) == choice)
					{
						score++;
						if (candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366().__nf65e009d225aa6a522a5ac5a() == flag)
						{
							score += 2;
						}
					}
					else if (candidate.__n8020a176a50b2283a9de2003().__ne257a18cb6a9a3e1994db366().__nf65e009d225aa6a522a5ac5a() == flag)
					{
						score += 2;
					}
				}
			}
			if (index == 0)
			{
				bestScore = score;
				bestKey = key;
			}
			else if (score > bestScore)
			{
				bestScore = score;
				bestKey = key;
			}
			score = 0;
			index++;
		}
		ColorSpace2 result = null;
		if (bestScore >= 24)
		{
			result = cachedImages[bestKey];
		}
		return result;
	}

	/// <summary>
	/// The entry is added under activeAltKey, and a duplicate key throws. activeSubImage is not
	/// refreshed until SetActiveAltKey changes the key.
	/// </summary>
	internal void AddSubImage(byte[] data)
	{
		SubImageEntry value = new SubImageEntry(new ByteReader(new MemoryStream(data)));
		subImages.Add(activeAltKey, value);
	}

	internal void ClearSubImages()
	{
		subImages.Clear();
	}

	internal void RemoveSubImagesByFlag(bool flag)
	{
		// Keys are collected first, because removing entries while enumerating Keys throws.
		IList<int> list = new List<int>();
		foreach (int key in subImages.Keys)
		{
			if (subImages[key].bqjm() == flag)
			{
				list.Add(key);
			}
		}
		foreach (int item in list)
		{
			subImages.Remove(item);
		}
	}

	internal void RemoveActiveSubImage()
	{
		subImages.Remove(activeAltKey);
	}

	/// <summary>
	/// Throws KeyNotFoundException if no entry exists under activeAltKey.
	/// </summary>
	internal void SetActiveSubImageFlag(bool flag)
	{
		subImages[activeAltKey].bqjn(flag);
	}

	/// <summary>
	/// Math.Round uses banker's rounding here, so a difference of 0.5 rounds to 0 and 1.5 rounds to
	/// 2.
	/// </summary>
	private static int RoundedDifference(float first, float second)
	{
		float num = first;
		float num2 = second;
		return (int)Math.Round(Math.Abs(num - num2));
	}

	private static bool IsHighChoice(ChoiceKind kind)
	{
		if (kind > ChoiceKind.as2xs)
		{
			return true;
		}
		return false;
	}

	private static bool IsMatchingElement(ElementKind kind)
	{
		if (kind != ElementKind.as2fg && kind != ElementKind.as2ff)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The copy shares the same cachedImages dictionary, so entries added through either object
	/// appear in both. It starts with empty sub-images, activeAltKey 0 and no active sub-image.
	/// </summary>
	internal object Clone()
	{
		ImageResourceState obj = new ImageResourceState(graphicsState);
		obj.pendingEncoder = pendingEncoder;
		obj.transparentIndex = transparentIndex;
		obj.currentStream = currentStream;
		obj.activeKey = activeKey;
		obj.imageCodec = imageCodec;
		obj.cachedImages = cachedImages;
		return obj;
	}
}
/// <summary>
/// Holds a double fixed at construction; the two numbers are passed unchanged to the base
/// constructor.
/// </summary>
internal sealed class NumericOperand : OperandBase
{
	private double value;

	public NumericOperand(double value)
		: base(5, 15)
	{
		this.value = value;
	}

	public double GetValue()
	{
		return value;
	}
}
