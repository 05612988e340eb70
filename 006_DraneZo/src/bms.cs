/*
 * Several unrelated internal classes share this file. DocumentSequence forwards archive and
 * enumeration calls to the DocumentStore returned by bwoj(). InBodyInsertionMode routes each
 * tree-builder token by kind and element name, either acting on the builder directly or handing
 * the token to another mode. ImageElement fetches image bytes once, applies the EXIF orientation
 * tag, and caches placement bounds for rendering. SpatialNode holds three bound values that it
 * reconciles lazily, and ModeNameConverter maps four Modes.ibe values to and from names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;

/// <summary>
/// Thin adapter: every member delegates to the store from bwoj(), so disposal, entry creation and
/// writing all act on that shared store.
/// </summary>
internal sealed class DocumentSequence : ContextProvider<DocumentStore>, IArchiveWriter, IEnumerable<IStringHolder>, System.Collections.IEnumerable, IDisposable
{
	[System.Runtime.CompilerServices.SpecialName]
	public CompressionLevel GetEntries()
	{
		return bwoj().bcun();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetOptions(CompressionLevel level)
	{
		bwoj().bcuo(level);
	}

	public IEnumerator<IStringHolder> GetEnumerator()
	{
		// Each RawDocument is yielded as itself, typed as IStringHolder; no copy is made.
		return new ProjectingEnumerable<RawDocument, IStringHolder>(bwoj(), (RawDocument document) => document);
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public void Dispose()
	{
		bwoj().Dispose();
	}

	public IStringHolder AddEntryFromStream(string name, string type, Stream stream)
	{
		return bwoj().bcwv(name, type, stream);
	}

	public IStringHolder AddEntryFromBytes(string name, string type, byte[] data)
	{
		return bwoj().bcwv(name, type, data);
	}

	public void WriteTo(Stream stream)
	{
		bwoj().bcyz(stream);
	}
}
internal sealed class InBodyInsertionMode : TokenHandler
{
	public override bool Process(Token token, TreeBuilder builder)
	{
		// Name of the builder's current node, used only by the Character test below.
		ParsedValue currentName = builder.enmj().ayrd().eyeq()
			.dddb;
		// For character tokens while the current node has one of these five names, the builder is
		// adjusted, switched to mode cpsa, and the token is reprocessed there.
		if (token.dyek() == TokenKind.Character && (ElementNames.zoj.glcx.Equals(currentName) || ElementNames.zoj.gldb.Equals(currentName) || ElementNames.zoj.gldd.Equals(currentName) || ElementNames.zoj.gldc.Equals(currentName) || ElementNames.zoj.glde.Equals(currentName)))
		{
			builder.ennu();
			builder.enmn();
			builder.enmm(cpsa);
			return builder.enly(token);
		}
		if (token.dyek() == TokenKind.Comment)
		{
			builder.enlz((Token.psi)token);
			return true;
		}
		if (token.dyek() == TokenKind.Doctype)
		{
			// Doctype tokens are passed to enoo(this) and dropped by returning false.
			builder.enoo(this);
			return false;
		}
		if (token.dyek() == TokenKind.StartTag)
		{
			Token.psh startTag = (Token.psh)token;
			ParsedValue name = startTag.dyfy(builder.enlq);
			if (ElementNames.zoj.glcy.Equals(name))
			{
				builder.enoe();
				builder.ennn();
				builder.enlz(startTag);
				builder.enmm(cpsb);
			}
			else if (ElementNames.zoj.glcz.Equals(name))
			{
				builder.enoe();
				builder.enlz(startTag);
				builder.enmm(cpsc);
			}
			else if (ElementNames.zoj.glda.Equals(name))
			{
				builder.enoe();
				builder.enlz(ElementNames.zoj.glcz);
				builder.enmm(cpsc);
				return builder.enly(token);
			}
			else if (ElementNames.zoj.gldb.Equals(name) || ElementNames.zoj.gldd.Equals(name) || ElementNames.zoj.gldc.Equals(name))
			{
				builder.enoe();
				builder.enlz(startTag);
				builder.enmm(cpsd);
			}
			else if (ElementNames.zoj.gldf.Equals(name) || ElementNames.zoj.gldg.Equals(name) || ElementNames.zoj.glde.Equals(name))
			{
				builder.enoe();
				builder.enlz(ElementNames.zoj.gldb);
				builder.enmm(cpsd);
				return builder.enly(token);
			}
			else if (ElementNames.zoj.glcx.Equals(name))
			{
				builder.enoo(this);
				// If ennb rejects the name, the tag is ignored; otherwise nodes are popped up to
				// glcx and the token is reprocessed under the new state.
				if (!builder.ennb(name))
				{
					return false;
				}
				builder.enmg(new ParsedValue[1] { ElementNames.zoj.glcx });
				builder.enof(false);
				return builder.enly(token);
			}
			else if (ElementNames.zoj.glac.Equals(name) || ElementNames.zoj.gldw.Equals(name) || ElementNames.zoj.gldy.Equals(name))
			{
				return cpru.Process(token, builder);
			}
			else if (ElementNames.zoj.gldj.Equals(name))
			{
				// Only a start tag whose attribute matches this exact value is inserted here; any
				// other value goes through ProcessFallback.
				if (!StringTable.bjbg(391553260).Equals(startTag.dyfv.dygk(StringTable.bjbg(391522567))))
				{
					return ProcessFallback(token, builder);
				}
				builder.enoo(this);
				builder.enlz(startTag);
				builder.enme();
				builder.ennt();
			}
			else
			{
				if (ElementNames.zoj.gldh.Equals(name))
				{
					builder.enoo(this);
					// Ignored when gldy is already on the stack or enmt() is already set;
					// otherwise the element is inserted, recorded with enmu, and popped
					// immediately.
					if (builder.enmf().daic(ElementNames.zoj.gldy) || builder.enmt() != null)
					{
						return false;
					}
					Element2 element = builder.enlz(startTag);
					builder.enmu(element);
					builder.enmg(element);
					return true;
				}
				return ProcessFallback(token, builder);
			}
		}
		else
		{
			if (token.dyek() == TokenKind.EndTag)
			{
				ParsedValue endName = ((Token.psf)token).dyfy(builder.enlq);
				if (ElementNames.zoj.glcx.Equals(endName))
				{
					if (!builder.ennb(endName))
					{
						builder.enoo(this);
						return false;
					}
					builder.enmg(new ParsedValue[1] { ElementNames.zoj.glcx });
					builder.enof(false);
				}
				else
				{
					// End tags with these names are passed to enoo(this) and ignored.
					if (ElementNames.zoj.glad.Equals(endName) || ElementNames.zoj.glcy.Equals(endName) || ElementNames.zoj.glda.Equals(endName) || ElementNames.zoj.glcz.Equals(endName) || ElementNames.zoj.gkzw.Equals(endName) || ElementNames.zoj.gldb.Equals(endName) || ElementNames.zoj.gldf.Equals(endName) || ElementNames.zoj.gldd.Equals(endName) || ElementNames.zoj.gldg.Equals(endName) || ElementNames.zoj.gldc.Equals(endName) || ElementNames.zoj.glde.Equals(endName))
					{
						builder.enoo(this);
						return false;
					}
					if (ElementNames.zoj.gldy.Equals(endName))
					{
						return cpru.Process(token, builder);
					}
					return ProcessFallback(token, builder);
				}
			}
			else
			{
				if (token.dyek() == TokenKind.EOF)
				{
					return cprx.Process(token, builder);
				}
				return ProcessFallback(token, builder);
			}
		}
		// Reached only by start-tag branches that handled the token without reprocessing.
		return true;
	}

	public override bool ProcessFallback(Token token, TreeBuilder builder)
	{
		// The ennx(true)/ennx(false) pair brackets the call to cprx, so the flag must be reset
		// even though cprx's result is discarded; the fallback always reports true.
		builder.enoo(this);
		builder.ennx(true);
		cprx.Process(token, builder);
		builder.ennx(false);
		return true;
	}
}
/// <summary>
/// Image data is loaded lazily. The first Bounds() call fetches the bytes, and the render override
/// relies on that call before it reads imageData.
/// </summary>
internal sealed class ImageElement : ElementBase6<ElementContext>
{
	private byte[] imageData;

	/// <summary>
	/// Set after the first load attempt, whether or not it succeeded, so a failed fetch is never
	/// retried and Bounds() stays cached.
	/// </summary>
	private bool loaded;

	private RectangleF bounds = RectangleF.Empty;

	public ImageElement(ElementContext context, IEditSession session)
		: base(context, session)
	{
	}

	private void LoadImage()
	{
		if (loaded)
		{
			return;
		}
		// When bit 0x800 of the context's Security value is set, nothing is fetched; imageData
		// stays null and the bounds become empty.
		if (((int)etky().GetSelection().Context.Security & 0x800) != 0x800)
		{
			IPattern pattern = new IPattern(etkx().Href.AnimVal, etky().GetSelection().BaseURI);
			using ISecondSlot response = etky().GetSelection().Context.Network.__n30d79a2e59588bbb1aa12b3d(new HttpSession(pattern));
			if (response.feye())
			{
				// Responses whose type matches gkyq go through RenderHelper.fggm; any other
				// response has its body stream copied as raw bytes.
				imageData = ApplyOrientation((response.fexv().ejwx().aryw() == ElementNames.zod.gkyq) ? RenderHelper.fggm(response, etky(), CancellationToken.None, null) : StreamCopier.exti(response.fexw().eonx()));
			}
		}
		loaded = true;
	}

	/// <summary>
	/// Returns the input unchanged when it is empty or not decodable by Bitmap; ArgumentException
	/// is how Bitmap signals unreadable data.
	/// </summary>
	private byte[] ApplyOrientation(byte[] data)
	{
		if (data == null || data.Length == 0)
		{
			return data;
		}
		Bitmap decoded;
		try
		{
			decoded = new Bitmap(new MemoryStream(data));
		}
		catch (ArgumentException)
		{
			return data;
		}
		using Bitmap bitmap = decoded;
		// Tag 274 is the EXIF Orientation property.
		System.Drawing.Imaging.PropertyItem orientation = bitmap.PropertyItems.FirstOrDefault((System.Drawing.Imaging.PropertyItem item) => item.Id == 274);
		// The body always returns, so this acts as an if and runs at most once.
		while (orientation != null)
		{
			// Only the first byte of the property value is read. For example, 6 rotates the bitmap
			// 90 degrees clockwise with no flip.
			int value = orientation.Value[0];
			System.Drawing.Imaging.ImageFormat rawFormat = bitmap.RawFormat;
			switch (value)
			{
			// Orientation 1 means no change is needed, so the original bytes are kept without
			// re-encoding.
			case 1:
				return data;
			case 2:
				bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
				break;
			case 3:
				bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
				break;
			case 4:
				bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
				break;
			case 5:
				bitmap.RotateFlip(RotateFlipType.Rotate90FlipX);
				break;
			case 6:
				bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
				break;
			case 7:
				bitmap.RotateFlip(RotateFlipType.Rotate270FlipX);
				break;
			case 8:
				bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
				break;
			}
			// The tag is removed before saving so the rotated pixels are not rotated a second time
			// by a reader that honours it. Values outside 1–8 skip the switch but are still
			// removed and re-saved.
			bitmap.RemovePropertyItem(274);
			MemoryStream memoryStream = new MemoryStream();
			// The bitmap is re-encoded in its original container format.
			bitmap.Save(memoryStream, rawFormat);
			return memoryStream.ToArray();
		}
		return data;
	}

	public override void __neb13bcde831d6a1d9d120942(PageSource page, CancellationToken cancellationToken)
	{
		// Bounds() performs the lazy load; an empty rectangle means there is no usable image, so
		// nothing is drawn.
		System.Drawing.RectangleF rectangleF = Bounds();
		if (rectangleF.IsEmpty)
		{
			return;
		}
		ImageKind kind = ImageDecoder.goet(imageData);
		// Kinds not listed below are drawn with format Unknown.
		ImageFormat2 format = ImageFormat2.Unknown;
		switch (kind)
		{
		case ImageKind.Bmp:
			format = ImageFormat2.Bmp;
			break;
		case ImageKind.Jpeg:
			format = ImageFormat2.Jpeg;
			break;
		case ImageKind.Png:
			format = ImageFormat2.Png;
			break;
		case ImageKind.Gif:
			format = ImageFormat2.Gif;
			break;
		case ImageKind.Tiff:
		case ImageKind.BigTiff:
			format = ImageFormat2.Tiff;
			break;
		case ImageKind.Emf:
			format = ImageFormat2.Emf;
			break;
		case ImageKind.Wmf:
			format = ImageFormat2.Wmf;
			break;
		}
		// Each rectangle component passes through shp.endf before being handed to the page.
		page.GetPage().__nbf8c2b7ee761f9ee0944f838(imageData, format, new System.Drawing.RectangleF(shp.endf(rectangleF.X), shp.endf(rectangleF.Y), shp.endf(rectangleF.Width), shp.endf(rectangleF.Height)));
	}

	private SizeF GetImageSize()
	{
		using Bitmap bitmap = new Bitmap(new MemoryStream(imageData));
		return new SizeF(bitmap.Width, bitmap.Height);
	}

	/// <summary>
	/// Maps the image's pixel rectangle (0,0,width,height) into the container rectangle using the
	/// element's PreserveAspectRatio, and returns the transformed rectangle computed by zxa.gocy.
	/// </summary>
	private System.Drawing.RectangleF ComputeBounds()
	{
		LoadImage();
		if (imageData == null || imageData.Length == 0)
		{
			return System.Drawing.RectangleF.Empty;
		}
		SizeF size;
		try
		{
			size = GetImageSize();
		}
		catch (ArgumentException)
		{
			return System.Drawing.RectangleF.Empty;
		}
		rvh sourceRect = pkt.dwll(0f, 0f, size.Width, size.Height);
		// The container's four values, each converted with gcel(Currency.aipu), form the target
		// rectangle.
		rvh targetRect = pkt.dwll((float)etky().GetContainer().__n9b117254000ff3f0ed7292ff()
			.gcel(Currency.aipu), (float)etky().GetContainer().__n02489ca3702de3a2ef8e05f1()
			.gcel(Currency.aipu), (float)etky().GetContainer().__n4a67ea199cc5ebeae717967a()
			.gcel(Currency.aipu), (float)etky().GetContainer().__n65395f03903ae593dca11281()
			.gcel(Currency.aipu));
		qhl transform = tme.etfw(sourceRect, targetRect, etkx().PreserveAspectRatio.AnimVal);
		return zxa.gocy(new System.Drawing.RectangleF(0f, 0f, size.Width, size.Height), new System.Drawing.Drawing2D.Matrix(transform.A, transform.B, transform.C, transform.D, transform.E, transform.F));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Drawing.RectangleF Bounds()
	{
		// Caches after the first computation, because ComputeBounds sets loaded through LoadImage.
		if (!loaded)
		{
			bounds = ComputeBounds();
		}
		return bounds;
	}

	/// <summary>
	/// The copy carries the loaded bytes and cached bounds, so it does not fetch the image again.
	/// </summary>
	public override RenderableElement Clone()
	{
		return new ImageElement(etkx(), etky())
		{
			imageData = imageData,
			loaded = loaded,
			bounds = bounds
		};
	}
}
internal class SpatialNode : Node, IIndexedStore
{
	/// <summary>
	/// For bfne 17 or 127, negative values are replaced by uah.ewqb both when a node is adjusted
	/// and when a value is stored through SetValue.
	/// </summary>
	internal sealed class NodeFactory : NodeFactoryBase
	{
		public override Node CreateNode()
		{
			return new SpatialNode();
		}

		private static bool IsNegative(IRangeValue value)
		{
			// True for a negative InfinityValue, or for a collapsed value whose metric is below
			// zero.
			if (value is InfinityValue && ((InfinityValue)value).fkcn() < 0.0)
			{
				return true;
			}
			if (value.IsCollapsed() && ((IBoxMetrics)value).__n86ec2dfa1ee071e59e6eacaa() < 0)
			{
				return true;
			}
			return false;
		}

		public override Node Adjust(Node node, IPatchContext context, NodeOptions options)
		{
			if (node is SpatialNode)
			{
				return node;
			}
			if (bfne == 17 || bfne == 127)
			{
				IRangeValue value = node.__n2619af5c101541b0209ff154();
				if (value != null && IsNegative(value))
				{
					node = uah.ewqb;
				}
				SpatialNode spatialNode = (SpatialNode)base.Adjust(node, context, options);
				// If the mid bound was set explicitly, flags is reduced to only bit 2, which drops
				// the explicit marks for the left and right bounds.
				if ((spatialNode.flags & 2) != 0)
				{
					spatialNode.flags = 2;
				}
				return spatialNode;
			}
			return base.Adjust(node, context, options);
		}

		internal override Node SetValue(Node target, int index, Node value)
		{
			IIndexedStore store = (IIndexedStore)target.__nc3fbf75ff2071eeca3ad7893();
			if (bfne == 17 || bfne == 127)
			{
				IRangeValue rangeValue = value.__n2619af5c101541b0209ff154();
				if (rangeValue != null && IsNegative(rangeValue))
				{
					store.SetItem(index, uah.ewqb, false);
					return target;
				}
			}
			store.SetItem(index, value, false);
			return target;
		}
	}

	private Node left;

	private Node mid;

	private Node right;

	/// <summary>
	/// Bit 1 means left, bit 2 means mid and bit 4 means right was set directly rather than
	/// inherited; Normalize uses these bits to decide which side wins.
	/// </summary>
	private int flags;

	/// <summary>
	/// Cleared by every setter; Normalize sets it once the bounds have been reconciled.
	/// </summary>
	private bool normalized;

	public Matrix2 CreateRange(IElementRef element)
	{
		// A bound whose dltb() is true takes a default: left becomes 0, mid becomes left's value,
		// right becomes int.MaxValue. For example, left 3 with mid and right unset gives (3, 3,
		// MaxValue).
		int num = ((!GetLeft(element).dltb()) ? ((IBoxMetrics)GetLeft(element).__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element) : 0);
		int num2 = ((!GetMid(element).dltb()) ? ((IBoxMetrics)GetMid(element).__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element) : num);
		int num3 = ((!GetRight(element).dltb()) ? ((IBoxMetrics)GetRight(element).__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element) : int.MaxValue);
		return Matrix2.djhw(num, num2, num3);
	}

	/// <summary>
	/// Indexes 3072, 3584 and 2560 address left, mid and right; any other index is ignored by
	/// SetItem and gives null from GetItem.
	/// </summary>
	public virtual void SetItem(int index, Node value, bool inherited)
	{
		if (index == 3072)
		{
			SetLeftBound(value, inherited);
		}
		else if (index == 3584)
		{
			SetMidBound(value, inherited);
		}
		else if (index == 2560)
		{
			SetRightBound(value, inherited);
		}
	}

	public virtual Node GetItem(int index)
	{
		if (index == 3072)
		{
			// Passing null skips Normalize, so the stored values are returned as they stand unless
			// an earlier call already normalized them.
			return GetLeft(null);
		}
		if (index == 3584)
		{
			return GetMid(null);
		}
		if (index != 2560)
		{
			return null;
		}
		return GetRight(null);
	}

	protected void SetLeftBound(Node value, bool inherited)
	{
		left = value;
		if (!inherited)
		{
			flags |= 1;
		}
		normalized = false;
	}

	protected void SetRightBound(Node value, bool inherited)
	{
		right = value;
		if (!inherited)
		{
			flags |= 4;
		}
		normalized = false;
	}

	protected void SetMidBound(Node value, bool inherited)
	{
		mid = value;
		if (!inherited)
		{
			flags |= 2;
		}
		normalized = false;
	}

	private void Normalize(IElementRef element)
	{
		// Normalization needs an element to evaluate metrics; with null the fields stay as stored
		// and normalized stays false.
		if (normalized || element == null)
		{
			return;
		}
		// If left exceeds right, the explicit side wins. For example, an explicit left of 10 with
		// a right of 5 sets right to 10, unless right is negative or infinite, in which case right
		// is replaced by a new ddr value.
		if (!left.dltb() && !right.dltb() && ((IBoxMetrics)left.__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element) > ((IBoxMetrics)right.__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element))
		{
			if ((flags & 1) != 0)
			{
				if (((IBoxMetrics)right.__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element) < 0 || right is InfinityValue)
				{
					right = new ddr(ote.dswt(9, StringTable.bjbg(390573274)));
				}
				else
				{
					right = left;
				}
			}
			else
			{
				left = right;
			}
		}
		// If mid exceeds right, mid is clamped to right unless only mid was explicit, in which
		// case right is raised to mid.
		if (!mid.dltb() && !right.dltb() && ((IBoxMetrics)mid.__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element) > ((IBoxMetrics)right.__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element))
		{
			if ((flags & 2) != 0)
			{
				if ((flags & 4) != 0)
				{
					mid = right;
				}
				else
				{
					right = mid;
				}
			}
			else
			{
				mid = right;
			}
		}
		else if (!mid.dltb() && !left.dltb() && ((IBoxMetrics)mid.__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element) < ((IBoxMetrics)left.__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(element))
		{
			if ((flags & 1) != 0)
			{
				mid = left;
			}
			else
			{
				left = mid;
			}
		}
		// When mid and right are both unset and left is explicit, mid copies left.
		if (mid.dltb() && right.dltb() && (flags & 1) != 0)
		{
			mid = left;
		}
		normalized = true;
	}

	public Node GetLeft(IElementRef element)
	{
		Normalize(element);
		return left;
	}

	public Node GetRight(IElementRef element)
	{
		Normalize(element);
		return right;
	}

	public Node GetMid(IElementRef element)
	{
		Normalize(element);
		return mid;
	}

	public override string ToString()
	{
		// Uses unnormalized values, because null is passed as the element.
		return string.Concat(new string[7]
		{
			StringTable.bjbg(390585521),
			GetLeft(null).__nc3fbf75ff2071eeca3ad7893()?.ToString(),
			StringTable.bjbg(390585560),
			GetRight(null).__nc3fbf75ff2071eeca3ad7893()?.ToString(),
			StringTable.bjbg(390585557),
			GetMid(null).__nc3fbf75ff2071eeca3ad7893()?.ToString(),
			StringTable.bjbg(391517112)
		});
	}

	/// <summary>
	/// Returns the same instance, so any later SetItem call is seen through every reference.
	/// </summary>
	public override SpatialNode CloneNode()
	{
		return this;
	}

	public override object __nc3fbf75ff2071eeca3ad7893()
	{
		return this;
	}

	public override int GetHashCode()
	{
		// Combines the same five fields that Equals compares, with 1231/1237 standing for the
		// boolean. Because Normalize can rewrite fields, the hash may change after a getter is
		// called with a non-null element.
		int hash = 31 * (31 * (31 * (31 * 1 + flags) + (normalized ? 1231 : 1237)) + eaj.bank(left)) + eaj.bank(mid);
		return 31 * hash + eaj.bank(right);
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		if (!(obj is SpatialNode other))
		{
			return false;
		}
		if (flags != other.flags)
		{
			return false;
		}
		// Nodes with identical bounds are unequal while only one of them has been normalized.
		if (normalized != other.normalized)
		{
			return false;
		}
		if (!eaj.banj(left, other.left))
		{
			return false;
		}
		if (!eaj.banj(mid, other.mid))
		{
			return false;
		}
		if (!eaj.banj(right, other.right))
		{
			return false;
		}
		return true;
	}
}
internal sealed class ModeNameConverter : EnumConverterBase<Modes.ibe>
{
	public override string ToName(Modes.ibe value)
	{
		switch (value)
		{
		case Modes.ibe.EvenOdd:
			return StringTable.bjbg(391170894);
		case Modes.ibe.NonZero:
			return StringTable.bjbg(391170905);
		case Modes.ibe.Inherit:
			return StringTable.bjbg(391170921);
		case Modes.ibe.Initial:
			return StringTable.bjbg(391555398);
		default:
			// Any value other than the four named members throws.
			throw new ArgumentException(StringTable.bjbg(391272944));
		}
	}

	public override bool TryParseExact(string name, out Modes.ibe result)
	{
		if (name == StringTable.bjbg(391170894))
		{
			result = Modes.ibe.EvenOdd;
			return true;
		}
		if (name == StringTable.bjbg(391170905))
		{
			result = Modes.ibe.NonZero;
			return true;
		}
		if (name == StringTable.bjbg(391170921))
		{
			result = Modes.ibe.Inherit;
			return true;
		}
		if (name == StringTable.bjbg(391555398))
		{
			result = Modes.ibe.Initial;
			return true;
		}
		// On failure, result is set to EvenOdd and false is returned.
		result = Modes.ibe.EvenOdd;
		return false;
	}

	public override bool TryParseIgnoreCase(string name, out Modes.ibe result)
	{
		// Lowercases the input with the current culture and compares it against separate table
		// entries for the first three names; a null name throws here.
		string lower = name.ToLower();
		if (lower == StringTable.bjbg(391170940))
		{
			result = Modes.ibe.EvenOdd;
			return true;
		}
		if (lower == StringTable.bjbg(391170959))
		{
			result = Modes.ibe.NonZero;
			return true;
		}
		if (lower == StringTable.bjbg(391170975))
		{
			result = Modes.ibe.Inherit;
			return true;
		}
		if (lower == StringTable.bjbg(391555398))
		{
			result = Modes.ibe.Initial;
			return true;
		}
		result = Modes.ibe.EvenOdd;
		return false;
	}
}
