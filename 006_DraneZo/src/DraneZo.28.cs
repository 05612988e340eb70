internal sealed partial class CompositeKey6 : ICounter4, System.IEquatable<CompositeKey6> {
	/// <summary>
	/// The discriminator: it is compared first in Equals and mixed into both ComputeHash and
	/// GetHashCode.
	/// </summary>
	private readonly CompositeKey6.KeyPart part;

	/// <summary>
	/// The constructor stores the caller's array reference rather than a copy, so later writes to
	/// that array change this key's equality and hashes.
	/// </summary>
	private readonly CssValue[] items;

	public CompositeKey6(CompositeKey6.KeyPart keyPart, CssValue[] values) {
		part = keyPart;
		items = values;
	}

	internal CompositeKey6.KeyPart GetPart() {
		return part;
	}

	internal CssValue[] GetItems() {
		return items;
	}

	/// <summary>
	/// Starts from (391 + part) * 23 and adds HashCombiner2's sequence hash of items. For example,
	/// part 2 gives 393 * 23 = 9039 before the items are added. This is a separate formula from
	/// GetHashCode, so the two methods give different numbers for the same key.
	/// </summary>
	public int ComputeHash() {
		int hash = (391 + (int)part) * 23;
		return hash + HashCombiner2.GetSequenceHash(items);
	}

	/// <summary>
	/// A null argument gives false and the same instance gives true. Otherwise the parts must match
	/// and the items must be equal element by element through each CssValue's Equals, in order. A
	/// null items array on either side makes Enumerable.SequenceEqual throw ArgumentNullException.
	/// </summary>
	public bool Equals(CompositeKey6 other) {
		if (other == null) {
			return false;
		}
		if (object.ReferenceEquals(this, other)) {
			return true;
		}
		return part == other.part && System.Linq.Enumerable.SequenceEqual(items, other.items);
	}

	/// <summary>
	/// An argument of another type becomes null through the as cast, so it reaches the typed
	/// overload's null check and returns false.
	/// </summary>
	public override bool Equals(object other) {
		if (other == null) {
			return false;
		}
		return Equals(other as CompositeKey6);
	}

	/// <summary>
	/// Folds the items as itemsHash * 31 + element hash, with a null element counting as 0, then
	/// XORs the result with part * 397. For example, part 1 with element hashes 5 and 7 gives
	/// itemsHash 162, and 397 ^ 162 = 303. A null array hashes the same as an empty one.
	/// </summary>
	public override int GetHashCode() {
		int partHash = (int)part * 397;
		int itemsHash = 0;
		if (items != null) {
			foreach (CssValue item in items) {
				itemsHash = itemsHash * 31 + (item != null ? item.GetHashCode() : 0);
			}
		}
		return partHash ^ itemsHash;
	}
}
internal sealed class RopAttributeHandler : GraphicsObjectBase {
	private NodeBinding2 node;

	/// <summary>
	/// Accepting a graphics context has no effect for this object.
	/// </summary>
	public override void Accept(IGraphicsContext3 context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey() {
		// The key is the hex rendering of 123, the same constant that Write emits after the
		// attribute.
		return GraphicsObjectBase.ToHexString(123);
	}

	public override void Write(CompactBinaryWriter writer) {
		// Writes the stored binding through the shared attribute writer first, then the single
		// byte 123.
		GraphicsObjectBase.WriteAttribute(node, writer);
		writer.WriteByte(123);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding) {
		// Only a binding whose link is PclParameter.Rop3 is kept. Any other binding is ignored,
		// and the node held before stays in place.
		if (binding.GetLink() == PclParameter.Rop3) {
			node = binding;
		}
	}

	public NodeBinding2 GetNode() {
		return node;
	}

	/// <summary>
	/// Unlike ApplyAttribute, this stores any binding, including one without the Rop3 link.
	/// </summary>
	public void SetNode(NodeBinding2 binding) {
		node = binding;
	}
}
internal sealed class CountLabel : ModelBase {
	/// <summary>
	/// Sets the name and target fields inherited from ModelBase.
	/// </summary>
	public CountLabel(string labelName, ReportElement element) {
		name = labelName;
		target = element;
	}

	public override void Update() {
		// The length is parsed from this label itself, and value holds its decimal text.
		int length = UnitParser.ParseLength(this);
		value = length.ToString();
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}
}
internal sealed class InHeadTagState : RuleBase {
	/// <summary>
	/// Returns true once the token has been handled in this mode. It returns false when the token
	/// is dropped after a parse error. Tokens that need a head element first go through IsAllowed.
	/// </summary>
	public override bool Matches(HtmlToken token, HtmlTreeBuilder builder) {
		// Whitespace character tokens are skipped without inserting anything.
		if (token.GetTokenKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)token).IsWhitespace()) {
			return true;
		}
		if (token.GetTokenKind() == DomTokenKind.Comment) {
			// A comment token is inserted through InsertCharacter and then falls through to return
			// true.
			builder.InsertCharacter((HtmlToken.CommentToken)token);
		}
		else {
			if (token.GetTokenKind() == DomTokenKind.Doctype) {
				// A doctype token here is reported and dropped.
				builder.RaiseParseError(this);
				return false;
			}
			if (token.GetTokenKind() == DomTokenKind.StartTag) {
				// The tag name of the start tag is read through the EndTagToken2 cast, using the
				// builder's name table.
				NullableText tagName = ((HtmlToken.EndTagToken2)token).GetTagName(builder.nameTable);
				if (Config2.ActionKeys.ActionKey001.Equals(tagName)) {
					// This tag is handed to RuleInstance07 unchanged, and its result is returned.
					return RuleBase.RuleInstance07.Matches(token, builder);
				}
				if (Config2.ActionKeys.ActionKey002.Equals(tagName)) {
					// An explicit ActionKey002 start tag becomes the head element and moves the
					// builder to RuleInstance04. It then reaches the final return true.
					Element6 el = builder.InsertElement((HtmlToken.StartTagToken)token);
					builder.SetHeadElement(el);
					builder.SetInsertionMode(RuleBase.RuleInstance04);
				}
				else {
					return IsAllowed(token, builder);
				}
			}
			else if (token.GetTokenKind() == DomTokenKind.EndTag) {
				NullableText tagName = ((HtmlToken.EndTagToken2)token).GetTagName(builder.nameTable);
				// These four end tags are reprocessed after an implied head element is created.
				// Any other end tag is reported and ignored.
				if (Config2.ActionKeys.ActionKey002.Equals(tagName) || Config2.ActionKeys.ActionKey008.Equals(tagName) || Config2.ActionKeys.ActionKey001.Equals(tagName) || Config2.ActionKeys.ActionKey065.Equals(tagName)) {
					return IsAllowed(token, builder);
				}
				builder.RaiseParseError(this);
				return false;
			}
			else {
				// Any other token kind also gets an implied head element and is then reprocessed.
				return IsAllowed(token, builder);
			}
		}
		return true;
	}

	/// <summary>
	/// Creates an ActionKey002 element with no source token, records it as the head, and switches
	/// the mode. It then runs the same token through the builder again and returns that result. The
	/// mode is set before ProcessToken so the reprocessed token is seen with RuleInstance04 already
	/// in place.
	/// </summary>
	public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder) {
		Element6 el = builder.InsertElementForTag(Config2.ActionKeys.ActionKey002);
		builder.SetHeadElement(el);
		builder.SetInsertionMode(RuleBase.RuleInstance04);
		return builder.ProcessToken(token);
	}
}
internal sealed class ModuleHeader {
	private uint leadingId;

	private uint trailingId;

	private SplitWord format;

	private KindCode kind;

	/// <summary>
	/// Built from exactly the 10 raw bytes taken during Read. This can be fewer if the stream ends
	/// early, because ReadBytes does not throw on a short read.
	/// </summary>
	private ByteReader3 fingerprint;

	private StatusCode status;

	private bool isEnabled;

	private FlagSet6 flags;

	private TagCode tag;

	private uint reserved;

	private KindCode secondaryKind;

	private string secondaryName;

	private uint secondaryOffset;

	private uint secondaryChecksum;

	private string version;

	private string author;

	private string vendor;

	private uint timestamp;

	private string name;

	private string label;

	/// <summary>
	/// The setters below keep this at exactly 4 entries, pairBlock at 2 and nameBlock at 4.
	/// </summary>
	private uint[] keyBlock;

	private uint[] nameBlock;

	private uint[] pairBlock;

	/// <summary>
	/// A null reader yields a header with default values, to be filled through the setters.
	/// Otherwise the stream is parsed at once, and any format exception from Read escapes the
	/// constructor.
	/// </summary>
	internal ModuleHeader(System.IO.BinaryReader reader) {
		if (reader != null) {
			Read(reader);
		}
	}

	public uint GetLeadingId() {
		return leadingId;
	}

	public void SetLeadingId(uint value) {
		leadingId = value;
	}

	public uint GetTrailingId() {
		return trailingId;
	}

	public void SetTrailingId(uint value) {
		trailingId = value;
	}

	public SplitWord GetFormat() {
		return format;
	}

	public void SetFormat(SplitWord value) {
		format = value;
	}

	public KindCode GetKind() {
		return kind;
	}

	public void SetKind(KindCode value) {
		kind = value;
	}

	public ByteReader3 GetFingerprint() {
		return fingerprint;
	}

	public void SetFingerprint(ByteReader3 value) {
		fingerprint = value;
	}

	public StatusCode GetStatus() {
		return status;
	}

	public void SetStatus(StatusCode value) {
		status = value;
	}

	public bool GetIsEnabled() {
		return isEnabled;
	}

	public void SetIsEnabled(bool value) {
		isEnabled = value;
	}

	public FlagSet6 GetFlags() {
		return flags;
	}

	public void SetFlags(FlagSet6 value) {
		flags = value;
	}

	public TagCode GetTag() {
		return tag;
	}

	public void SetTag(TagCode value) {
		tag = value;
	}

	public uint[] GetKeyBlock() {
		return keyBlock;
	}

	/// <summary>
	/// Rejects null with ArgumentNullException and any length other than 4 with ArgumentException.
	/// The array reference is stored as given.
	/// </summary>
	public void SetKeyBlock(uint[] value) {
		uint[] array = value;
		if (array == null) {
			throw new System.ArgumentNullException(StringDecoder2.GetString(1580592903));
		}
		uint[] array2 = (array.Length == 4) ? value : throw new System.ArgumentException(StringDecoder2.GetString(1580592920));
		keyBlock = array2;
	}

	public uint[] GetPairBlock() {
		return pairBlock;
	}

	/// <summary>
	/// Same checks as SetKeyBlock, but the required length is 2.
	/// </summary>
	public void SetPairBlock(uint[] value) {
		uint[] array = value;
		if (array == null) {
			throw new System.ArgumentNullException(StringDecoder2.GetString(1580592952));
		}
		uint[] array2 = (array.Length == 2) ? value : throw new System.ArgumentException(StringDecoder2.GetString(1580593101));
		pairBlock = array2;
	}

	public uint GetTimestamp() {
		return timestamp;
	}

	public void SetTimestamp(uint value) {
		timestamp = value;
	}

	public uint[] GetNameBlock() {
		return nameBlock;
	}

	/// <summary>
	/// Same checks as SetKeyBlock; the required length is 4.
	/// </summary>
	public void SetNameBlock(uint[] value) {
		uint[] array = value;
		if (array == null) {
			throw new System.ArgumentNullException(StringDecoder2.GetString(1580593133));
		}
		uint[] array2 = (array.Length == 4) ? value : throw new System.ArgumentException(StringDecoder2.GetString(1580592920));
		nameBlock = array2;
	}

	public string GetName() {
		return name;
	}

	public void SetName(string value) {
		name = value;
	}

	public string GetLabel() {
		return label;
	}

	public void SetLabel(string value) {
		label = value;
	}

	public string GetAuthor() {
		return author;
	}

	public void SetAuthor(string value) {
		author = value;
	}

	public string GetVendor() {
		return vendor;
	}

	public void SetVendor(string value) {
		vendor = value;
	}

	public string GetVersion() {
		return version;
	}

	public void SetVersion(string value) {
		version = value;
	}

	public uint GetSecondaryChecksum() {
		return secondaryChecksum;
	}

	public void SetSecondaryChecksum(uint value) {
		secondaryChecksum = value;
	}

	public uint GetSecondaryOffset() {
		return secondaryOffset;
	}

	public void SetSecondaryOffset(uint value) {
		secondaryOffset = value;
	}

	public string GetSecondaryName() {
		return secondaryName;
	}

	public void SetSecondaryName(string value) {
		secondaryName = value;
	}

	public KindCode GetSecondaryKind() {
		return secondaryKind;
	}

	public void SetSecondaryKind(KindCode value) {
		secondaryKind = value;
	}

	public uint GetReserved() {
		return reserved;
	}

	public void SetReserved(uint value) {
		reserved = value;
	}

	/// <summary>
	/// Fields are read in a fixed order as little-endian values through BinaryReader. The fixed
	/// part is 34 bytes, then a 2-byte marker, then 44 bytes of blocks and timestamp. A truncated
	/// stream makes the ReadUInt16 and ReadUInt32 calls throw EndOfStreamException.
	/// </summary>
	internal void Read(System.IO.BinaryReader a) {
		if (a == null) {
			throw new System.ArgumentNullException(StringDecoder2.GetString(1580593126));
		}
		SetLeadingId(a.ReadUInt32());
		SetTrailingId(a.ReadUInt32());
		SetFormat((SplitWord)a.ReadUInt32());
		SetKind((KindCode)(int)a.ReadUInt32());
		SetFingerprint(new ByteReader3(a.ReadBytes(10)));
		SetStatus((StatusCode)(int)a.ReadByte());
		// Only the byte value 1 counts as enabled; every other value reads as false.
		SetIsEnabled(a.ReadByte() == 1);
		SetFlags((FlagSet6)(int)a.ReadUInt32());
		SetTag((TagCode)(int)a.ReadUInt16());
		// The stream must carry this exact 16-bit marker, or parsing stops here.
		if (a.ReadUInt16() != 20556) {
			throw new System.InvalidOperationException(StringDecoder2.GetString(1580593147));
		}
		SetKeyBlock(ReadUInt32Array(a, 4));
		SetPairBlock(ReadUInt32Array(a, 2));
		SetTimestamp(a.ReadUInt32());
		SetNameBlock(ReadUInt32Array(a, 4));
		// Each string that follows is preceded by a 16-bit zero and then its own byte-length
		// prefix. A nonzero word at any of these points aborts the read.
		if (a.ReadUInt16() != 0) {
			throw new System.InvalidOperationException(StringDecoder2.GetString(1580593073));
		}
		SetName(ReadUnicodeString(a));
		if (a.ReadUInt16() != 0) {
			throw new System.InvalidOperationException(StringDecoder2.GetString(1580592765));
		}
		SetLabel(ReadUnicodeString(a));
		if (a.ReadUInt16() != 0) {
			throw new System.InvalidOperationException(StringDecoder2.GetString(1580592681));
		}
		SetAuthor(ReadUnicodeString(a));
		if (a.ReadUInt16() != 0) {
			throw new System.InvalidOperationException(StringDecoder2.GetString(1580592853));
		}
		SetVendor(ReadUnicodeString(a));
		// Version data exists only when the format's High part is 2. Otherwise version and every
		// secondary field keep their defaults.
		if (GetFormat().High == 2) {
			if (a.ReadUInt16() != 0) {
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580592769));
			}
			ushort count = a.ReadUInt16();
			// The raw version bytes are kept so the checksum below is computed over the bytes as
			// stored, not over the decoded string.
			byte[] array = a.ReadBytes((int)count);
			SetVersion(ReadUnicodeString(array));
			// The secondary block is present only when Low is also 2, and it opens with a checksum
			// of the version bytes.
			if (GetFormat().Low == 2) {
				SetSecondaryChecksum(a.ReadUInt32());
				if (GetSecondaryChecksum() != ComputeChecksum(array)) {
					throw new System.InvalidOperationException(StringDecoder2.GetString(1580591437));
				}
				SetSecondaryOffset(a.ReadUInt32());
				if (a.ReadUInt16() != 0) {
					throw new System.InvalidOperationException(StringDecoder2.GetString(1580591373));
				}
				SetSecondaryName(ReadUnicodeString(a));
				SetSecondaryKind((KindCode)(int)a.ReadUInt32());
				SetReserved(a.ReadUInt32());
			}
		}
	}

	/// <summary>
	/// Adds up the bytes as unsigned values, then XORs the sum with 0x50475342. For example, bytes
	/// {1,2,3} sum to 6, and the result is 0x50475344.
	/// </summary>
	private static uint ComputeChecksum(byte[] a) {
		uint num = 0u;
		{
			for (int i = 0; i < a.Length; i++) {
				num += a[i];
			}
			return num ^ 0x50475342u;
		}
	}

	/// <summary>
	/// Decodes the bytes as UTF-16 little-endian and removes at most one trailing NUL character.
	/// </summary>
	private static string ReadUnicodeString(byte[] a) {
		string text = System.Text.Encoding.Unicode.GetString(a);
		if (text.Length > 0 && text[text.Length - 1] == '\0') {
			text = text.Substring(0, text.Length - 1);
		}
		return text;
	}

	private string ReadUnicodeString(System.IO.BinaryReader a) {
		// The prefix counts bytes, not characters. For example, a count of 10 gives 5 UTF-16
		// units, one of which may be a trailing NUL that gets removed.
		ushort count = a.ReadUInt16();
		byte[] data = a.ReadBytes((int)count);
		return ReadUnicodeString(data);
	}

	private static uint[] ReadUInt32Array(System.IO.BinaryReader a, int b) {
		uint[] array = new uint[b];
		for (int i = 0; i < b; i++) {
			array[i] = a.ReadUInt32();
		}
		return array;
	}
}
internal sealed class ToDoubleFunction : PathElement {
	public override int GetSize() {
		return 1;
	}

	public override IMeasurable2 GetEntries() {
		return new ToDoubleFunction.FunctionDescriptor();
	}

	public override Value2 Evaluate(Value2[] arguments, ScopeContext context) {
		// Only the first argument is read. A null value is rejected before the context is
		// examined.
		object value = arguments[0].GetValue();
		if (value == null) {
			throw new LabelledItem(StringDecoder2.GetString(1579522106));
		}
		ParseContext source = context.GetSource();
		// The declared type's name must equal one specific decoded name, or evaluation fails.
		if (!StringDecoder2.GetString(1579522295).Equals(source.GetDeclaredType().GetName())) {
			throw new LabelledItem(StringDecoder2.GetString(1579522205));
		}
		// The source expression is cast to AssignNode, so any other node type throws
		// InvalidCastException. A compound assignment is rejected with LabelledItem.
		if (((AssignNode)source.GetExpression()).IsCompound()) {
			throw new LabelledItem(StringDecoder2.GetString(1579522925));
		}
		return new ScaledMetric(System.Convert.ToDouble(value), context.GetCursor());
	}

	/// <summary>
	/// Returns the same constants whatever argument it is given: a measure of 0, a ratio of 1.0 and
	/// a width of 0.
	/// </summary>
	private sealed class FunctionDescriptor : IMeasurable2 {
		public int Measure(Argument2 argument) {
			return 0;
		}

		public double GetRatio() {
			return 1.0;
		}

		public int GetWidth() {
			return 0;
		}
	}
}
/// <summary>
/// A plain holder with no validation. CustomerId and Customer are set independently, so nothing
/// here keeps the id and the object consistent.
/// </summary>
internal sealed class Subscription2 {
	private long id;

	private long? identityUserId;

	private System.Guid? identityUserFriendlyId;

	private bool isPaid;

	private long? customerId;

	private ProductInfo paymentPlan;

	private UserRegistration customer;

	public long Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}

	public long? IdentityUserId {
		get {
			return identityUserId;
		}
		set {
			identityUserId = value;
		}
	}

	public System.Guid? IdentityUserFriendlyId {
		get {
			return identityUserFriendlyId;
		}
		set {
			identityUserFriendlyId = value;
		}
	}

	public bool IsPaid {
		get {
			return isPaid;
		}
		set {
			isPaid = value;
		}
	}

	public long? CustomerId {
		get {
			return customerId;
		}
		set {
			customerId = value;
		}
	}

	public ProductInfo PaymentPlan {
		get {
			return paymentPlan;
		}
		set {
			paymentPlan = value;
		}
	}

	public UserRegistration Customer {
		get {
			return customer;
		}
		set {
			customer = value;
		}
	}
}
