/*
 * Holds several small independent types. A frame record is either sized and empty or copied from a
 * pixel layer, and a short-valued item renders itself as one labelled entry. A page wraps a bitmap
 * in an editable image, and a security handler checks passwords by deriving salted hashes and then
 * decrypts a file key. A resolver hands out event binders, and a tree node registers itself once
 * per process.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using System.IO.Compression;
using System.Drawing;
using System.Text;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime;
using System.Xml.Serialization;

/// <summary>
/// Frames built from width and height alone have no pixel buffer; frames built from a layer carry
/// their own copy of its pixels plus its transparency, anchor and lock state.
/// </summary>
internal sealed class FrameHeader4 : DisposableBase4
{
	private int width;

	private int height;

	private readonly bool compressed;

	internal int[] pixelBuffer;

	private short codeA;

	private short codeB;

	private short codeC;

	private bool enabled;

	public FrameHeader4(int width, int height)
	{
		this.width = width;
		this.height = height;
	}

	internal FrameHeader4(PixelLayer layer)
	{
		// Clone gives this frame its own array, so later writes to the array the layer returned do
		// not show up in pixelBuffer.
		this.pixelBuffer = (int[])layer.GetPixels().ewfo().Clone();
		this.width = layer.GetWidth();
		this.height = layer.GetHeight();
		this.compressed = layer.HasTransparency();
		// The anchor is narrowed to short, so values beyond the short range wrap; for example
		// 40000 becomes -25536.
		this.SetCodeA((short)layer.GetAnchorX());
		this.SetEnabled(layer.IsLocked());
	}

	internal int GetHeight()
	{
		return this.height;
	}

	internal int GetWidth()
	{
		return this.width;
	}

	internal bool IsCompressed()
	{
		return this.compressed;
	}

	internal short GetCodeA()
	{
		return this.codeA;
	}

	internal void SetCodeA(short value)
	{
		this.codeA = value;
	}

	internal short GetCodeB()
	{
		return this.codeB;
	}

	internal void SetCodeB(short value)
	{
		this.codeB = value;
	}

	internal short GetCodeC()
	{
		return this.codeC;
	}

	internal void SetCodeC(short value)
	{
		this.codeC = value;
	}

	/// <summary>
	/// These getters only widen the stored shorts to int, so a negative code stays negative.
	/// </summary>
	internal int GetCodeAAsInt()
	{
		return this.GetCodeA();
	}

	internal int GetCodeCAsInt()
	{
		return this.GetCodeC();
	}

	internal int GetCodeBAsInt()
	{
		return this.GetCodeB();
	}

	internal bool GetEnabled()
	{
		return this.enabled;
	}

	internal void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	protected void SetDimensions(int width, int height)
	{
		this.width = width;
		this.height = height;
	}

	protected override void OnDisposing()
	{
		// Releasing the reference lets the buffer be collected; after disposal pixelBuffer is
		// null, as it is for frames made from width and height alone.
		this.pixelBuffer = null;
		base.OnDisposing();
	}
}

internal sealed class PartitionRange
{
	private long offset;

	private ushort firstIndex;

	private ushort secondIndex;

	private MetricsRecord primary;

	private MetricsRecord secondary;

	public PartitionRange(long offset, ushort firstIndex, ushort secondIndex)
	{
		this.offset = offset;
		this.firstIndex = firstIndex;
		this.secondIndex = secondIndex;
	}

	public MetricsRecord GetPrimary()
	{
		return this.primary;
	}

	public MetricsRecord GetSecondary()
	{
		return this.secondary;
	}
}

internal sealed class ShortValue2 : IResources, IIdentified2
{
	private short value;

	internal ShortValue2(short value)
	{
		this.value = value;
	}

	public short GetValue()
	{
		return this.value;
	}

	public void SetValue(short value)
	{
		this.value = value;
	}

	public string FormatValue()
	{
		// The decoded format string receives the value as argument 0.
		return string.Format(StringDecoder2.GetString(1580674870), this.value);
	}

	public ItemDescriptor2[] BuildEntries()
	{
		return new ItemDescriptor2[0];
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		// Only the link list carries data: it holds exactly one entry pairing a decoded label with
		// the formatted value, while BuildEntries returns an empty array.
		ItemDescriptor4[] entries = new ItemDescriptor4[1];
		entries[0] = new ItemDescriptor4(StringDecoder2.GetString(1580719538), this.FormatValue());
		return entries;
	}
}

internal sealed class TiffPage : BitmapPageBase, IProducer<EditableImage>
{
	private EditableImage image;

	public TiffPage(Bitmap bitmap, IImageProcessor processor, bool flag) : base(bitmap, processor, flag)
	{
		// The image sits at the origin and is sized from two values supplied by the base class,
		// converted to float.
		EditableImage editable = new EditableImage(new PointF(0f, 0f), new SizeF((float)this.__n369fe395814d45047ff539cc(), (float)this.__ncc02530504502cde4ea37be1()), bitmap);
		// Only 1-bit indexed bitmaps are tagged as TIFF; every other format keeps whatever format
		// EditableImage starts with.
		if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
		{
			editable.SetImageFormat(ImageFormat.Tiff);
		}
		this.image = editable;
	}

	public EditableImage Produce()
	{
		return this.image;
	}
}

internal sealed class ChainedCipher : Aes256SecurityHandler
{
	protected override bool VerifyUserHash(byte[] password, byte[] userEntry)
	{
		// Initialize resets the object from dkpy before each derivation, so state left by an
		// earlier hash does not carry into this one.
		this.dkpy().Initialize();
		byte[] salt = new byte[8];
		// Only the first 8 bytes of the salt are used; Array.Copy throws if fewer are available.
		Array.Copy(this.GetValidationSalt(userEntry), salt, salt.Length);
		// The user check derives with an empty extra input, while the owner check mixes in the
		// user entry.
		byte[] hash = EncryptionHelper.DeriveFileKey(password, salt, new byte[0], this.dkpy());
		return EncryptionHelper.KeysMatch(this.dkqa(), userEntry, hash);
	}

	protected override bool TryUserKey(byte[] password, byte[] userEntry, byte[] encryptedKey, byte[] permissions, out byte[] fileKey)
	{
		fileKey = null;
		if (!this.VerifyUserHash(password, userEntry))
		{
			return false;
		}
		// VerifyUserHash has already used the object from dkpy, so it is reset again before the
		// key-salt derivation.
		this.dkpy().Initialize();
		byte[] salt = new byte[8];
		Array.Copy(this.GetKeySalt(userEntry), salt, salt.Length);
		byte[] key = EncryptionHelper.DeriveFileKey(password, salt, Array.Empty<byte>(), this.dkpy());
		// The derived key decrypts the stored file key with a null IV argument.
		fileKey = AesEncryptionHelper.Decrypt(encryptedKey, null, key, false);
		// The decrypted file key is then checked against the permissions block before success is
		// reported.
		this.ValidatePermissionBlock(permissions, fileKey);
		return true;
	}

	protected override bool TryOwnerKey(byte[] password, byte[] userEntry, byte[] ownerEntry, byte[] encryptedKey, byte[] permissions, out byte[] fileKey)
	{
		fileKey = null;
		if (!this.VerifyOwnerHash(password, userEntry, ownerEntry))
		{
			return false;
		}
		this.dkpy().Initialize();
		byte[] salt = new byte[8];
		Array.Copy(this.GetKeySalt(ownerEntry), salt, salt.Length);
		// As in the owner hash check, the user entry is the extra input, so the owner key depends
		// on both entries.
		byte[] key = EncryptionHelper.DeriveFileKey(password, salt, userEntry, this.dkpy());
		fileKey = AesEncryptionHelper.Decrypt(encryptedKey, null, key, false);
		this.ValidatePermissionBlock(permissions, fileKey);
		return true;
	}

	protected override bool VerifyOwnerHash(byte[] password, byte[] userEntry, byte[] ownerEntry)
	{
		this.dkpy().Initialize();
		byte[] salt = new byte[8];
		Array.Copy(this.GetValidationSalt(ownerEntry), salt, salt.Length);
		byte[] hash = EncryptionHelper.DeriveFileKey(password, salt, userEntry, this.dkpy());
		return EncryptionHelper.KeysMatch(this.dkqa(), ownerEntry, hash);
	}
}

internal sealed class ServiceFactory3 : ITypeResolver2
{
	private readonly IValueProvider2 valueProvider;

	public ServiceFactory3(IValueProvider2 valueProvider)
	{
		this.valueProvider = valueProvider;
	}

	public bool TryResolve(IStyleSource source, Type type, Func<IStyleSource, Type, object> factory, out object result)
	{
		if (typeof(IEventBinder).IsAssignableFrom(type))
		{
			IEventBinder binder = (IEventBinder)this.valueProvider.GetValue(type);
			// The binder gets a factory that captures source, so it can later create instances by
			// type alone.
			binder.Bind(source, type, new TypeFactory(t => factory(source, t)));
			result = binder;
			return true;
		}
		result = null;
		// Types that are not event binders are declined, so other resolvers can handle them.
		return false;
	}
}

internal sealed class ModuleRegistrar : TreeNodeBase
{
	/// <summary>
	/// Static, so it is shared by all instances: only the first ModuleRegistrar constructed
	/// performs the registration call.
	/// </summary>
	private static bool registered;

	public ModuleRegistrar(Node10 parent) : base(parent)
	{
		if (!registered)
		{
			this.ajws().__n12533775e827f670e83fb6a2(this, this.ajxd(), this.ajxd(), this.ajwm());
			registered = true;
		}
	}

	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
	}

	internal override void EnsureConfigured()
	{
		// A node with no children gets one default child, created from a decoded name.
		if (this.firstChild == null)
		{
			this.ajww(StringDecoder2.GetString(1579541322));
		}
	}

	internal override void ValidateEntry(IViewportInfo viewport, string key, string value)
	{
		// Only one decoded key is forwarded, and only when its value differs from one decoded
		// value; all other pairs are ignored.
		if (StringDecoder2.GetString(1580666737).Equals(key) && !value.Equals(StringDecoder2.GetString(1580655641)))
		{
			this.ajwv(viewport, key, value);
		}
	}

	public override string GetElementName()
	{
		return StringDecoder2.GetString(1580655810);
	}

	public override int GetSortOrder()
	{
		// A fixed sort position, the same for every instance.
		return 48;
	}
}
