/*
 * Holds an inline image's operands as a flat list of alternating name keys and values, and lazily
 * turns them into a key-to-value map. The static constructor fills two fixed name tables and
 * builds an inverse of each. On first use, parsing rewrites keys and some values through those
 * inverses, so each typed getter can look up one key. The parsed map is cached until Reset.
 * WriteBody still emits the operands unchanged, so the rewriting affects only lookups.
 */
using DraneZo;
using System;
using System.Collections.Generic;

internal sealed class InlineImage : ContentOperatorBase2
{
	/// <summary>
	/// Even indexes hold name keys and each odd index holds the value for the key before it;
	/// EnsureParsed depends on this pairing.
	/// </summary>
	private List<IPdfObject> operands;
	/// <summary>
	/// AbbreviationToFull and ColorSpaceAbbreviations are filled by hand in the static constructor;
	/// FullToAbbreviation and ColorSpaceFullNames are built from them with key and value swapped.
	/// </summary>
	internal static AttributeMap<string, string> AbbreviationToFull;
	internal static AttributeMap<string, string> FullToAbbreviation;
	internal static AttributeMap<string, string> ColorSpaceAbbreviations;
	internal static AttributeMap<string, string> ColorSpaceFullNames;
	/// <summary>
	/// Set once the operands have been copied into entries; Reset clears it so the next getter
	/// parses again.
	/// </summary>
	private bool parsed = false;
	private AttributeMap<string, IPdfObject> entries = new AttributeMap<string, IPdfObject>();
	/// <summary>
	/// Lock object that keeps two threads from parsing into entries at the same time.
	/// </summary>
	private object syncRoot = new object();
	public InlineImage() : base(ContentKind.InlineImage, false)
	{
	}

	/// <summary>
	/// Builds five key/value operand pairs: a color-space pair chosen from the palette, one fixed
	/// pair, then width, height and bits per component, each number preceded by its key name. A
	/// palette other than the three handled raises ArgumentOutOfRangeException before any pair is
	/// added.
	/// </summary>
	public InlineImage(int width, int height, IImageData imageData, int bitsPerComponent) : this()
	{
		SetOperands(new List<IPdfObject>());
		switch (imageData.GetPalette())
		{
			case ColorSpaceKind.DeviceGray:
				GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297934616)));
				GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297639555)));
				break;
			case ColorSpaceKind.DeviceRGB:
				GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297934616)));
				GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297913055)));
				break;
			case ColorSpaceKind.DeviceCMYK:
				GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297934616)));
				GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297913041)));
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297639563)));
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297315730)));
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297641243)));
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateNumber(width));
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297639611)));
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateNumber(height));
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateName(StringDecoder.Decode(-1297315721)));
		GetOperands().Add((IPdfObject) PdfObjectFactory.CreateNumber(bitsPerComponent));
	}

	static InlineImage()
	{
		AbbreviationToFull = new AttributeMap<string, string>();
		FullToAbbreviation = new AttributeMap<string, string>();
		ColorSpaceAbbreviations = new AttributeMap<string, string>();
		ColorSpaceFullNames = new AttributeMap<string, string>();
		AbbreviationToFull.Add(StringDecoder.Decode(-1297990118), StringDecoder.Decode(-1297315721));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297997213), StringDecoder.Decode(-1297934616));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297996940), StringDecoder.Decode(-1297744552));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297315715), StringDecoder.Decode(-1297280192));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297996903), StringDecoder.Decode(-1297639563));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297759736), StringDecoder.Decode(-1297639611));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297989651), StringDecoder.Decode(-1297315757));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297982065), StringDecoder.Decode(-1297753282));
		AbbreviationToFull.Add(StringDecoder.Decode(-1297752856), StringDecoder.Decode(-1297641243));
		AbbreviationToFull.Add(StringDecoder.Decode(-1298136753), StringDecoder.Decode(-1297639587));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297831778), StringDecoder.Decode(-1297639555));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297831825), StringDecoder.Decode(-1297913055));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297831799), StringDecoder.Decode(-1297913041));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297913030), StringDecoder.Decode(-1297753282));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297987700), StringDecoder.Decode(-1297315752));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297987743), StringDecoder.Decode(-1297315802));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297987723), StringDecoder.Decode(-1297315796));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297987771), StringDecoder.Decode(-1297315730));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297987749), StringDecoder.Decode(-1297275980));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297987795), StringDecoder.Decode(-1297315782));
		ColorSpaceAbbreviations.Add(StringDecoder.Decode(-1297987834), StringDecoder.Decode(-1297998702));
		// The inverse tables are built only after the forward tables are complete, so they hold
		// exactly the pairs added above with key and value swapped.
		foreach (KeyValuePair<string, string> item in AbbreviationToFull)
		{
			FullToAbbreviation.Add(item.Value, item.Key);
		}
		foreach (KeyValuePair<string, string> item2 in ColorSpaceAbbreviations)
		{
			ColorSpaceFullNames.Add(item2.Value, item2.Key);
		}
	}

	internal List<IPdfObject> GetOperands()
	{
		return this.operands;
	}

	private void SetOperands(List<IPdfObject> value)
	{
		this.operands = value;
	}

	/// <summary>
	/// Double-checked lazy parse. The unlocked test skips the lock once parsing is done. The second
	/// test under the lock stops a thread that waited from adding the same pairs to entries again.
	/// </summary>
	private void EnsureParsed()
	{
		if (this.parsed)
		{
			return;
		}
		object lockObject = this.syncRoot;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(lockObject, ref lockTaken);
			if (!this.parsed)
			{
				// Steps two operands at a time, reading a key at i and its value at i + 1.
				for (int i = 0; i < this.GetOperands().Count; i += 2)
				{
					INamedValue keyName = this.GetOperands()[i].GetItems();
					IPdfObject value = this.GetOperands()[i + 1];
					// A value flagged by IsHidden whose name appears as a value in
					// ColorSpaceAbbreviations is replaced by a new name holding the matching key
					// from that table; other values are stored as they are.
					if (value.IsHidden() && ColorSpaceFullNames.ContainsKey(value.GetItems().GetName()))
					{
						value = PdfObjectFactory.CreateName(ColorSpaceFullNames[value.GetItems().GetName()].ToString());
					}
					string key;
					// A key found among AbbreviationToFull's values is stored under the matching
					// AbbreviationToFull key, so either spelling in the operands ends up under the
					// same entry key.
					if (FullToAbbreviation.ContainsKey(keyName.GetName()))
					{
						key = FullToAbbreviation[keyName.GetName()].ToString();
					}
					else
					{
						key = keyName.GetName().ToString();
					}
					this.entries.Add(key, value);
				}
				this.parsed = true;
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(lockObject);
			}
		}
	}

	/// <summary>
	/// Drops the cached map and clears the flag but keeps the operands, so the next getter rebuilds
	/// entries from them.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		this.parsed = false;
		this.entries = new AttributeMap<string, IPdfObject>();
	}

	public AttributeMap<string, IPdfObject> GetEntries()
	{
		this.EnsureParsed();
		return this.entries;
	}

	public string GetColorSpaceName()
	{
		this.EnsureParsed();
		// The lookup key is one of AbbreviationToFull's keys, which is the form EnsureParsed
		// stores, so the entry is found whichever spelling the operands used.
		IPdfObject value = this.entries[StringDecoder.Decode(-1297996903)];
		if (value != null)
		{
			return value.ToString();
		}
		return null;
	}

	/// <summary>
	/// Returns 1 when the lookup yields null, otherwise the value's GetFilter().ToInt32().
	/// GetComponentCount and GetBlockSize follow the same pattern, while GetDecodeOffset defaults
	/// to 0.
	/// </summary>
	public int GetBitsPerComponent()
	{
		int result = 1;
		this.EnsureParsed();
		IPdfObject value = this.entries[StringDecoder.Decode(-1297990118)];
		if (value != null)
		{
			result = value.GetFilter().ToInt32();
		}
		return result;
	}

	public int GetComponentCount()
	{
		int result = 1;
		this.EnsureParsed();
		IPdfObject value = this.entries[StringDecoder.Decode(-1297752856)];
		if (value != null)
		{
			result = value.GetFilter().ToInt32();
		}
		return result;
	}

	public int GetBlockSize()
	{
		int result = 1;
		this.EnsureParsed();
		IPdfObject value = this.entries[StringDecoder.Decode(-1297759736)];
		if (value != null)
		{
			result = value.GetFilter().ToInt32();
		}
		return result;
	}

	public int GetDecodeOffset()
	{
		int result = 0;
		this.EnsureParsed();
		IPdfObject value = this.entries[StringDecoder.Decode(-1298136753)];
		if (value != null)
		{
			result = value.GetFilter().ToInt32();
		}
		return result;
	}

	/// <summary>
	/// Pushes this image onto the visitor's inline-image stack rather than acting on it here.
	/// </summary>
	protected override void RunCore(OperatorVisitor visitor)
	{
		Stack<InlineImage> stack = visitor.GetInlineImages();
		stack.Push(this);
	}

	/// <summary>
	/// Wraps this instance in an ID operator carrying the given index.
	/// </summary>
	public override Operator CreateOperator(int index)
	{
		return new DraneZo.Operators.ID(index, this);
	}

	/// <summary>
	/// Writes every operand in stored order, so keys and values keep their original spelling; the
	/// rewritten keys in entries are never written.
	/// </summary>
	protected override void WriteBody(ContentWriter writer)
	{
		for (int i = 0; i < this.GetOperands().Count; i++)
		{
			WriteItem(writer, this.GetOperands()[i]);
		}
	}

	/// <summary>
	/// Stores a new list with the same items, so later changes to the caller's list do not alter
	/// the operands.
	/// </summary>
	public override void SetItems(List<IPdfObject> items)
	{
		this.SetOperands(new List<IPdfObject>(items));
	}
}
