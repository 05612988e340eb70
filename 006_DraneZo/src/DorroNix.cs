/*
 * Holds three separate helpers. TextScanner2 walks a character array one character at a time,
 * tracks line and column, and can save numbered marks and rewind to them. PdfStandardSecurity
 * follows the PDF standard RC4 security handler. It derives the owner entry, encryption key and
 * user entry from the configured passwords, permissions and document id, writes them as a
 * dictionary, and makes per-object RC4 keys. XmlConfigLoader reads matching child elements and one
 * mode attribute from an XML node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Drawing2D;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Character scanner with line and column tracking.
/// </summary>
internal class TextScanner2 : ICounterSet, IRowCounter
{
	/// <summary>
	/// Only indices below length are read, so the array may be longer than the text being scanned.
	/// </summary>
	protected internal char[] chars;
	protected int length;
	protected internal int position;
	protected internal int column;
	/// <summary>
	/// Index of the newest mark slot in use; 0 means no mark, because slot 0 of marks holds a null
	/// placeholder.
	/// </summary>
	protected internal int markIndex;
	protected internal System.Collections.Generic.IList<object> marks;
	/// <summary>
	/// Mark number from the latest GetCount, which ClearCount rewinds to.
	/// </summary>
	protected int lastMark;
	protected string tag;
	protected internal int line = 1;

	protected TextScanner2()
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="text">Source.</param>
	public TextScanner2(string text)
	{
		chars = text.ToCharArray();
		length = text.Length;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="count">Source length.</param>
	public TextScanner2(char[] source, int count)
	{
		chars = source;
		length = count;
	}

	public virtual int Line
	{
		get { return line; }
		set { line = value; }
	}

	public virtual int Column
	{
		get { return column; }
		set { column = value; }
	}

	/// <summary>
	/// Reset.
	/// </summary>
	public virtual void Reset2()
	{
		position = 0;
		line = 1;
		column = 0;
		markIndex = 0;
	}

	/// <summary>
	/// Go forward a character.
	/// </summary>
	public virtual void Reset()
	{
		// Advancing at the end does nothing. A newline raises line and sets column back to 0, so
		// column counts the characters passed since the last newline.
		if (position < length)
		{
			column++;
			if (chars[position] == '\n')
			{
				line++;
				column = 0;
			}
			position++;
		}
	}

	/// <summary>
	/// Gets the character at an offset from the cursor.
	/// </summary>
	/// <param name="offset">1 is the current character, 2 the next one, -1 the previous one; 0 yields 0.</param>
	/// <returns>Character, or -1 outside the source.</returns>
	public virtual int CharAt(int offset)
	{
		// With position 5, CharAt(1) reads chars[5], CharAt(2) reads chars[6] and CharAt(-1) reads
		// chars[4]. An index below 0, or at or past length, gives -1.
		if (offset == 0)
		{
			return 0;
		}
		if (offset < 0)
		{
			offset++;
			if (position + offset - 1 < 0)
			{
				return -1;
			}
		}
		if (position + offset - 1 >= length)
		{
			return -1;
		}
		return chars[position + offset - 1];
	}

	/// <summary>
	/// Get a character relative to the cursor.
	/// </summary>
	/// <param name="offset">1 -> Current character, 2 -> Next character, -1 -> Previous character</param>
	/// <returns>Character</returns>
	public virtual int PeekAhead(int offset)
	{
		return CharAt(offset);
	}

	/// <summary>
	/// Get cursor position
	/// </summary>
	/// <returns>Position</returns>
	public virtual int GetTotal()
	{
		return position;
	}

	/// <summary>
	/// Get string length
	/// </summary>
	/// <returns>Returns the length of the string</returns>
	public virtual int GetIndex()
	{
		return length;
	}

	/// <summary>
	/// Mark (save position) for UNDO function
	/// </summary>
	/// <returns>Mark number</returns>
	public virtual int GetCount()
	{
		// Slot 0 is filled with null on first use, so mark numbers start at 1.
		if (marks == null)
		{
			marks = new System.Collections.Generic.List<object>();
			marks.Add(null);
		}
		markIndex++;
		VersionInfo2 state = null;
		// After a rewind, existing VersionInfo2 objects in deeper slots are reused instead of new
		// ones being added. Major, Minor and Build hold position, line and column.
		if (markIndex >= marks.Count)
		{
			state = new VersionInfo2();
			marks.Add(state);
		}
		else
		{
			state = (VersionInfo2)marks[markIndex];
		}
		state.Major = position;
		state.Minor = line;
		state.Build = column;
		lastMark = markIndex;
		return markIndex;
	}

	/// <summary>
	/// Revert to a mark
	/// </summary>
	/// <param name="mark">Mark number</param>
	public virtual void SetCount(int mark)
	{
		// Needs an earlier GetCount, because marks is created there. Moving forward to the saved
		// position steps through Reset, which changes line and column, so both are restored
		// afterwards from the mark.
		VersionInfo2 state = (VersionInfo2)marks[mark];
		Decrement(state.Major);
		this.line = state.Minor;
		this.column = state.Build;
		// Setting markIndex to mark - 1 drops this mark and any later ones, so the next GetCount
		// overwrites slot mark.
		Increment(mark);
	}

	public virtual void ClearCount()
	{
		SetCount(lastMark);
	}

	public virtual void Increment(int mark)
	{
		markIndex = mark;
		markIndex--;
	}

	public virtual void Decrement(int target)
	{
		// Moving back just sets position. Moving forward steps one character at a time so that
		// line and column follow.
		if (target <= position)
		{
			position = target;
			return;
		}
		while (position < target)
		{
			Reset();
		}
	}

	public virtual string Slice(int start, int end)
	{
		// end is inclusive: Slice(2, 4) returns the three characters at 2, 3 and 4.
		return new string(chars, start, end - start + 1);
	}

	public virtual string GetLabel()
	{
		return tag;
	}

	internal virtual string Tag
	{
		set { tag = value; }
	}
}

/// <summary>
/// Standard security handler with RC4 encryption
/// </summary>
internal sealed class PdfStandardSecurity : IndexedItem6
{
	/// <summary>
	/// Five-byte scratch buffer reused by every GetObjectKey call for the object and generation
	/// bytes.
	/// </summary>
	private readonly byte[] keyBuffer;
	private readonly Rc4Cipher2 cipher;
	/// <summary>
	/// Key length in bits, 40 or 128; keyLength &gt;&gt; 3 gives the key size in bytes, 5 or 16.
	/// </summary>
	private int keyLength;
	private int revision;
	private readonly int permissions;
	private byte[] ownerKey;
	private byte[] encryptionKey;
	private byte[] userKey;
	private readonly static byte[] passwordPadding;
	private readonly static byte[] keySalt;
	public PdfStandardSecurity(GenerationContext context, byte[] documentId)
		: base(context)
	{
		keyBuffer = new byte[5];
		cipher = new Rc4Cipher2();
		ListEntry options = context.GetSettings().GetSecurity();
		// Must run before the permission value is built, because revision chooses the reserved
		// bits.
		SetEncryptionMethod(options.GetOwner());
		permissions = options.GetPriority();
		int flags = permissions;
		// Reserved high bits are forced on and the two lowest bits are cleared. With revision 2
		// and a configured value of 4, 4 | -64 is -60, and -60 & -4 stays -60.
		int reserved = (revision == 3 || revision == 4) ? -3904 : -64;
		permissions = flags | reserved;
		permissions &= -4;
		byte[] userPassword = UtilityHelpers.HasLength(options.GetLabel()) ? System.Text.Encoding.UTF8.GetBytes(options.GetLabel()) : ArrayUtil2.EmptyBytes;
		// Without a configured owner password, the document id is used in its place.
		byte[] ownerPassword = UtilityHelpers.HasLength(options.GetDescription()) ? System.Text.Encoding.UTF8.GetBytes(options.GetDescription()) : documentId;
		// The order matters: the encryption key hashes ownerKey, and the user entry is built from
		// the encryption key.
		ComputeOwnerKey(userPassword, ownerPassword);
		ComputeEncryptionKey(documentId, userPassword);
		ComputeUserKey(documentId);
	}

	public override void Write(ContentWriter3 writer)
	{
		writer.AddEntry(this);
		writer.WriteDictionaryStart();
		writer.WriteRaw(StringDecoder2.DecodeString(1580290818));
		writer.WriteNamedString(StringDecoder2.DecodeString(1580290858), string.Format(StringDecoder2.DecodeString(1580290877), UtilityHelpers.BytesToHex(ownerKey)));
		writer.WriteNamedString(StringDecoder2.DecodeString(1580290865), string.Format(StringDecoder2.DecodeString(1580290877), UtilityHelpers.BytesToHex(userKey)));
		writer.WriteNamedInt(StringDecoder2.DecodeString(1580291016), permissions);
		writer.WriteNamedInt(StringDecoder2.DecodeString(1580291011), revision);
		// Revision 2 writes one integer entry with value 1. Revision 3 writes that entry with
		// value 2 plus a second entry of 128. Any other revision throws.
		switch (revision)
		{
			case 2:
			{
				writer.WriteNamedInt(StringDecoder2.DecodeString(1580291034), 1);
				break;
			}
			case 3:
			{
				writer.WriteNamedInt(StringDecoder2.DecodeString(1580291034), 2);
				writer.WriteNamedInt(StringDecoder2.DecodeString(1580291053), 128);
				break;
			}
			default:
			{
				throw new InvalidOperationException(StringDecoder2.DecodeString(1580291043));
			}
		}
		writer.WriteDictionaryEnd();
		writer.WriteTrailer();
	}

	public StreamTransformer GetObjectKey(int objectNumber, int generation)
	{
		// The low three bytes of the object number and the low two of the generation, least
		// significant first, are hashed after the document key.
		keyBuffer[0] = (byte)objectNumber;
		keyBuffer[1] = (byte)(objectNumber >> 8);
		keyBuffer[2] = (byte)(objectNumber >> 16);
		keyBuffer[3] = (byte)generation;
		keyBuffer[4] = (byte)(generation >> 8);
		ByteSequenceHasher hasher = new ByteSequenceHasher();
		hasher.Update(encryptionKey, encryptionKey.Length);
		hasher.Update(keyBuffer, keyBuffer.Length);
		if (revision == 4)
		{
			hasher.Update(keySalt, keyBuffer.Length);
		}
		hasher.Finish();
		byte[] hash = hasher.GetHash();
		// The per-object key is the document key length plus 5, capped at 16. That gives 10 bytes
		// for a 40-bit key and 16 for a 128-bit one, since 16 + 5 = 21 is capped.
		int size = encryptionKey.Length + 5;
		if (size > 16)
		{
			size = 16;
		}
		return new StreamTransformer(hash, size);
	}

	private void SetEncryptionMethod(Account method)
	{
		// Only the two RC4 methods are accepted. Each fixes both the key length and the revision
		// written to the dictionary.
		switch (method)
		{
			case Account.RC4_40:
			{
				keyLength = 40;
				revision = 2;
				break;
			}
			case Account.RC4_128:
			{
				keyLength = 128;
				revision = 3;
				break;
			}
			default:
			{
				throw new ArgumentException(StringDecoder2.DecodeString(1580290975));
			}
		}
	}

	private void ComputeOwnerKey(byte[] userPassword, byte[] ownerPassword)
	{
		ownerKey = new byte[32];
		byte[] key;
		// An empty owner password falls back to the padded user password before hashing.
		byte[] padded = PadPassword(ownerPassword);
		if (ownerPassword == null || ownerPassword.Length == 0)
		{
			padded = PadPassword(userPassword);
		}
		byte[] hash;
		using (MD5 ownerMd5 = MD5.Create())
			hash = ownerMd5.ComputeHash(padded);
		byte[] paddedUser = PadPassword(userPassword);
		// Revision 2: the first 5 bytes of the hash key one RC4 pass over the padded user
		// password, giving the 32-byte owner entry.
		if (revision != 3 && revision != 4)
		{
			cipher.Initialize(hash, 0, 5);
			cipher.Transform(paddedUser, ownerKey);
			return;
		}
		key = new byte[keyLength >> 3];
		MD5 md5 = MD5.Create();
		// Revision 3: the first key-length bytes of the hash are rehashed 50 times. Then 20 RC4
		// passes run over the padded user password, each keyed with those bytes XORed with the
		// pass number 0 to 19.
		for (int i = 0; i < 50; i++)
		{
			global::System.Array.Copy(md5.ComputeHash(hash, 0, key.Length), 0, hash, 0, key.Length);
		}
		global::System.Array.Copy(paddedUser, 0, ownerKey, 0, 32);
		for (int round = 0; round < 20; round++)
		{
			for (int k = 0; k < key.Length; k++)
			{
				key[k] = (byte)(hash[k] ^ round);
			}
			cipher.Initialize(key);
			cipher.Transform(ownerKey);
		}
	}

	private void ComputeEncryptionKey(byte[] documentId, byte[] userPassword)
	{
		encryptionKey = new byte[keyLength >> 3];
		ByteSequenceHasher hasher = new ByteSequenceHasher();
		byte[] key;
		byte[] padded = PadPassword(userPassword);
		// The hash input order is the padded user password, the owner entry, the permissions as
		// four little-endian bytes, then the document id when it is present.
		hasher.Update(padded, padded.Length);
		hasher.Update(ownerKey, ownerKey.Length);
		byte[] flags = new byte[] { (byte)permissions, (byte)(permissions >> 8), (byte)(permissions >> 16), (byte)(permissions >> 24) };
		hasher.Update(flags, 4);
		if (documentId != null)
		{
			hasher.Update(documentId, documentId.Length);
		}
		hasher.Finish();
		byte[] hash = hasher.GetHash();
		key = new byte[encryptionKey.Length];
		global::System.Array.Copy(hash, 0, key, 0, encryptionKey.Length);
		// For revision 3, the truncated key is rehashed with MD5 50 times, keeping its first
		// key-length bytes each time.
		if (revision == 3 || revision == 4)
		{
			MD5 md5 = MD5.Create();
			for (int i = 0; i < 50; i++)
			{
				global::System.Array.Copy(md5.ComputeHash(key), 0, key, 0, encryptionKey.Length);
			}
		}
		global::System.Array.Copy(key, 0, encryptionKey, 0, encryptionKey.Length);
	}

	private void ComputeUserKey(byte[] documentId)
	{
		userKey = new byte[32];
		// Revision 3: hash the padding and then the document id, keep 16 bytes and zero the last
		// 16. The first 16 bytes are then encrypted by 20 RC4 passes, each keyed by the encryption
		// key XORed with the pass number, and the hash array serves as the key buffer.
		if (revision == 3 || revision == 4)
		{
			ByteSequenceHasher hasher = new ByteSequenceHasher();
			hasher.Update(passwordPadding, passwordPadding.Length);
			hasher.Update(documentId, documentId.Length);
			hasher.Finish();
			byte[] hash = hasher.GetHash();
			global::System.Array.Copy(hash, 0, userKey, 0, 16);
			for (int i = 16; i < 32; i++)
			{
				userKey[i] = 0;
			}
			for (int round = 0; round < 20; round++)
			{
				for (int k = 0; k < encryptionKey.Length; k++)
				{
					hash[k] = (byte)(encryptionKey[k] ^ round);
				}
				cipher.Initialize(hash, 0, encryptionKey.Length);
				cipher.Transform(userKey, 0, 16);
			}
		}
		else
		{
			// Revision 2: the user entry is the padding bytes RC4-encrypted with the encryption
			// key.
			cipher.Initialize(encryptionKey);
			cipher.Transform(passwordPadding, userKey);
		}
	}

	private static byte[] PadPassword(byte[] password)
	{
		// The result is always 32 bytes. A 10-byte password fills bytes 0 to 9, and the first 22
		// padding bytes fill 10 to 31. Longer passwords are cut to 32, and null or empty gives the
		// padding alone.
		byte[] array = new byte[32];
		if (password == null || password.Length == 0)
		{
			global::System.Array.Copy(passwordPadding, 0, array, 0, 32);
			return array;
		}
		global::System.Array.Copy(password, 0, array, 0, Math.Min(password.Length, 32));
		if (password.Length < 32)
		{
			global::System.Array.Copy(passwordPadding, 0, array, password.Length, 32 - password.Length);
		}
		return array;
	}
}

/// <summary>
/// Settings loaded from an XML node
/// </summary>
internal sealed class XmlConfigLoader
{
	private SerializedBlob[] entries;
	internal SerializedBlob[] Entries
	{
		get { return entries; }
		set { entries = value; }
	}

	private StringFilter mode;
	internal StringFilter Mode
	{
		get { return mode; }
		set { mode = value; }
	}
	/// <summary>
	/// Entries are read before attributes. A node with no matching children yields an empty Entries
	/// array, not null.
	/// </summary>
	internal static XmlConfigLoader Load(System.Xml.XmlNode node)
	{
		XmlConfigLoader result = new XmlConfigLoader();
		LoadEntries(node, result);
		LoadAttributes(node, result);
		return result;
	}
	private static void LoadEntries(System.Xml.XmlNode node, XmlConfigLoader target)
	{
		System.Collections.Generic.List<SerializedBlob> items = new System.Collections.Generic.List<SerializedBlob>();
		foreach (System.Xml.XmlNode child in node.ChildNodes)
		{
			// Child element names are compared case-insensitively against a single name.
			if (child.LocalName.Equals(StringDecoder2.DecodeString(1581116649), System.StringComparison.OrdinalIgnoreCase))
			{
				items.Add(SerializedBlob.FromXml(child));
			}
		}
		target.Entries = items.ToArray();
	}
	private static void ApplyMode(XmlConfigLoader target, System.Xml.XmlAttribute attribute)
	{
		// An attribute value that matches neither name leaves Mode unchanged.
		if (attribute.Value.Equals(StringDecoder2.DecodeString(1580249381), StringComparison.OrdinalIgnoreCase))
		{
			target.Mode = StringFilter.Default;
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.DecodeString(1580249407), StringComparison.OrdinalIgnoreCase))
		{
			target.Mode = StringFilter.Alternate;
		}
	}
	private static void LoadAttributes(System.Xml.XmlNode node, XmlConfigLoader target)
	{
		foreach (System.Xml.XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.DecodeString(1580952493), System.StringComparison.OrdinalIgnoreCase))
			{
				ApplyMode(target, attribute);
			}
		}
	}
}
