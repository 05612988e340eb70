/*
 * Caches decoded one-bit image tiles by page index and tracks which tile is current for drawing.
 * Setting Source turns an ElementRef into a tile via CreateSource, which may read the cache, build
 * a fresh tile, or fall back to the last source set. DecodeImage parses a packed bitmap, can
 * rescale it to the 300 default, and stores it under the current PageIndex. PageIndex is shared
 * state: decoding, lookup, inversion and removal all act on whatever it holds when they run, so
 * set it first.
 */
using System.Collections.Generic;
using System.Collections;

internal class ImageCache : IDisplayState
{
	/// <summary>
	/// Set to 300 in Reset. DecodeImage uses it only to check headers that carry no resolution
	/// fields of their own.
	/// </summary>
	private int resolution;

	private int pageIndex;

	private ImageTile current;

	/// <summary>
	/// Holds the last source set other than Previous, so Previous can resolve back to it.
	/// </summary>
	private ElementRef source;

	private bool smoothing = true;

	private System.Collections.Generic.IDictionary<int, ImageTile> images = new System.Collections.Generic.Dictionary<int, ImageTile>();

	internal ImageCache()
	{
		Reset();
	}

	private void Reset()
	{
		this.resolution = 300;
		this.current = new DefaultColorSource();
		this.source = ElementRef.Blank;
	}

	public virtual void SetCurrentRotation(int rotation)
	{
		if (current != null)
		{
			current.SetRotation(rotation);
		}
	}

	public virtual bool Smoothing
	{
		get { return smoothing; }
		set { smoothing = value; }
	}

	/// <summary>
	/// Changes the cached tile at PageIndex, not Current. When that page has no decoded tile, this
	/// does nothing.
	/// </summary>
	public virtual void SetCurrentInverted(bool inverted)
	{
		if (images.ContainsKey(pageIndex))
		{
			images[pageIndex].SetInverted(inverted);
		}
	}

	public virtual int PageIndex
	{
		get { return pageIndex; }
		set { pageIndex = value; }
	}

	public virtual ImageTile Current
	{
		get { return current; }
		set { current = value; }
	}

	public virtual int Resolution
	{
		get { return resolution; }
		set { resolution = value; }
	}

	public virtual ElementRef Source
	{
		get { return source; }
		set
		{
			// Current is rebuilt before the field changes, so Previous resolves against the old
			// source.
			current = CreateSource(value);
			// Keeping Previous out of the field makes CreateSource's Previous case recurse only
			// one level.
			if (!value.Equals(ElementRef.Previous))
			{
				source = value;
			}
		}
	}

	public virtual void DecodeImage(byte[] a)
	{
		if (a == null)
		{
			return;
		}
		// The header is one format byte, three ignored bytes, then big-endian height and width,
		// for 8 bytes. Format 20 adds big-endian X and Y resolutions, for 12 bytes.
		ReaderAdapter reader = new ReaderAdapter(new System.IO.MemoryStream(a));
		int format = reader.ReadByte() & 0xFF;
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		int height = reader.ReadBigEndianUInt16();
		int width = reader.ReadBigEndianUInt16();
		int headerLength = 8;
		int resolutionX = resolution;
		int resolutionY = resolution;
		if (format == 20)
		{
			resolutionX = reader.ReadBigEndianUInt16();
			resolutionY = reader.ReadBigEndianUInt16();
			headerLength += 4;
		}
		if (height <= 0 || resolutionX <= 0 || resolutionY <= 0 || a.Length < headerLength)
		{
			return;
		}
		byte[] data = reader.ReadBytes(a.Length - headerLength);
		// Rows are whole bytes. A width of 13 rounds up to 16, so each row takes 2 bytes.
		if (width % 8 != 0)
		{
			width = (width / 8 + 1) * 8;
		}
		// Data is forced to exactly width/8*height bytes. For width 16 and height 10 that is 20
		// bytes: shorter data is zero-padded and longer data is cut.
		if (data.Length != width / 8 * height)
		{
			byte[] padded = new byte[width / 8 * height];
			global::System.Array.Copy(data, 0, padded, 0, global::System.Math.Min(data.Length, padded.Length));
			data = padded;
		}
		// RepeatPattern returns the bit data and a new row count, and width is rederived from
		// those two values.
		object[] packed = BitPacking.RepeatPattern(BitPacking.BytesToBits(data), width, height);
		data = (byte[])packed[0];
		height = (int)packed[1];
		if (height <= 0)
		{
			return;
		}
		width = 8 * data.Length / height;
		float scaleX = 1f;
		float scaleY = 1f;
		// Only format 20 headers rescale. Resolutions of 150 and 300 give scaleX 2 and scaleY 1,
		// so a 32x10 image is stored as 64x10.
		if (format == 20 && (resolutionX != 300 || resolutionY != 300))
		{
			scaleX = 300f / resolutionX;
			scaleY = 300f / resolutionY;
			data = BitPacking.ScaleAndPack(data, width, height, scaleX, scaleY);
		}
		// The new tile replaces any earlier one for this page. Current is left as is; only source
		// becomes Decoded, so a later Source or Previous lookup picks the tile up.
		DataEntry value = new DataEntry(pageIndex, (int)(width * scaleX), (int)(height * scaleY), data);
		if (images.ContainsKey(pageIndex))
		{
			images[pageIndex] = value;
		}
		else
		{
			images.Add(pageIndex, value);
		}
		source = ElementRef.Decoded;
	}

	public virtual void PlaceAt(float x, float y)
	{
		if (current != null)
		{
			current.SetPosition(new System.Drawing.PointF(x, y));
		}
	}

	public virtual void ClearAll()
	{
		images.Clear();
		current = null;
	}

	public virtual void PruneEmpty()
	{
		// Keys are collected first because removing entries from a Dictionary while enumerating
		// its Keys throws.
		System.Collections.Generic.IList<int> list = new System.Collections.Generic.List<int>(images.Count);
		foreach (int key in images.Keys)
		{
			if (images[key].IsInverted())
			{
				list.Add(key);
			}
		}
		foreach (int item in list)
		{
			images.Remove(item);
		}
		if (current != null && current.IsInverted())
		{
			current = null;
		}
	}

	public virtual void RemoveCurrent()
	{
		images.Remove(pageIndex);
		if (current != null && current.GetWidth() == pageIndex)
		{
			current = null;
		}
	}

	public virtual System.Collections.Generic.IDictionary<int, ImageTile> GetImages()
	{
		return images;
	}

	public virtual ImageTile GetImage(int index)
	{
		if (images.ContainsKey(index))
		{
			return images[index];
		}
		return null;
	}

	public virtual ImageTile CreateSource(ElementRef a)
	{
		ImageTile tile = null;
		if (a.Equals(ElementRef.Blank))
		{
			tile = new DefaultColorSource();
		}
		else if (a.Equals(ElementRef.BlankInverted))
		{
			tile = new DefaultColorSource(true);
		}
		else
		{
			switch (a)
			{
			case ElementRef.Block:
				tile = BlockCipherFactory.Create(pageIndex);
				break;
			case ElementRef.Generated:
				tile = PatternFactory.Create(pageIndex);
				break;
			case ElementRef.Decoded:
				if (images.ContainsKey(pageIndex))
				{
					tile = images[pageIndex];
				}
				break;
			case ElementRef.Previous:
				// The source field never holds Previous, so this recursion ends after one call. It
				// also assigns current as a side effect.
				current = CreateSource(source);
				tile = current;
				break;
			}
			// A missing decoded tile falls back to a default tile. Smoothing is pushed only onto
			// tiles that come from the cache or the factories.
			if (tile == null)
			{
				tile = new DefaultColorSource();
			}
			else
			{
				tile.SetSmoothing(smoothing);
			}
		}
		return tile;
	}

	public virtual ColorValue8 ApplyStep(ColorValue8 a)
	{
		// When there is no current tile, a throwaway default tile styles the value.
		ImageTile tile = current ?? new DefaultColorSource();
		tile.SetStyle(a);
		return tile.CreateStyle();
	}

	internal object CloneState()
	{
		ImageCache copy = new ImageCache();
		copy.current = current;
		copy.pageIndex = pageIndex;
		copy.source = source;
		// The copy shares the same dictionary instance, so tiles added or removed through either
		// object are seen by both.
		copy.images = images;
		copy.resolution = resolution;
		copy.smoothing = smoothing;
		return copy;
	}
}
