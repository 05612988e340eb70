/*
 * Groups several small helpers that do not call one another. A stream wrapper acts as a directive
 * over a DelimitedStream. A node collection finds entries by 1-based position or by name. An AES
 * helper stores a random 16-byte IV in front of the ciphertext and splits it off again on decrypt.
 * A packet header packs three fields into one short. An encoder turns runs of bytes into
 * symbol/extra pairs. An immutable int list can be reversed. A static table maps error codes to
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

/// <summary>
/// Forwards each directive operation to one DelimitedStream. Equality and hashing both come from
/// that stream, so two wrappers around equal streams behave as the same key.
/// </summary>
internal sealed class WrappedStream2 : Directive, IStreamSource
{
    private DelimitedStream stream;
    /// <summary>
    /// Only this public constructor sets bsrg to 2; the private one used by Clone leaves it at its
    /// default.
    /// </summary>
    public WrappedStream2(DocumentStream a, int b, string c) : base(StringTable5.Lookup(-845023177), true) { stream = new DelimitedStream(a, b, c); bsrg = 2; }
    private WrappedStream2(DelimitedStream a) : base(StringTable5.Lookup(-845023177), true) { stream = a; }
    public System.IO.Stream __n7459589e0b68beeb1227b0ca() { return stream; }
    /// <summary>
    /// Reads and throws away bytes through GetVersion until the stream reports itself enabled. It
    /// loops for as long as IsEnabled stays false.
    /// </summary>
    public void Flush() { while (!stream.IsEnabled()) { GetVersion(); } }
    public override bool IsSatisfied() { return stream.HasSourceData(); }
    public override void Apply() { stream.Close(); }
    public override int GetVersion() { return stream.ReadByte(); }
    public override void Flush2() { stream.Flush(); }
    public override int GetHashCode() { return stream.GetHashCode(); }
    public override bool Equals(Object obj) { if (obj is WrappedStream2) { WrappedStream2 comp = (WrappedStream2)obj; return this.stream.Equals(comp.stream); } return false; }
    /// <summary>
    /// Clones the underlying stream, so the copy reads from its own DelimitedStream rather than
    /// sharing this one.
    /// </summary>
    public override Object Clone() { return new WrappedStream2((DelimitedStream)stream.Clone()); }
    /// <summary>
    /// Always throws, so callers must not ask this directive for a transaction.
    /// </summary>
    public override DocumentItem CreateTransaction() { throw new System.Exception(StringTable5.Lookup(-845023027)); }
}

internal sealed class NodeCollection : ItemSourceBase
{
    /// <summary>
    /// When the backing list is null, the count is 0 rather than an exception.
    /// </summary>
    public override int Count() { IItemList3 a = fvwo(); return a != null ? a.Count() : 0; }
    public override IItem2 GetNodeByIndex(int a) { return new NodeReference(fvwj, a, fvwk); }
    /// <summary>
    /// Walks the backing list with a 1-based position counter and returns a NodeReference for the
    /// first match. A match is either an entry whose own name equals the argument, or a container
    /// holding exactly one or two children where one of those children has that name. Null entries
    /// are skipped but still advance the counter, so positions line up with GetNodeByIndex.
    /// Containers with three or more children are never searched. The method returns null when
    /// nothing matches or the list is null.
    /// </summary>
    public override IItem2 GetNodeByName(string a) { int b = 1; if (fvwo() != null) { foreach (PdfObject d in fvwo()) { if (d != null) { if (d.__n7b8784d28dc028de0dd76309() && d.__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591() == a) { return new NodeReference(fvwj, b, fvwk); } else if (d.__n5a785295b18b9d9dc573f12f()) { if (d.__n11a3872c28fcfe6b207b95d2().Count() == 1) { if (d.__n11a3872c28fcfe6b207b95d2() [0] != null && d.__n11a3872c28fcfe6b207b95d2() [0].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591() == a) { return new NodeReference(fvwj, b, fvwk); } } else if (d.__n11a3872c28fcfe6b207b95d2().Count() == 2 && ((d.__n11a3872c28fcfe6b207b95d2() [0] != null && d.__n11a3872c28fcfe6b207b95d2() [0].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591() == a) || (d.__n11a3872c28fcfe6b207b95d2() [1] != null && d.__n11a3872c28fcfe6b207b95d2() [1].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591() == a))) { return new NodeReference(fvwj, b, fvwk); } } } b++; } return null; } else { return null; } }
}

internal sealed class DefaultNameProvider3 : ErrorCode2
{
    public override string __n47adfeac4d6adc477d076756() { return StringTable5.Lookup(-843929427); }
}

internal abstract class WrapperBase
{
    private DocumentNode2 source;
    internal WrapperBase(DocumentNode2 a) { source = a; }
    internal DocumentNode2 GetSource() { return source; }
    internal virtual bool IsAvailable() { return true; }
}

internal sealed class FilterBuilder : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    /// <summary>
    /// Rejects zero or negative sizes with an ArgumentException. Otherwise it wraps the size in a
    /// single rule nested inside a single block, hands that to bjmy, and returns this so calls can
    /// be chained.
    /// </summary>
    public FilterBuilder WithSize(int a) { if (a <= 0) { throw new ArgumentException(string.Format(StringTable5.Lookup(-844220239), a)); } bjmy(new FilterBlock[]{new XmlElementRule(new FilterRule[]{new NodeGroup(StringTable5.Lookup(-844220073), new IntCondition(a), new FilterArgument[0])})}); return this; }
}

[ComVisible(true)]
[Scriptable]
[DomName("HTMLParamElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlParamElement : HtmlElement
{
    [DomName("name")]
    public string Name { get { return GetStyleValue(AttributeNames.nmp.disr, System.String.Empty); } set { SetStyleValue(AttributeNames.nmp.disr, value); } }
    [DomName("type")]
    public string Type { get { return GetStyleValue(AttributeNames.nmp.ditx, System.String.Empty); } set { SetStyleValue(AttributeNames.nmp.ditx, value); } }
    [DomName("value")]
    public string Value { get { return GetStyleValue(AttributeNames.nmp.ditw, System.String.Empty); } set { SetStyleValue(AttributeNames.nmp.ditw, value); } }
    [DomName("valueType")]
    public string ValueType { get { return GetStyleValue(AttributeNames.nmp.divl, System.String.Empty); } set { SetStyleValue(AttributeNames.nmp.divl, value); } }
}

internal sealed class ByteCodec : IBinaryCodec
{
    /// <summary>
    /// Runs the bytes through Base64Codec.flba and wraps the result as an octet string.
    /// </summary>
    public Asn1Node Decode(byte [] a) { return DerHelper.WrapOctetString(Base64Codec.flba(a)); }
    /// <summary>
    /// Returns the same array instance it was given, unchanged.
    /// </summary>
    public byte [] __n93c5e44cbdffc0575d1ffed2(byte [] a) { return a; }
}

internal sealed class AesCbcHelper
{
    /// <summary>
    /// A null input, or an empty input with d false, gives an empty array without building a
    /// transform. A null IV falls back to 16 zero bytes. The mode, IV, flag and key are set on the
    /// transform before the input stream is processed.
    /// </summary>
    public static byte [] EncryptWithMode(byte [] a, byte [] b, byte [] c, bool d, CipherMode e) { if (a == null || (a.Length == 0 && !d)) { return new byte[0]; } if (b == null) { b = new byte[16]; } AesTransform f = new AesTransform(); f.arrh(e); f.arrd(b); f.arrf(d); f.arri(c); using (MemoryStream g = new MemoryStream(a)) { return f.arrj(g); } }
    /// <summary>
    /// Always passes true for the flag, whatever the method name suggests.
    /// </summary>
    public static byte [] EncryptWithModeNoFlag(byte [] a, byte [] b, byte [] c, CipherMode d) { return EncryptWithMode(a, b, c, true, d); }
    public static byte [] Encrypt(byte [] a, byte [] b, byte [] c, bool d) { return EncryptWithMode(a, b, c, d, CipherMode.CBC); }
    private static byte [] Encrypt(byte [] a, byte [] b, byte [] c) { return Encrypt(a, b, c, true); }
    /// <summary>
    /// Output layout is the 16 random IV bytes followed by the CBC ciphertext, with the flag set to
    /// true. For example, a ciphertext of 32 bytes yields 48 bytes in total. Decrypt expects
    /// exactly this layout.
    /// </summary>
    public static byte [] EncryptWithRandomIv(byte [] a, byte [] b) { byte [] d = new byte[16]; byte [] e, f, g; e = d; new RNGCryptoServiceProvider().GetBytes(e); f = Encrypt(a, e, b); g = new byte[e.Length + f.Length]; Array.Copy(e, 0, g, 0, e.Length); Array.Copy(f, 0, g, e.Length, f.Length); return g; }
    /// <summary>
    /// Uses CBC whatever mode was used to encrypt. Empty or null input gives an empty array, and a
    /// null IV becomes 16 zero bytes.
    /// </summary>
    public static byte [] DecryptWithMode(byte [] a, byte [] b, byte [] c, bool d) { if (a == null || a.Length == 0) { return new byte[0]; } if (b == null) { b = new byte[16]; } AesTransform e = new AesTransform(); e.arrh(CipherMode.CBC); e.arrd(b); e.arrf(d); e.arri(c); using (MemoryStream f = new MemoryStream(a)) { return e.arrk(f); } }
    /// <summary>
    /// Takes the first 16 bytes as the IV and the rest as ciphertext. For example, a 48-byte input
    /// gives a 16-byte IV and 32 bytes of data. Inputs of 16 bytes or fewer are copied whole as the
    /// data, and their bytes are also copied into the front of an otherwise zeroed IV.
    /// </summary>
    public static byte [] Decrypt(byte [] a, byte [] b, bool c) { byte [] d; if (a.Length <= 16) { d = new byte[a.Length]; Array.Copy(a, 0, d, 0, d.Length); } else { d = new byte[a.Length - 16]; Array.Copy(a, 16, d, 0, d.Length); } byte [] e = new byte[16]; Array.Copy(a, 0, e, 0, a.Length <= 16 ? a.Length : e.Length); return DecryptWithMode(d, e, b, c); }
}

internal sealed partial class PacketHeader : RecordBase
{
    private PacketHeader.PacketType kind;
    private bool hasFlag;
    private PacketHeader.PayloadCategory category;
    internal PacketHeader.PacketType GetKind() { return kind; }
    internal void SetKind(PacketHeader.PacketType a) { kind = a; }
    internal bool GetHasFlag() { return hasFlag; }
    internal void SetHasFlag(bool a) { hasFlag = a; }
    internal PacketHeader.PayloadCategory GetCategory() { return category; }
    internal void SetCategory(PacketHeader.PayloadCategory a) { category = a; }
    /// <summary>
    /// Bits 0–1 hold the kind, bit 2 the flag and bits 4–6 the category. Bit 3 is ignored on read.
    /// </summary>
    protected override void ReadBody(System.IO.BinaryReader a) { short b = BinaryHelper.dyug(a); SetKind((PacketHeader.PacketType)(b & 3)); SetHasFlag((b >> 2 & 1) == 1); SetCategory((PacketHeader.PayloadCategory)(b >> 4 & 7)); }
    /// <summary>
    /// Always sets bit 3. For example, kind 2, flag true and category 5 give 2|4|80|8 = 94. Values
    /// are not masked, so kinds outside 0–3 or categories outside 0–7 would spill into neighbouring
    /// bits and not round-trip.
    /// </summary>
    protected override void WriteBody(System.IO.BinaryWriter a) { short b = (short)((int)GetKind() | (GetHasFlag() ? 4 : 0) | (int)GetCategory() << 4 | 8); BinaryHelper.dyuj(a, b); }
}

internal static class NameConverter
{
    /// <summary>
    /// Uses the same lookup keys as TryParseName, so every kind round-trips through its name. Any
    /// value outside the fifteen listed kinds throws ArgumentException.
    /// </summary>
    public static string ToName(CodecKind a) { switch (a) { case CodecKind.Kind0: return StringTable5.Lookup(-844911822); case CodecKind.Kind1: return StringTable5.Lookup(-844911816); case CodecKind.Kind2: return StringTable5.Lookup(-844911666); case CodecKind.Kind3: return StringTable5.Lookup(-844911660); case CodecKind.Kind4: return StringTable5.Lookup(-844911655); case CodecKind.Kind5: return StringTable5.Lookup(-844911633); case CodecKind.Kind6: return StringTable5.Lookup(-844911628); case CodecKind.Kind7: return StringTable5.Lookup(-844911623); case CodecKind.Kind8: return StringTable5.Lookup(-844911729); case CodecKind.Kind9: return StringTable5.Lookup(-844911723); case CodecKind.Kind10: return StringTable5.Lookup(-844911718); case CodecKind.Kind11: return StringTable5.Lookup(-844911712); case CodecKind.Kind12: return StringTable5.Lookup(-844911691); case CodecKind.Kind13: return StringTable5.Lookup(-844911686); case CodecKind.Kind14: return StringTable5.Lookup(-844909489); default: throw new ArgumentException(StringTable5.Lookup(-845015779)); } }
    /// <summary>
    /// Matching is exact and case-sensitive. A null or unknown name returns false and sets the
    /// output to Kind0, so callers must check the return value rather than the output.
    /// </summary>
    public static bool TryParseName(string a, out CodecKind b) { if (a != null) { if (a == StringTable5.Lookup(-844911822)) { b = CodecKind.Kind0; return true; } if (a == StringTable5.Lookup(-844911816)) { b = CodecKind.Kind1; return true; } if (a == StringTable5.Lookup(-844911666)) { b = CodecKind.Kind2; return true; } if (a == StringTable5.Lookup(-844911660)) { b = CodecKind.Kind3; return true; } if (a == StringTable5.Lookup(-844911655)) { b = CodecKind.Kind4; return true; } if (a == StringTable5.Lookup(-844911633)) { b = CodecKind.Kind5; return true; } if (a == StringTable5.Lookup(-844911628)) { b = CodecKind.Kind6; return true; } if (a == StringTable5.Lookup(-844911623)) { b = CodecKind.Kind7; return true; } if (a == StringTable5.Lookup(-844911729)) { b = CodecKind.Kind8; return true; } if (a == StringTable5.Lookup(-844911723)) { b = CodecKind.Kind9; return true; } if (a == StringTable5.Lookup(-844911718)) { b = CodecKind.Kind10; return true; } if (a == StringTable5.Lookup(-844911712)) { b = CodecKind.Kind11; return true; } if (a == StringTable5.Lookup(-844911691)) { b = CodecKind.Kind12; return true; } if (a == StringTable5.Lookup(-844911686)) { b = CodecKind.Kind13; return true; } if (a == StringTable5.Lookup(-844909489)) { b = CodecKind.Kind14; return true; } } b = CodecKind.Kind0; return false; }
    /// <summary>
    /// Lowercases the input and compares it against a separate set of lookup keys from
    /// TryParseName. A failed match likewise returns false with Kind0.
    /// </summary>
    public static bool TryParseNameIgnoreCase(string a, out CodecKind b) { string c = a.ToLower(); if (c != null) { if (c == StringTable5.Lookup(-844748990)) { b = CodecKind.Kind0; return true; } if (c == StringTable5.Lookup(-844749124)) { b = CodecKind.Kind1; return true; } if (c == StringTable5.Lookup(-844909487)) { b = CodecKind.Kind2; return true; } if (c == StringTable5.Lookup(-844749129)) { b = CodecKind.Kind3; return true; } if (c == StringTable5.Lookup(-844749156)) { b = CodecKind.Kind4; return true; } if (c == StringTable5.Lookup(-844909447)) { b = CodecKind.Kind5; return true; } if (c == StringTable5.Lookup(-844909554)) { b = CodecKind.Kind6; return true; } if (c == StringTable5.Lookup(-844909465)) { b = CodecKind.Kind7; return true; } if (c == StringTable5.Lookup(-844909459)) { b = CodecKind.Kind8; return true; } if (c == StringTable5.Lookup(-844909544)) { b = CodecKind.Kind9; return true; } if (c == StringTable5.Lookup(-844909453)) { b = CodecKind.Kind10; return true; } if (c == StringTable5.Lookup(-844909549)) { b = CodecKind.Kind11; return true; } if (c == StringTable5.Lookup(-844909523)) { b = CodecKind.Kind12; return true; } if (c == StringTable5.Lookup(-844749150)) { b = CodecKind.Kind13; return true; } if (c == StringTable5.Lookup(-844914972)) { b = CodecKind.Kind14; return true; } } b = CodecKind.Kind0; return false; }
}

internal sealed class RunLengthEncoder3
{
    private int count;
    private byte [] data;
    private Int16 [] shortValues;
    internal int GetCount() { return count; }
    internal void SetCount(int a) { count = a; }
    internal byte [] GetData() { return data; }
    internal void SetData(byte [] a) { data = a; }
    internal Int16 [] GetShortValues() { return shortValues; }
    internal void SetShortValues(Int16 [] a) { shortValues = a; }
    /// <summary>
    /// Splits the first GetCount() bytes of the data into runs of equal values and writes pairs
    /// from index 0. It returns the number of pairs written, and the array must have room for them.
    /// The previous nonzero value starts at 8 and is updated only after nonzero runs, so a run of
    /// zeros does not reset it.
    /// </summary>
    public int Encode(BytePair [] a, int b) { int c, d, e, f, g; int h = GetCount(); int i = 8; d = 0; e = 0; while (d < h) { g = GetData() [d]; c = d + 1; while (c < h && GetData() [c] == g) { c++; } f = c - d; if (g == 0) { e = EncodeZeros(f, a, e); } else { e = EncodeRepeat(f, a, e, g, i); i = g; } d = d + f; } return e; }
    /// <summary>
    /// If the value differs from the previous one, it is first written once as a literal. The
    /// remaining repeats are then coded as follows: fewer than 3 become more literals, 3–6 become
    /// symbol 16 with extra a-3, and 7 or more use 16/3, which covers 6 repeats, and loop again.
    /// For example, value 5 run 10 after value 8 gives literal 5, then 16/3, then 16/0.
    /// </summary>
    private int EncodeRepeat(int a, BytePair [] b, int c, int d, int e) { if (d != e) { b[c].SetFirstByte((byte)d); b[c].SetSecondByte(0); c++; a--; } while (a >= 1) { if (a < 3) { for (int f = 0; f < a; f++) { b[c].SetFirstByte((byte)d); b[c].SetSecondByte(0); c++; } break; } if (a < 7) { b[c].SetFirstByte(16); b[c].SetSecondByte((byte)(a - 3)); c++; break; } b[c].SetFirstByte(16); b[c].SetSecondByte(3); c++; a -= 6; } return c; }
    /// <summary>
    /// Runs of 1–2 zeros become literal zeros. Runs of 3–10 become symbol 17 with extra a-3, and
    /// 11–138 become symbol 18 with extra a-11. Longer runs emit 18/127, covering 138 zeros, and
    /// repeat. For example, 150 zeros give 18/127 then 18/1.
    /// </summary>
    private int EncodeZeros(int a, BytePair [] b, int c) { for (; a >= 1; a -= 138) { if (a < 3) { for (int d = 0; d < a; d++) { b[c].SetFirstByte(0); b[c].SetSecondByte(0); c++; } break; } if (a < 11) { b[c].SetFirstByte(17); b[c].SetSecondByte((byte)(a - 3)); c++; break; } if (a < 139) { b[c].SetFirstByte(18); b[c].SetSecondByte((byte)(a - 11)); c++; break; } b[c].SetFirstByte(18); b[c].SetSecondByte(127); c++; } return c; }
}

internal sealed class IntListNode
{
    private int value;
    private IntListNode next;
    public IntListNode(int a, IntListNode b) { SetValue(a); SetNext(b); }
    internal int GetValue() { return value; }
    private void SetValue(int a) { value = a; }
    internal IntListNode GetNext() { return next; }
    private void SetNext(IntListNode a) { next = a; }
    /// <summary>
    /// Builds a new list by prepending each value in turn, leaving this list untouched. For
    /// example, 1→2→3 yields a new 3→2→1, and a single node yields a copy of itself.
    /// </summary>
    public IntListNode Reverse() { IntListNode a = new IntListNode(GetValue(), null); IntListNode b = GetNext(); while (b != null) { a = new IntListNode(b.GetValue(), a); b = b.GetNext(); } return a; }
}

internal sealed class ErrorDescriptor
{
    private string message;
    private TokenKind3 category;
    private int code;
    private static object syncRoot;
    private static Dictionary<int, string> knownMessages;
    private static Dictionary<int, string> fallbackMessages;
    /// <summary>
    /// Fills the known-message table with twelve fixed codes when the type is first used.
    /// </summary>
    static ErrorDescriptor() { syncRoot = new object(); knownMessages = new Dictionary<int, string>(); fallbackMessages = new Dictionary<int, string>(); if (fallbackMessages.Count > 0) { return; } lock (syncRoot) { if (fallbackMessages.Count > 0) { return; } knownMessages.Add(6, StringTable5.Lookup(-843645042)); knownMessages.Add(11, StringTable5.Lookup(-843642594)); knownMessages.Add(12, StringTable5.Lookup(-843644944)); knownMessages.Add(14, StringTable5.Lookup(-843642577)); knownMessages.Add(15, StringTable5.Lookup(-843642564)); knownMessages.Add(17, StringTable5.Lookup(-843642421)); knownMessages.Add(31, StringTable5.Lookup(-843642407)); knownMessages.Add(33, StringTable5.Lookup(-843642379)); knownMessages.Add(38, StringTable5.Lookup(-843642482)); knownMessages.Add(121, StringTable5.Lookup(-843646933)); knownMessages.Add(122, StringTable5.Lookup(-843646948)); knownMessages.Add(123, StringTable5.Lookup(-843646744)); } }
    internal ErrorDescriptor(string a, TokenKind3 b, int c) { message = a; category = b; code = c; }
    internal string GetMessage() { return message; }
    internal TokenKind3 GetCategory() { return category; }
    internal int GetCode() { return code; }
    /// <summary>
    /// Returns the live shared dictionary, so any change made through it affects TryGetMessage for
    /// every caller.
    /// </summary>
    internal static Dictionary<int, string> GetKnownMessages() { return knownMessages; }
    /// <summary>
    /// Returns false, with a null message, for any code outside the twelve registered in the static
    /// constructor.
    /// </summary>
    internal static bool TryGetMessage(int a, out string b) { return knownMessages.TryGetValue(a, out b); }
    internal static bool TryGetFallbackMessage(int a, out string b) { return fallbackMessages.TryGetValue(a, out b); }
}
