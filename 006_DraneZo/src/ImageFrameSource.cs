/*
 * Loads ResizableBox items from a file and either streams them into an attached IFrameSink through
 * Reset or returns them as a list through the static Load. A file whose name ends with the
 * looked-up suffix is read as a sequence of entries through ItemReader. Any other file is decoded
 * whole by Decoder. Reset needs set_Target to be called first. It picks entries using the sink's
 * current IntPair key and the optional index and name filters, then hands each box to AddFrames.
 * Load uses CountFrames, ReadFrame and ParseFrames to select entries by index, by name, or to take
 * them all.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ImageFrameSource : IGenericProvider<ResizableBox>, IBoundedCounter<ResizableBox>
{
	/// <summary>
	/// Sink that Reset feeds; Reset throws if this is still null.
	/// </summary>
	private IFrameSink<ResizableBox> target;

	private readonly string fileName;

	/// <summary>
	/// 1-based entry number to take from an entry file; 0 or less means no index filter.
	/// </summary>
	private readonly int frameIndex;

	/// <summary>
	/// Entry name to match against ItemReader.ReadString(); null or empty means no name filter.
	/// </summary>
	private readonly string frameName;

	public ImageFrameSource(string a, int b = 0, string c = null)
	{
		fileName = a;
		frameIndex = b;
		frameName = c;
	}

	public IFrameSink<ResizableBox> get_Target()
	{
		IFrameSink<ResizableBox> result = target;
		return result;
	}

	public void set_Target(IFrameSink<ResizableBox> a)
	{
		target = a;
	}

	/// <summary>
	/// Reports no upper bound, and SetCount ignores its argument.
	/// </summary>
	public int GetCount()
	{
		return int.MaxValue;
	}

	public void SetCount(int a)
	{
	}

	public void Reset()
	{
		FileStream fileStream = null;
		IntPair key = default(IntPair);
		// This check runs before the try blocks, so with no sink the exception propagates and fvip
		// is not called.
		if (target == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-844198007));
		}
		try
		{
			try
			{
				TraceLog.Write(StringTable5.Lookup(-844750591), this);
				// Only the opened path is rewritten; the unchanged fileName is still used for the
				// suffix test and the frame labels.
				string path = fileName.Replace(StringTable5.Lookup(-844728649), string.Empty);
				path = path.Replace(StringTable5.Lookup(-844711750), StringTable5.Lookup(-844711616));
				fileStream = File.OpenRead(path);
				try
				{
					// Without the suffix the whole file is decoded once, and frames are added only
					// while the sink key's first value is at most 1.
					if (!fileName.ToLowerInvariant().EndsWith(StringTable5.Lookup(-845112649)))
					{
						key = target.fvia();
						if (key.GetFirst() > 1)
						{
							return;
						}
						AddFrames(key, ParseContainer(fileStream, fileName), fileName);
						return;
					}
					ItemReader reader = new ItemReader(fileStream);
					// 1-based number of the entry the reader sits on after the next MoveNext.
					int num = 1;
					bool flag;
					// Each outer pass re-reads the sink key. The inner loop skips entries until
					// num reaches key.GetFirst(). With first = 3, entries 1 and 2 are skipped and
					// entry 3 is processed, after which num becomes 4.
					do
					{
						if (target.fvio() || target.fvin())
						{
							break;
						}
						key = target.fvia();
						flag = true;
						while (!target.fvio() && !target.fvin())
						{
							flag = reader.MoveNext();
							if (!flag)
							{
								break;
							}
							if (num < key.GetFirst())
							{
								num++;
								continue;
							}
							// An entry that fails the index filter goes back to the outer loop
							// with flag still true, so scanning goes on. A matching entry sets
							// flag false, so the loop ends after it.
							if (frameIndex > 0 && frameIndex != num)
							{
								num++;
								break;
							}
							if (frameIndex > 0)
							{
								flag = false;
							}
							// Same rule for the name filter: a mismatch moves on, a match ends the
							// loop after this entry.
							if (!string.IsNullOrEmpty(frameName) && frameName != reader.ReadString())
							{
								num++;
								break;
							}
							if (!string.IsNullOrEmpty(frameName))
							{
								flag = false;
							}
							// The entry's ReadString() value serves both as the error label in
							// ParseContainer and as the text in each frame description.
							using (MemoryStream buffer = reader.ToMemoryStream())
							{
								AddFrames(key, ParseContainer(buffer, reader.ReadString()), reader.ReadString());
							}
							num++;
							break;
						}
					}
					while (flag);
				}
				finally
				{
					if (fileStream != null)
					{
						((IDisposable)fileStream).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// Failures while opening, decoding or adding are passed to the sink's fvij instead
				// of propagating.
				target.fvij(ex);
			}
		}
		finally
		{
			// Runs on every exit after the null check, including the early returns and the caught
			// failures.
			target.fvip();
			TraceLog.Write(StringTable5.Lookup(-844750478), this);
		}
	}

	/// <summary>
	/// Sends each child of the container to the sink, or throws naming fileName as soon as one
	/// child is not a ResizableBox.
	/// </summary>
	private void AddFrames(IntPair a, AncestorNode b, string c)
	{
		for (int i = 0; i < b.__n64eb089132e564ee1e3fe61e(); i++)
		{
			if (!((object)b[i] is ResizableBox))
			{
				throw new ArgumentException(string.Format(StringTable5.Lookup(-844391660), fileName));
			}
			// Frame key second value = first * 10 + child index; for example, first 2 and child 3
			// give 23.
			int num = a.GetFirst() * 10 + i;
			IFrameSink<ResizableBox> sink = target;
			IntPair key = new IntPair(a.GetFirst(), num);
			ResizableBox value = (ResizableBox)(object)b[i];
			// The description joins two looked-up strings with the frame number and the label c.
			object[] array = new object[4];
			array[0] = StringTable5.Lookup(-844391620);
			array[1] = num;
			array[2] = StringTable5.Lookup(-844391478);
			array[3] = c;
			sink.__n0e5adb02bc38ca699b6bf8d1(key, value, string.Concat(array), this);
		}
	}

	/// <summary>
	/// a is the path, b a 1-based entry index and c an entry name. The index is tried first, then
	/// the name, and otherwise every entry is taken.
	/// </summary>
	public static IList<ResizableBox> Load(string a, int b, string c)
	{
		List<ResizableBox> list = new List<ResizableBox>();
		if (a.ToLowerInvariant().EndsWith(StringTable5.Lookup(-845112649)))
		{
			int count = CountFrames(a);
			if (b > 0 && b <= count)
			{
				using (MemoryStream memoryStream = ReadFrame(a, b, null))
				{
					list = ParseFrames(a, memoryStream);
					GC.Collect();
					return list;
				}
			}
			// When the index is out of range and a name is given, all count entries are searched;
			// a null result means no entry matched, which throws.
			if (!string.IsNullOrEmpty(c))
			{
				MemoryStream memoryStream = ReadFrame(a, count, c);
				try
				{
					if (memoryStream == null)
					{
						throw new ArgumentException(string.Format(StringTable5.Lookup(-844391462), c, a));
					}
					list = ParseFrames(a, memoryStream);
					GC.Collect();
					return list;
				}
				finally
				{
					if (memoryStream != null)
					{
						((IDisposable)memoryStream).Dispose();
					}
				}
			}
			// With no usable index or name, the boxes of every entry are appended in entry order.
			// ReadFrame reopens and rescans the file for each entry.
			for (int num = 1; num <= count; num++)
			{
				MemoryStream memoryStream = ReadFrame(a, num, null);
				try
				{
					list.AddRange(ParseFrames(a, memoryStream));
				}
				finally
				{
					if (memoryStream != null)
					{
						((IDisposable)memoryStream).Dispose();
					}
				}
			}
		}
		else
		{
			// Non-entry files are decoded whole. A lone ResizableBox is wrapped in a new
			// container, and any other non-container element throws.
			FileStream fileStream = new FileStream(a, FileMode.Open);
			try
			{
				Decoder decoder = new Decoder();
				Element4 element = decoder.cjny(fileStream);
				AncestorNode container = (object)element as AncestorNode;
				if (container == null && (object)element is ResizableBox)
				{
					container = new AncestorNode(new Element4[0]);
					container.__n0e5adb02bc38ca699b6bf8d1(element);
				}
				if (container == null)
				{
					throw new ArgumentException(string.Format(StringTable5.Lookup(-844391660), a));
				}
				for (int i = 0; i < container.__n64eb089132e564ee1e3fe61e(); i++)
				{
					if (!((object)container[i] is ResizableBox))
					{
						throw new ArgumentException(string.Format(StringTable5.Lookup(-844391660), a));
					}
					list.Add((ResizableBox)(object)container[i]);
				}
			}
			finally
			{
				((IDisposable)fileStream).Dispose();
			}
		}
		GC.Collect();
		return list;
	}

	/// <summary>
	/// Counts entries by advancing a fresh reader until MoveNext returns false; an empty sequence
	/// gives 0.
	/// </summary>
	private static int CountFrames(string a)
	{
		a = a.Replace(StringTable5.Lookup(-844728649), string.Empty);
		a = a.Replace(StringTable5.Lookup(-844711750), StringTable5.Lookup(-844711616));
		FileStream fileStream = new FileStream(a, FileMode.Open);
		try
		{
			ItemReader reader = new ItemReader(fileStream);
			int num = 0;
			while (reader.MoveNext())
			{
				num++;
			}
			return num;
		}
		finally
		{
			((IDisposable)fileStream).Dispose();
		}
	}

	/// <summary>
	/// Advances the reader b times. With a name, it returns the first of those b entries whose
	/// ReadString equals c, or null if none does. Without a name, it returns entry b.
	/// </summary>
	private static MemoryStream ReadFrame(string a, int b, string c)
	{
		a = a.Replace(StringTable5.Lookup(-844728649), string.Empty);
		a = a.Replace(StringTable5.Lookup(-844711750), StringTable5.Lookup(-844711616));
		FileStream fileStream = new FileStream(a, FileMode.Open);
		try
		{
			ItemReader reader = new ItemReader(fileStream);
			int num = 0;
			while (num < b)
			{
				reader.MoveNext();
				num++;
				if (!string.IsNullOrEmpty(c) && c == reader.ReadString())
				{
					return reader.ToMemoryStream();
				}
			}
			if (!string.IsNullOrEmpty(c))
			{
				return null;
			}
			return reader.ToMemoryStream();
		}
		finally
		{
			((IDisposable)fileStream).Dispose();
		}
	}

	/// <summary>
	/// Unlike ParseFrames, a lone ResizableBox is accepted here and wrapped in a one-element
	/// container. Any other non-container element throws, labelled with b.
	/// </summary>
	private static AncestorNode ParseContainer(Stream a, string b)
	{
		Element4 element = new Decoder().cjny(a);
		AncestorNode container = (object)element as AncestorNode;
		if (container != null)
		{
			return container;
		}
		if ((object)element is ResizableBox)
		{
			return new AncestorNode(new Element4[1] { element });
		}
		throw new ArgumentException(string.Format(StringTable5.Lookup(-844391660), b));
	}

	/// <summary>
	/// Requires the decoded element to be a container whose every child is a ResizableBox;
	/// otherwise it throws, labelled with a.
	/// </summary>
	private static List<ResizableBox> ParseFrames(string a, MemoryStream b)
	{
		AncestorNode container = (object)new Decoder().cjny(b) as AncestorNode;
		if (container == null)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844391660), a));
		}
		List<ResizableBox> list = new List<ResizableBox>();
		for (int i = 0; i < container.__n64eb089132e564ee1e3fe61e(); i++)
		{
			if (!((object)container[i] is ResizableBox))
			{
				throw new ArgumentException(string.Format(StringTable5.Lookup(-844391660), a));
			}
			list.Add((ResizableBox)(object)container[i]);
		}
		return list;
	}
}
