/*
 * Manages a GIF image as an ordered list of child elements led by a base image layer, and keeps a
 * header, an optional group palette and a text comment in step with those children. Public
 * operations lock dlnx, bracket their work with dlom and dlon, then call the Core helpers or walk
 * the ImageLayer children; most then copy the base layer's size, or the requested size, into the
 * header. Color operations rewrite either a layer's own palette or the shared group palette, and
 * some remap pixels by palette index. Writing emits the header, the group palette, a refreshed
 * comment chunk and then each child in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed partial class LayerGroup : ItemBase
{
	internal static readonly int DefaultSize = 40;

	/// <summary>
	/// Children in the order they are written to the stream; ImageLayer entries are the only ones
	/// that drawing, resizing and color operations touch.
	/// </summary>
	private readonly List<Element> children = new List<Element>();

	private ImageHeader header;

	/// <summary>
	/// The layer that size, depth, opacity and the view forward to; SetBaseLayer only accepts a
	/// layer whose parent (brrq) is this group.
	/// </summary>
	private ImageLayer baseLayer;

	/// <summary>
	/// When set, WriteStream appends the single byte 59 after the children.
	/// </summary>
	private bool terminated;

	/// <summary>
	/// Comment text read from a matching MetadataChunk at load, and written back as a fresh chunk
	/// by StoreComment on every write.
	/// </summary>
	private ofy comment;

	public LayerGroup(ImageLayer layer, Palette palette, bool sorted, byte colorResolution, byte backgroundIndex, byte aspectRatio, bool terminated)
	{
		// The layer must be new and unparented; a layer already owned by any group, including this
		// one, is rejected.
		if (layer == null)
		{
			throw new ArgumentNullException(Strings.ablh(-248639377));
		}
		if (layer.brrq() != null)
		{
			throw new ArgumentException(Strings.ablh(-248639078), Strings.ablh(-248639037));
		}
		Palette layerPalette = layer.brrr();
		int paletteSize = 0;
		byte flags;
		// Three palette cases: an explicit palette uses its own size with sorted and
		// colorResolution; no palette anywhere falls back to the vbx.fguq() palette and makes it
		// the group palette; a layer with its own palette gets header flags of size 0 and the
		// group palette stays null.
		if (palette != null)
		{
			flags = ImageHeader.dpmw((paletteSize = palette.ewcn()), true, sorted, colorResolution);
		}
		else if (layerPalette == null)
		{
			layerPalette = vbx.fguq();
			int size = layerPalette.ewcn();
			flags = ImageHeader.dpmw(size, true, false, 0);
			paletteSize = size;
			palette = layerPalette;
		}
		else
		{
			flags = ImageHeader.dpmw(0, false, false, 0);
		}
		ImageHeader imageHeader = new ImageHeader((ushort)layer.Width(), (ushort)layer.Height(), flags, backgroundIndex, aspectRatio);
		// The header's dpmu value must match the chosen palette size. When the layer brings its
		// own palette, paletteSize stays 0 and the check is skipped.
		if (imageHeader.dpmu() != paletteSize && paletteSize > 0)
		{
			throw new evg(Strings.ablh(-248542459));
		}
		this.header = imageHeader;
		// The layer becomes the first child and the base layer, and is parented before the group
		// palette is set.
		this.children.Add(layer);
		layer.brst(this);
		this.baseLayer = layer;
		this.terminated = terminated;
		this.brrs(palette);
		this.awru(new LayerGroupView(this));
	}

	/// <summary>
	/// Builds a group from parsed parts. Each nested element is re-parented here, and the given
	/// layer is stored as the base layer without checking that it is among the elements.
	/// </summary>
	private LayerGroup(ImageHeader header, Element[] elements, Palette palette, bool terminated, ImageLayer layer) : base(palette)
	{
		this.header = header;
		foreach (Element element in elements)
		{
			NestedElement nested;
			if ((nested = (element as NestedElement)) != null)
			{
				nested.brst(this);
			}
			MetadataChunk chunk;
			if ((chunk = (element as MetadataChunk)) != null)
			{
				try
				{
					byte[] bytes = chunk.fksy();
					byte[] bytes2 = Encoding.ASCII.GetBytes(Strings.ablh(-248539666));
					// A chunk counts as the comment only if fkta matches and fksy holds exactly 3
					// bytes equal to the ASCII bytes of the reference string; StoreComment uses
					// the same test.
					if (chunk.fkta() == Strings.ablh(-248539676) && bytes != null && bytes.Length == 3 && bytes[0] == bytes2[0] && bytes[1] == bytes2[1] && bytes[2] == bytes2[2])
					{
						etf reader = new etf(Encoding.UTF8);
						using (MemoryStream memoryStream = new MemoryStream(chunk.fktc()))
						{
							// The reader is given the chunk data length minus 257. If it fails,
							// the catch below swallows the error, comment keeps its value and
							// loading goes on.
							swi parsed = new swi(reader.bijy(memoryStream, chunk.fktc().Length - 257));
							this.comment = parsed.bidz();
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}
		this.children.AddRange(elements);
		this.terminated = terminated;
		this.baseLayer = layer;
		this.awru(new LayerGroupView(this));
	}

	public override ImageFormat GetFormat()
	{
		return ImageFormat.Gif;
	}

	public override ofy GetComment()
	{
		return this.comment;
	}

	public override void SetComment(ofy value)
	{
		this.comment = value;
	}

	public bool GetTerminated()
	{
		return this.terminated;
	}

	public void SetTerminated(bool value)
	{
		this.terminated = value;
	}

	public bool GetHeaderFlag()
	{
		return this.header.dpmq();
	}

	public void SetHeaderFlag(bool value)
	{
		this.header.dpmr(value);
	}

	public byte GetCompressionLevel()
	{
		return this.header.dpms();
	}

	public void SetCompressionLevel(byte value)
	{
		this.header.dpmt(value);
	}

	/// <summary>
	/// Width and Height prefer the base layer and fall back to the header size only when there is
	/// no base layer. Depth is 0 without one.
	/// </summary>
	public override int Width()
	{
		if (this.baseLayer != null)
		{
			return this.baseLayer.Width();
		}
		return (int)this.header.dpmi();
	}

	public override int Height()
	{
		if (this.baseLayer != null)
		{
			return this.baseLayer.Height();
		}
		return (int)this.header.dpmk();
	}

	public override int Depth()
	{
		int depth = 0;
		if (this.baseLayer != null)
		{
			depth = this.baseLayer.Depth();
		}
		return depth;
	}

	/// <summary>
	/// Copies the list under the lock, so callers can iterate the array while other threads add or
	/// remove children.
	/// </summary>
	public Element[] GetChildrenSnapshot()
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				return this.CopyChildren();
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public ImageLayer GetBaseLayer()
	{
		return this.baseLayer;
	}

	public void SetBaseLayer(ImageLayer value)
	{
		// Null clears the base layer; any other value must already have this group as its parent.
		// Membership in the children list is not checked.
		if (value != null)
		{
			if (value.brrq() == null || value.brrq() != this)
			{
				throw new evg(Strings.ablh(-248638978));
			}
		}
		this.baseLayer = value;
	}

	/// <summary>
	/// Uses the header's dpme index into the group palette. With no palette, or an index past the
	/// end (for example index 20 in a 16-color palette), it returns sfi.equa(), which
	/// HasPaletteColor treats as no color.
	/// </summary>
	public override sfi GetPaletteColor()
	{
		sfi result = sfi.equa();
		if (this.brrr() != null)
		{
			if (this.header.dpme() < this.brrr().ewcn())
			{
				result = this.brrr().ajqa(this.header.dpme());
			}
		}
		return result;
	}

	public override void SetPaletteColor(sfi value)
	{
		if (this.brrr() != null)
		{
			// Stores the palette index that ewcq picks for the color, cast to byte; without a
			// group palette nothing changes.
			this.header.dpmf((byte)this.brrr().ewcq(value));
		}
	}

	public byte GetPaletteIndex()
	{
		return this.header.dpme();
	}

	public void SetPaletteIndex(byte value)
	{
		this.header.dpmf(value);
	}

	public byte GetColorType()
	{
		return this.header.dpmm();
	}

	public void SetColorType(byte value)
	{
		this.header.dpmn(value);
	}

	/// <summary>
	/// True when there are no nvs children; otherwise it stops at the first nvs child that reports
	/// false.
	/// </summary>
	public sealed override bool IsOpaque()
	{
		Element[] array = this.CopyChildren();
		bool result = true;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] is nvs)
			{
				result = ((nvs)array[i]).IsOpaque();
				if (!result)
				{
					break;
				}
			}
		}
		return result;
	}

	public override bool GetBaseFlag()
	{
		if (this.baseLayer == null)
		{
			return false;
		}
		return this.baseLayer.GetBaseFlag();
	}

	public override void SetBaseFlag(bool value)
	{
		this.baseLayer.SetBaseFlag(value);
	}

	public override sfi GetBaseColor()
	{
		return this.baseLayer.GetBaseColor();
	}

	public override bool HasPaletteColor()
	{
		return this.GetPaletteColor() != sfi.equa();
	}

	public override float GetOpacity()
	{
		if (this.baseLayer != null)
		{
			return this.baseLayer.GetOpacity();
		}
		return base.GetOpacity();
	}

	/// <summary>
	/// True as soon as any ImageLayer child reports a dependent layer; only then is the base class
	/// consulted.
	/// </summary>
	internal override bool HasDependentLayer()
	{
		foreach (Element element in this.GetChildrenSnapshot())
		{
			ImageLayer layer;
			if ((layer = (element as ImageLayer)) != null && layer.HasDependentLayer())
			{
				return true;
			}
		}
		return base.HasDependentLayer();
	}

	/// <summary>
	/// Takes no lock itself; the public callers that need a consistent view call it while holding
	/// dlnx.
	/// </summary>
	internal Element[] CopyChildren()
	{
		return this.children.ToArray();
	}

	/// <summary>
	/// Draws only the ImageLayer children, in list order, and hands each the same palette and
	/// format.
	/// </summary>
	public override void DrawChildren(cna graphics, int imageFormat, Palette palette)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				foreach (Element element in this.CopyChildren())
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						layer.awsa(graphics, imageFormat, palette);
					}
				}
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public sealed override void CommitChildren()
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				Element[] array = this.CopyChildren();
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] is nvs)
					{
						((nvs)array[i]).CommitChildren();
					}
				}
			}
			finally
			{
				this.dlon();
			}
		}
	}

	/// <summary>
	/// Unlike SyncDimensions, which syncs only the base layer, this syncs every ImageLayer child;
	/// both then copy the base layer's size into the header.
	/// </summary>
	public void SyncChildren(ilx source)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				foreach (Element element in this.children)
				{
					if (element is ImageLayer)
					{
						((ImageLayer)element).SyncDimensions(source);
					}
				}
				// The ushort casts keep only the low 16 bits, so a width of 70000 is stored as
				// 4464.
				this.header.dpmj((ushort)this.baseLayer.Width());
				this.header.dpml((ushort)this.baseLayer.Height());
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public void Prune()
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.RemoveMarkedChildren();
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public void Reset()
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.ClearChildren();
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public void InsertChild(int index, Element item)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.InsertChildCore(index, item);
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public void AddChild(Element item)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.AddChildCore(item);
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public void RemoveChild(Element item)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.RemoveChildCore(item);
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void SyncDimensions(ilx source)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				this.baseLayer.SyncDimensions(source);
				this.header.dpmj((ushort)this.baseLayer.Width());
				this.header.dpml((ushort)this.baseLayer.Height());
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void ApplyAdjustment(float resolution, bool preserveSize, sfi space)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				foreach (Element element in this.children)
				{
					if (element is ImageLayer)
					{
						((ImageLayer)element).ApplyAdjustment(resolution, preserveSize, space);
					}
				}
				this.header.dpmj((ushort)this.baseLayer.Width());
				this.header.dpml((ushort)this.baseLayer.Height());
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void ApplyColorChange(bool relevant, sfi newColor)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				foreach (Element element in this.children)
				{
					if (element is ImageLayer)
					{
						((ImageLayer)element).awta(relevant, newColor);
					}
				}
				this.header.dpmj((ushort)this.baseLayer.Width());
				this.header.dpml((ushort)this.baseLayer.Height());
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void Resize(int width, int height, hck resizeType)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				// Both sizes are checked before any layer changes, so a bad argument leaves the
				// group untouched.
				if (width <= 0)
				{
					throw new ArgumentOutOfRangeException(Strings.ablh(-248639228), Strings.ablh(-248639181));
				}
				if (height <= 0)
				{
					throw new ArgumentOutOfRangeException(Strings.ablh(-248639107), Strings.ablh(-248639128));
				}
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						layer.brsl(width, height, resizeType);
					}
				}
				// The header takes the requested size, not whatever size the layers end up with.
				this.header.dpmj((ushort)width);
				this.header.dpml((ushort)height);
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void Resize(int width, int height, hpx settings)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				if (width <= 0)
				{
					throw new ArgumentOutOfRangeException(Strings.ablh(-248635733), Strings.ablh(-248639181));
				}
				if (height <= 0)
				{
					throw new ArgumentOutOfRangeException(Strings.ablh(-248635738), Strings.ablh(-248639128));
				}
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						layer.brrr();
						layer.brsl(width, height, settings);
					}
				}
				this.header.dpmj((ushort)width);
				this.header.dpml((ushort)height);
			}
			finally
			{
				this.dlon();
			}
		}
	}

	/// <summary>
	/// Scales each layer by the ratio of the target size to the group's current size. Example:
	/// group width 100 and target 50 give a ratio of 0.5, and a 31-pixel layer becomes (int)(15.5 +
	/// 0.5) = 16.
	/// </summary>
	public void ResizeProportionally(int width, int height, hck resizeType)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				double ratioX = (double)width / (double)this.Width();
				double ratioY = (double)height / (double)this.Height();
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						int layerWidth = (int)(ratioX * (double)layer.Width() + 0.5);
						int layerHeight = (int)(ratioY * (double)layer.Height() + 0.5);
						layer.brsl(layerWidth, layerHeight, resizeType);
					}
				}
				this.header.dpmj((ushort)width);
				this.header.dpml((ushort)height);
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void CropToRect(mtn rect)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				// Rejects a rectangle for which desh is true or any of its four values is
				// negative, then requires the rectangle from ajas to accept it through desr.
				if (rect.desh() || rect.derr() < 0 || rect.dert() < 0 || rect.derv() < 0 || rect.derx() < 0)
				{
					throw new ArgumentException(Strings.ablh(-248628472), Strings.ablh(-248635683));
				}
				if (!this.ajas().desr(rect))
				{
					throw new ArgumentException(Strings.ablh(-248635704), Strings.ablh(-248635885));
				}
				// Counts ImageLayer children only, so the index in a wrapped error is the layer's
				// position among image layers. Layers before a failing one stay cropped, and the
				// header is not updated.
				int index = 0;
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						try
						{
							layer.CropToRect(rect);
						}
						catch (Exception ex)
						{
							throw new dzs(string.Concat(Strings.ablh(-248628446), index.ToString()), ex);
						}
						index++;
					}
				}
				this.header.dpmj((ushort)rect.derv());
				this.header.dpml((ushort)rect.derx());
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void ApplyGrayscale()
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				// The three palette operations share ApplyPaletteTransform and differ only in the
				// delegate that rewrites the color array.
				this.ApplyPaletteTransform(new unb(LayerGroup.ConvertToGrayscale));
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void ApplyThreshold(byte value)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.ApplyPaletteTransform(new unb(delegate(ref int[] palette, Palette source)
				{
					this.ThresholdPalette(palette, value);
				}));
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void ApplyAutoThreshold()
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.ApplyPaletteTransform(new unb(this.ApplyAutoThresholdToPalette));
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void ApplyEffect(double value)
	{
		lock (this.dlnx)
		{
			try
			{
				// The true argument selects the other dlom/dlon variant; dlon(true) in the finally
				// keeps them paired.
				this.dlom(true);
				using (mes effect = new mes(this, this.ajas(), value))
				{
					// The callback swaps palettes through ReplacePalette; it runs only if the
					// effect calls it during rit.elcv.
					effect.dbgc(new eju(delegate()
					{
						this.ApplyPaletteTransform(new unb(this.ReplacePalette));
					}));
					rit.elcv(this, this.ajas(), effect);
				}
			}
			finally
			{
				this.dlon(true);
			}
		}
	}

	public override void ApplyColorLevels(int value)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom(true);
				this.awdk();
				int index = 0;
				// Layers with their own palette each get adjusted colors. The shared group palette
				// is replaced only for the first layer that uses it; later such layers compute
				// levels but their result is dropped.
				bool groupPaletteUpdated = false;
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						try
						{
							int[] colors;
							if (layer.brrr() != null)
							{
								colors = layer.brrr().ewco();
							}
							else
							{
								colors = this.brrr().ewco();
							}
							vvs.flhi(colors, value);
							if (layer.brrr() != null)
							{
								layer.brrs(new wvf(colors));
							}
							else if (!groupPaletteUpdated)
							{
								this.brrs(new wvf(colors));
								groupPaletteUpdated = true;
							}
						}
						catch (Exception ex)
						{
							throw new dzs(string.Concat(Strings.ablh(-248629026), index.ToString()), ex);
						}
						index++;
					}
				}
			}
			finally
			{
				this.dlon(true);
			}
		}
	}

	public override void ApplyBrightness(float value)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom(true);
				this.awdk();
				int index = 0;
				bool groupPaletteUpdated = false;
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						try
						{
							// Reads each layer's pixels over the full group area, then adjusts the
							// palette they came from.
							mtn rect = new mtn(0, 0, this.Width(), this.Height());
							int[] pixels = layer.awsn(rect);
							Palette oldPalette;
							if (layer.brrr() != null)
							{
								oldPalette = layer.brrr();
							}
							else
							{
								oldPalette = this.brrr();
							}
							int[] colors = oldPalette.ewco();
							vvs.flhj(colors, value);
							Palette newPalette = new wvf(colors);
							if (layer.brrr() != null)
							{
								layer.brrs(newPalette);
								// Pixels are remapped so each keeps its index: a pixel matching
								// old entry 3 becomes new entry 3.
								int[] layerPixels = this.RemapPixels(oldPalette, newPalette, pixels);
								layer.awst(rect, layerPixels);
							}
							else if (!groupPaletteUpdated)
							{
								this.brrs(newPalette);
								int[] groupPixels = this.RemapPixels(oldPalette, newPalette, pixels);
								this.awst(rect, groupPixels);
								groupPaletteUpdated = true;
							}
						}
						catch (Exception ex)
						{
							throw new dzs(string.Concat(Strings.ablh(-248629013), index.ToString()), ex);
						}
						index++;
					}
				}
			}
			finally
			{
				this.dlon(true);
			}
		}
	}

	/// <summary>
	/// Works like ApplyBrightness: each pixel keeps its palette index while the palette colors
	/// move. The group palette and group pixels are replaced only for the first layer that shares
	/// them.
	/// </summary>
	public override void ApplyColorBalance(float red, float green, float blue)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom(true);
				this.awdk();
				int index = 0;
				bool groupPaletteUpdated = false;
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						try
						{
							mtn rect = new mtn(0, 0, this.Width(), this.Height());
							int[] pixels = layer.awsn(rect);
							Palette oldPalette;
							if (layer.brrr() != null)
							{
								oldPalette = layer.brrr();
							}
							else
							{
								oldPalette = this.brrr();
							}
							int[] colors = oldPalette.ewco();
							vvs.flhh(colors, red, green, blue);
							Palette newPalette = new wvf(colors);
							if (layer.brrr() != null)
							{
								layer.brrs(newPalette);
								int[] layerPixels = this.RemapPixels(oldPalette, newPalette, pixels);
								layer.awst(rect, layerPixels);
							}
							else if (!groupPaletteUpdated)
							{
								this.brrs(newPalette);
								int[] groupPixels = this.RemapPixels(oldPalette, newPalette, pixels);
								this.awst(rect, groupPixels);
								groupPaletteUpdated = true;
							}
						}
						catch (Exception ex)
						{
							throw new dzs(string.Concat(Strings.ablh(-248629242), index.ToString()), ex);
						}
						index++;
					}
				}
			}
			finally
			{
				this.dlon(true);
			}
		}
	}

	/// <summary>
	/// Applies the same factor to red, green and blue.
	/// </summary>
	public override void ApplyColorBalance(float value)
	{
		this.ApplyColorBalance(value, value, value);
	}

	public override void UpdateFromSource(mtn pixelRect, xrp source)
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				this.awdk();
				foreach (Element element in this.children)
				{
					ImageLayer layer;
					if ((layer = (element as ImageLayer)) != null)
					{
						layer.UpdateFromSource(pixelRect, source);
					}
				}
				// After the layers update, the group palette is rebuilt from the base layer with
				// the same color count; a null result keeps the old palette.
				if (this.brrr() != null)
				{
					Palette palette = pcx.dtfz(this.GetBaseLayer(), this.brrr().ewcn());
					if (palette != null)
					{
						this.brrs(palette);
					}
				}
			}
			finally
			{
				this.dlon();
			}
		}
	}

	public override void SetChildrenAttribute(int propertyId, byte value, int index)
	{
		// The snapshot is taken under the lock, but the per-layer calls run after it is released.
		this.awdk();
		foreach (Element element in this.GetChildrenSnapshot())
		{
			ImageLayer layer;
			if ((layer = (element as ImageLayer)) != null)
			{
				layer.awtb(propertyId, value, index);
			}
		}
	}

	public override void SetChildsyriTia(int level)
	{
		this.awdk();
		foreach (Element element in this.GetChildrenSnapshot())
		{
			ImageLayer layer;
			if ((layer = (element as ImageLayer)) != null)
			{
				layer.awtc(level);
			}
		}
	}

	/// <summary>
	/// For each usi element, collects the usi elements that follow it up to the next ImageLayer or
	/// rbg and marks them for removal; the first usi of the run stays. Example: [usi, usi, usi,
	/// ImageLayer] removes indices 1 and 2. Other element types in a run are skipped. A run that
	/// reaches the end with no ImageLayer or rbg removes nothing and stops the scan.
	/// </summary>
	internal void RemoveMarkedChildren()
	{
		this.awdk();
		int j;
		List<int> list = new List<int>();
		for (int i = 0; i < this.children.Count; i++)
		{
			if (this.children[i] is usi)
			{
				List<int> list2 = new List<int>();
				for (j = i + 1; j < this.children.Count; j++)
				{
					Element element = this.children[j];
					if (element is usi)
					{
						list2.Add(j);
					}
					else if (element is ImageLayer || element is rbg)
					{
						list.AddRange(list2);
						// Resumes the outer scan after the terminating element, once the loop's
						// i++ runs.
						i = j;
						break;
					}
				}
				if (j == this.children.Count)
				{
					break;
				}
			}
		}
		// Indices are gathered in ascending order and removed from the end, so the positions still
		// to remove stay valid.
		for (int k = list.Count - 1; k >= 0; k--)
		{
			int index = list[k];
			NestedElement nested = this.children[index] as NestedElement;
			if (nested != null)
			{
				nested.brst(null);
			}
			this.children.RemoveAt(index);
		}
	}

	/// <summary>
	/// Drops every child and the base layer without clearing the children's parent links.
	/// </summary>
	internal void ClearChildren()
	{
		this.awdk();
		this.children.Clear();
		this.baseLayer = null;
	}

	internal void InsertChildCore(int index, Element item)
	{
		this.awdk();
		if (item == null)
		{
			throw new ArgumentNullException(Strings.ablh(-248635890));
		}
		NestedElement nested = item as NestedElement;
		// An element parented to another group is rejected. One already parented to this group is
		// accepted, so it can appear in the list twice.
		if (nested != null && nested.brrq() != null && nested.brrq() != this)
		{
			throw new ArgumentOutOfRangeException(Strings.ablh(-248635899), Strings.ablh(-248635856));
		}
		// List.Insert throws for an index outside 0..Count before the parent is set, so a failed
		// insert leaves the item unparented.
		this.children.Insert(index, item);
		if (nested != null)
		{
			nested.brst(this);
		}
	}

	private void AddChildCore(Element item)
	{
		this.awdk();
		if (item == null)
		{
			throw new ArgumentNullException(Strings.ablh(-248635801));
		}
		NestedElement nested = item as NestedElement;
		if (nested != null && nested.brrq() != null && nested.brrq() != this)
		{
			throw new ArgumentOutOfRangeException(Strings.ablh(-248635502), Strings.ablh(-248635511));
		}
		this.children.Add(item);
		if (nested != null)
		{
			nested.brst(this);
		}
	}

	private void RemoveChildCore(Element item)
	{
		this.awdk();
		if (item == null)
		{
			throw new ArgumentNullException(Strings.ablh(-248635397));
		}
		NestedElement nested = item as NestedElement;
		// A nested element must be parented to this group; an unparented one is rejected too. Its
		// parent is cleared even when it was not in the list.
		if (nested != null && nested.brrq() != this)
		{
			throw new ArgumentOutOfRangeException(Strings.ablh(-248635402), Strings.ablh(-248635411));
		}
		this.children.Remove(item);
		if (nested != null)
		{
			nested.brst(null);
		}
		// Removing the base layer leaves the group with no base layer until SetBaseLayer is
		// called.
		if (this.baseLayer == item)
		{
			this.baseLayer = null;
		}
	}

	/// <summary>
	/// Runs during WriteStream and changes the children: it removes every comment chunk, then, if a
	/// comment is set, appends one new chunk holding its UTF-8 text. The written comment therefore
	/// always comes after all other children.
	/// </summary>
	private void StoreComment()
	{
		List<Element> list = new List<Element>();
		byte[] bytes = Encoding.ASCII.GetBytes(Strings.ablh(-248539666));
		foreach (Element element in this.children)
		{
			MetadataChunk chunk;
			if ((chunk = (element as MetadataChunk)) != null && chunk.fkta() == Strings.ablh(-248539676) && chunk.fksy().Length == 3 && chunk.fksy()[0] == bytes[0] && chunk.fksy()[1] == bytes[1] && chunk.fksy()[2] == bytes[2])
			{
				list.Add(chunk);
			}
		}
		foreach (Element item in list)
		{
			this.RemoveChildCore(item);
		}
		if (this.comment != null)
		{
			string s = this.comment.doma();
			byte[] bytes2 = Encoding.UTF8.GetBytes(s);
			MetadataChunk item2 = new MetadataChunk();
			item2.fktb(Strings.ablh(-248539676));
			item2.fksz(bytes);
			item2.fktd(bytes2);
			this.AddChildCore(item2);
		}
	}

	private void ThresholdPalette(int[] palette, byte threshold)
	{
		for (int i = 0; i < palette.Length; i++)
		{
			int color = palette[i];
			// Gray is a weighted sum of red, green and blue. Example: 0xFFFF0000 gives 0.2126 *
			// 255 = 54.2, so gray is 54.
			byte gray = (byte)(0.2126 * (double)(color >> 16 & 255) + 0.7152 * (double)(color >> 8 & 255) + 0.0722 * (double)(color & 255));
			// Only a gray strictly above the threshold turns white; a gray equal to it turns
			// black.
			if (gray > threshold)
			{
				gray = 255;
			}
			else
			{
				gray = 0;
			}
			// The mask keeps the alpha byte and puts gray into all three color channels.
			palette[i] = (color & -16777216) | gray << 16 | gray << 8 | gray;
		}
	}

	/// <summary>
	/// Each ImageLayer transforms its own palette if it has one, otherwise the current group
	/// palette. Because the group palette is read again for each such layer, two layers sharing it
	/// run the transform twice, the second time on the first result. A null transform still
	/// installs an unchanged copy.
	/// </summary>
	private void ApplyPaletteTransform(unb transform)
	{
		this.awdk();
		int index = 0;
		foreach (Element element in this.children)
		{
			ImageLayer layer;
			if ((layer = (element as ImageLayer)) != null)
			{
				try
				{
					int[] colors;
					Palette palette;
					if (layer.brrr() != null)
					{
						colors = layer.brrr().ewco();
						palette = layer.brrr();
					}
					else
					{
						colors = this.brrr().ewco();
						palette = this.brrr();
					}
					if (transform != null)
					{
						transform(ref colors, palette);
					}
					if (layer.brrr() != null)
					{
						layer.brrs(new wvf(colors));
					}
					else
					{
						this.brrs(new wvf(colors));
					}
				}
				catch (Exception ex)
				{
					// Wraps any failure with the image-layer index; earlier layers keep their new
					// palettes.
					throw new dzs(string.Concat(Strings.ablh(-248628412), index.ToString()), ex);
				}
				index++;
			}
		}
	}

	protected override bool IsSpecialState(NestedElement.gdz state)
	{
		if (state == NestedElement.gdz.Removed || state == NestedElement.gdz.Added)
		{
			return true;
		}
		return base.IsSpecialState(state);
	}

	/// <summary>
	/// Write order: header, group palette if present, comment chunk refresh, each child in list
	/// order, the optional byte 59, then acui with the writer's agqt value. The finally hands the
	/// writer to eem even when writing fails.
	/// </summary>
	protected override void WriteStream(Stream stream)
	{
		this.awdk();
		this.awtf();
		using (bvz writer = new bvz(stream))
		{
			try
			{
				this.header.dpmy(writer);
				if (this.brrr() != null)
				{
					exp.bjik(writer, this.brrr());
				}
				this.StoreComment();
				foreach (Element element in this.children)
				{
					element.aeep(writer.aosf());
				}
				if (this.terminated)
				{
					writer.aosl(59);
				}
				writer.acui(writer.agqt());
			}
			finally
			{
				((eem)eem.beyu()).beyy(writer);
			}
		}
	}

	/// <summary>
	/// Region writes go only to the base layer, so the group needs one.
	/// </summary>
	protected override void SetRegionPixels(mtn rect, int[] pixels)
	{
		if (this.baseLayer == null)
		{
			throw new evg(Strings.ablh(-248635605));
		}
		this.baseLayer.awst(rect, pixels);
	}

	protected override void ValidateFormat(Palette oldPalette, Palette newPalette)
	{
		// A new group palette must have 2, 4, 8, 16, 32, 64, 128 or 256 entries; null passes
		// through to the base check.
		if (newPalette != null && newPalette.ewcn() != 2 && newPalette.ewcn() != 4 && newPalette.ewcn() != 8 && newPalette.ewcn() != 16 && newPalette.ewcn() != 32 && newPalette.ewcn() != 64 && newPalette.ewcn() != 128 && newPalette.ewcn() != 256)
		{
			throw new evg(Strings.ablh(-248636259));
		}
		base.ValidateFormat(oldPalette, newPalette);
	}

	protected override void ApplyFormat(Palette oldPalette, Palette newPalette)
	{
		// The header is updated from the new palette before the base class applies the change.
		this.header.dpmx(newPalette);
		base.ApplyFormat(oldPalette, newPalette);
	}

	/// <summary>
	/// Disposes and drops the children under the lock, then clears the base layer and lets the base
	/// class finish.
	/// </summary>
	protected override void DisposeChildren()
	{
		lock (this.dlnx)
		{
			try
			{
				this.dlom();
				foreach (Element element in this.children)
				{
					IDisposable disposable = element as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				this.children.Clear();
			}
			finally
			{
				this.dlon();
			}
		}
		this.baseLayer = null;
		base.DisposeChildren();
	}

	internal static LayerGroup Create(ImageHeader header, Element[] elements, Palette palette, bool terminated, ImageLayer layer)
	{
		return new LayerGroup(header, elements, palette, terminated, layer);
	}

	internal override void OnStateChanged(object state)
	{
	}

	/// <summary>
	/// Finds each pixel's index in the old palette with the tby lookup, then takes the color at
	/// that index in the new palette. Indices are cast to byte, so only the low 8 bits of the
	/// lookup result are kept.
	/// </summary>
	private int[] RemapPixels(Palette oldPalette, Palette newPalette, int[] pixels)
	{
		byte[] indices = new byte[pixels.Length];
		int[] array = new int[pixels.Length];
		int num = -1;
		tby lookup = new tby(oldPalette);
		foreach (int color in pixels)
		{
			num++;
			byte b = (byte)lookup.ewcq(color);
			indices[num] = b;
		}
		for (int j = 0; j < pixels.Length; j++)
		{
			array[j] = newPalette.ewco()[(int)indices[j]];
		}
		return array;
	}

	private void ApplyAutoThresholdToPalette(ref int[] palette, Palette source)
	{
		// The threshold comes from vvs.flhk applied to the palette alone, wrapped as a one-element
		// jagged array.
		byte threshold = vvs.flhk(new int[][]
		{
			palette
		});
		this.ThresholdPalette(palette, threshold);
	}

	/// <summary>
	/// With a non-null source palette, the colors are replaced by a fresh vbx.fgun() palette after
	/// awsa draws into it at this group's depth. A null source leaves the colors unchanged.
	/// </summary>
	private void ReplacePalette(ref int[] palette, Palette source)
	{
		if (source != null)
		{
			source = vbx.fgun();
			this.awsa(default(cna), this.Depth(), source);
			palette = source.ewco();
		}
	}

	/// <summary>
	/// Same weighting as ThresholdPalette without the cutoff; alpha is kept.
	/// </summary>
	private static void ConvertToGrayscale(ref int[] palette, Palette source)
	{
		for (int i = 0; i < palette.Length; i++)
		{
			int color = palette[i];
			byte gray = (byte)(0.2126 * (double)(color >> 16 & 255) + 0.7152 * (double)(color >> 8 & 255) + 0.0722 * (double)(color & 255));
			palette[i] = (color & -16777216) | gray << 16 | gray << 8 | gray;
		}
	}

	/// <summary>
	/// Forwards view calls to the owner's current base layer, read on every call, so SetBaseLayer
	/// changes the target. ForwardBounds is the only call that checks for a missing base layer and
	/// throws evg.
	/// </summary>
	private sealed class LayerGroupView : vuz, lgn
	{
		private readonly LayerGroup owner;

		public LayerGroupView(LayerGroup owner)
		{
			this.owner = owner;
		}

		public bool ForwardFlag()
		{
			return this.owner.baseLayer.ForwardFlag();
		}

		public dtm ForwardStyle()
		{
			return this.owner.baseLayer.ForwardStyle();
		}

		public void ForwardBounds(mtn place, uww graphics)
		{
			if (this.owner.baseLayer == null)
			{
				throw new evg(Strings.ablh(-248639483));
			}
			this.owner.baseLayer.ForwardBounds(place, graphics);
		}

		public void ForwardAppearance(mtn rect, dtm style, twn hints)
		{
			this.owner.baseLayer.ForwardAppearance(rect, style, hints);
		}
	}
}
