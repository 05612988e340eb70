/*
 * Holds several independent helpers: a streaming JSON text writer, a scope that forwards variable
 * access to an Evaluator store, a placeholder expression, member binders that list the names
 * exposed for various object types, and pixel converters between byte layouts. The JSON writer
 * keeps two parallel stacks, one of open container kinds and one of item counts per container,
 * plus at most one pending property name; every value goes through one token routine that checks
 * context, writes separators and indentation, and updates the counts. Binders register names in
 * RegisterMappings or RegisterMembers and report their target type from a field set once in a
 * static constructor. The converters each turn a source buffer or set of planes into a packed
 * target buffer one pixel at a time.
 */
using System;
using System.IO;
internal sealed partial class JsonValueWriter : JsonWriterBase {
	/// <summary>
	/// The writer argument is required. The two stacks start with room for 8 levels and grow as
	/// needed; they are always pushed and popped together, so both hold one entry per open
	/// container.
	/// </summary>
	public JsonValueWriter(System.IO.TextWriter writer, string indent) {
		this.dbuc = writer ?? Guards.acye<System.IO.TextWriter>(new System.ArgumentNullException("writer"));
		this.dbud = indent;
		this.dbuf = new JsonValueWriter.ValueStack<int>(8);
		this.dbue = new JsonValueWriter.ValueStack<JsonValueWriter.ContainerKind>(8);
	}
	/// <summary>
	/// Number of open containers; 0 means no array or object has been started, or all have been
	/// closed.
	/// </summary>
	public int ScopeDepth() {
		return this.dbue.Count();
	}
	public override void WriteStartObject() {
		this.StartContainer(JsonValueWriter.ContainerKind.Object);
	}
	public override void WriteEndObject() {
		this.EndContainer();
	}
	public override void WriteStartArray() {
		this.StartContainer(JsonValueWriter.ContainerKind.Array);
	}
	public override void WriteEndArray() {
		this.EndContainer();
	}
	/// <summary>
	/// The name is only stored here, not written; the next value token writes it and clears it, so
	/// a second name before a value, or a name outside an object, throws.
	/// </summary>
	public override void WritePropertyName(string name) {
		if (name == null) throw new System.ArgumentNullException("name");
		if (this.ScopeDepth() == 0 || this.dbue.Peek() != JsonValueWriter.ContainerKind.Object) throw new System.InvalidOperationException("Name can only be written in an object context, directly before the value.");
		if (this.dbug != null) throw new System.InvalidOperationException("Dangling name: " + this.dbug);
		this.dbug = name;
	}
	public override void WriteString(string value) {
		// A null string is written as the JSON literal null rather than as an empty quoted string.
		if (value == null) {
			this.WriteNull();
			return;
		}
		this.WriteToken(value, JsonValueWriter.TokenKind.String);
	}
	public override void WriteNull() {
		this.WriteToken("null", JsonValueWriter.TokenKind.Literal);
	}
	public override void WriteBoolean(bool value) {
		this.WriteToken(value ? "true" : "false", JsonValueWriter.TokenKind.Literal);
	}
	public void WriteNumber(int value) {
		this.WriteToken(value.ToString(System.Globalization.CultureInfo.InvariantCulture), JsonValueWriter.TokenKind.Literal);
	}
	public override void WriteNumber(long value) {
		this.WriteToken(value.ToString(System.Globalization.CultureInfo.InvariantCulture), JsonValueWriter.TokenKind.Literal);
	}
	public override void WriteNumber(double value) {
		// JSON has no literal for NaN or infinities, so these are rejected before anything is
		// written.
		if (System.Double.IsNaN(value) || System.Double.IsInfinity(value)) throw new System.ArgumentOutOfRangeException("value", value, null);
		this.WriteToken(value.ToString(System.Globalization.CultureInfo.InvariantCulture), JsonValueWriter.TokenKind.Literal);
	}
	/// <summary>
	/// A null or empty indent string selects compact output: no newlines, no indentation, and ":"
	/// instead of " : " after names.
	/// </summary>
	private bool IsIndenting() {
		return !System.String.IsNullOrEmpty(this.dbud);
	}
	private void WriteNewLine() {
		if (this.IsIndenting()) this.dbuc.WriteLine();
	}
	private void WriteIndent() {
		this.WriteIndent((int?)null);
	}
	/// <summary>
	/// Without a level, indents to the current depth, i.e. one indent string per open container;
	/// EndContainer passes depth minus one so a closing bracket lines up with the line that opened
	/// it.
	/// </summary>
	private void WriteIndent(int? level) {
		if (!this.IsIndenting()) return;
		int count = level.HasValue ? level.Value : this.ScopeDepth();
		for (int index = 0; index < count; index++) this.dbuc.Write(this.dbud);
	}
	/// <summary>
	/// The bracket goes through WriteToken before the push, so any comma, newline, pending name and
	/// item count apply to the parent container. Container starts are not Literal tokens, so they
	/// may open at depth 0.
	/// </summary>
	private void StartContainer(JsonValueWriter.ContainerKind kind) {
		this.WriteToken(kind == JsonValueWriter.ContainerKind.Array ? "[" : "{", JsonValueWriter.TokenKind.ContainerStart);
		this.dbuf.Push(0);
		this.dbue.Push(kind);
	}
	private void EndContainer() {
		if (this.ScopeDepth() == 0) throw new System.InvalidOperationException("Context stack is empty.");
		if (this.dbug != null) throw new System.InvalidOperationException("Dangling name: " + this.dbug);
		// A container with no items closes right after its opening bracket ("{}" or "[]");
		// otherwise the bracket goes on its own line. Example with indent of two spaces:
		// StartObject, name "a", number 1, EndObject gives "{", newline, two spaces, "\"a\" : 1",
		// newline, "}".
		if (this.dbuf.Peek() > 0) {
			this.WriteNewLine();
			this.WriteIndent(this.ScopeDepth() - 1);
		}
		this.dbuc.Write(this.dbue.Pop() == JsonValueWriter.ContainerKind.Array ? "]" : "}");
		this.dbuf.Pop();
	}
	private void WriteToken(string text, JsonValueWriter.TokenKind kind) {
		// Only Literal tokens (null, booleans, numbers) are refused at depth 0.
		if (this.ScopeDepth() == 0 && kind == JsonValueWriter.TokenKind.Literal) throw new System.InvalidOperationException("Cannot write a value outside of an array");
		System.IO.TextWriter textWriter = this.dbuc;
		if (this.ScopeDepth() > 0) {
			if (this.dbue.Peek() == JsonValueWriter.ContainerKind.Object && this.dbug == null) throw new System.InvalidOperationException("An item in an object must be preceded by a name.");
			// Every item after the first in a container is preceded by a comma; the count on top
			// of the stack tells whether this is the first.
			if (this.dbuf.Peek() > 0) textWriter.Write(',');
			this.WriteNewLine();
		}
		// The pending name is cleared before writing so the next token needs a new name; in an
		// object the name line carries the indentation, which is why only array items get an
		// indent below.
		string pendingName = this.dbug;
		this.dbug = null;
		if (pendingName != null) {
			this.WriteIndent();
			JsonValueWriter.WriteQuoted(pendingName, textWriter);
			textWriter.Write(this.IsIndenting() ? " : " : ":");
		}
		if (this.ScopeDepth() > 0 && this.dbue.Peek() == JsonValueWriter.ContainerKind.Array) this.WriteIndent();
		if (kind == JsonValueWriter.TokenKind.String) JsonValueWriter.WriteQuoted(text, textWriter);
		else textWriter.Write(text);
		// Counting happens after the token is written; a container start is counted in its parent
		// here, before its own count of 0 is pushed.
		if (this.ScopeDepth() > 0) {
			JsonValueWriter.ValueStack<int> counts = this.dbuf;
			counts.ReplaceTop(counts.Peek() + 1);
		}
	}
	private static void WriteQuoted(string text, System.IO.TextWriter writer) {
		int length = (text ?? System.String.Empty).Length;
		writer.Write('\"');
		for (int index = 0; index < length; index++) {
			char current = text[index];
			switch (current) {
			case '\b':
				writer.Write("\\b");
				break;
			case '\t':
				writer.Write("\\t");
				break;
			case '\n':
				writer.Write("\\n");
				break;
			case '\f':
				writer.Write("\\f");
				break;
			case '\r':
				writer.Write("\\r");
				break;
			default:
				if (current == '\"' || current == '\\') {
					writer.Write('\\');
					writer.Write(current);
				}
				else if (current < (char)32) {
					writer.Write("\\u");
					writer.Write(((int)current).ToString("x4", System.Globalization.CultureInfo.InvariantCulture));
				}
				else writer.Write(current);
				break;
			}
		}
		writer.Write('\"');
	}
	private sealed partial class ValueStack<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable {
		/// <summary>
		/// Array-backed stack whose top is the element at Count() - 1.
		/// </summary>
		public ValueStack(int capacity) {
			this.dbux = new T[capacity];
			this.SetCount(0);
		}
		private int Capacity() {
			if (this.dbux == null) return 0;
			return this.dbux.Length;
		}
		public int Count() {
			return this.dbuy;
		}
		private void SetCount(int count) {
			this.dbuy = count;
		}
		public T Peek() {
			if (this.Count() <= 0) throw new System.InvalidOperationException();
			return this.dbux[this.Count() - 1];
		}
		public void ReplaceTop(T item) {
			if (this.Count() <= 0) throw new System.InvalidOperationException();
			this.dbux[this.Count() - 1] = item;
		}
		/// <summary>
		/// Copies the live elements into a new list, so enumeration runs from bottom to top (push
		/// order) and is not affected by later pushes or pops.
		/// </summary>
		public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
			System.Collections.Generic.List<T> items = new System.Collections.Generic.List<T>();
			for (int index = 0; index < this.Count(); index = index + 1) items.Add(this.dbux[index]);
			return items.GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}
		public void Push(T item) {
			int capacity = this.Capacity();
			// Growth doubles the array, with a minimum of 4: capacity 8 becomes 16, capacity 0
			// becomes 4.
			if (this.Count() == capacity) System.Array.Resize(ref this.dbux, System.Math.Max(capacity * 2, 4));
			this.dbux[this.Count()] = item;
			int count = this.Count();
			this.SetCount(count + 1);
		}
		public T Pop() {
			if (this.Count() == 0) throw new System.InvalidOperationException();
			T top = this.Peek();
			// The vacated slot is reset to default so the array holds no reference to a popped
			// item.
			this.ReplaceTop(default(T));
			this.SetCount(this.Count() - 1);
			return top;
		}
	}
}
internal sealed partial class StoreBackedScope : CacheBase {
	/// <summary>
	/// Every lookup, write and removal is forwarded to the store dcfr; exposeStore only decides
	/// whether GetStore hands that store out.
	/// </summary>
	public StoreBackedScope(ExpressionContext context, Evaluator store, bool exposeStore) : base(context) {
		this.dcfr = store;
		this.dcfs = exposeStore;
	}
	public override bool ContainsKey(string name) {
		return this.dcfr.cdfq(name);
	}
	/// <summary>
	/// The slot carries no data: a fresh empty CacheSlot is returned either way, and GetEntry
	/// ignores it and looks the name up again.
	/// </summary>
	internal override bool TryGetEntry(string name, bool reportMissing, out CacheSlot slot) {
		if (this.dcfr.cdfq(name)) {
			slot = new CacheSlot();
			return true;
		}
		slot = new CacheSlot();
		return false;
	}
	internal override DataValue GetEntry(string name, bool reportMissing, CacheSlot slot) {
		return this.GetValue(name, reportMissing);
	}
	public override void SetEntry(string name, DataValue value, bool isConstant) {
		// Constants are stored with ReadOnlyVariable flags, everything else with Variable.
		ValueEntry entry = isConstant ? new ValueEntry(value, ValueFlags.ReadOnlyVariable) : new ValueEntry(value, ValueFlags.Variable);
		dcfr.agxf(name, entry);
	}
	public override void AssignEntry(string name, DataValue value, bool flag) {
		this.dcfr.amra(name, value, flag);
	}
	public override DataValue GetValue(string name, bool reportMissing) {
		ValueEntry entry = dcfr.cdfn(name);
		// A missing name is recognised by reference identity with the sentinel entry
		// ValueEntry.bvsi; it is reported only when reportMissing is set, and the sentinel is
		// still passed to cdfm to produce the result.
		if (reportMissing) if ((object)entry == (object)ValueEntry.bvsi) Diagnostics.eslf(fjxk, name);
		return Evaluator.cdfm(entry, this);
	}
	public override bool RemoveEntry(string name) {
		return this.dcfr.amrb(name, false);
	}
	public override DataValue GetStore() {
		// When the store is not exposed, DataValue.dncn is returned in its place.
		if (!this.dcfs) return DataValue.dncn;
		return this.dcfr;
	}
	public override string[] GetKeys() {
		if (dcfr != null) return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(dcfr.agxe(), entry => entry.Key));
		return EmptyArray.ezmz<string>();
	}
	public override bool Equals(DataValue other) {
		// Equality is reference identity with the backing store, not a comparison of contents.
		return (object)this.dcfr == (object)other;
	}
	internal override void Reset() {
	}
}
internal sealed partial class PlaceholderExpression : ExpressionBase {
	/// <summary>
	/// Stores a label and an ordinal; the base receives a null document. Evaluating this expression
	/// always throws, and Accept does nothing, so visitors pass over it without visiting anything.
	/// </summary>
	internal PlaceholderExpression(string label, int ordinal, IBookmarkTarget target) : base((Document2)null, target) {
		this.dcnk = label;
		this.dcnj = ordinal;
	}
	internal int GetOrdinal() {
		return this.dcnj;
	}
	internal string GetLabel() {
		return this.dcnk;
	}
	internal override EvalResult Evaluate(bool flag, Document2 document, EvalResult previous, int depth = -1) {
		throw new System.NotSupportedException("Cannot inline an unresolved call.");
	}
	internal override void Accept(ExpressionVisitor visitor) {
	}
}
internal sealed partial class GrxMemberBinder : CodecDescriptorBase {
	/// <summary>
	/// The target type is cached once in a static field and returned by GetTargetType.
	/// RegisterMappings lists the property names exposed for GrxObject; the underlying type comes
	/// from MemberRegistry.aqxv.
	/// </summary>
	static GrxMemberBinder() {
		GrxMemberBinder.dcwb = typeof(GrxObject);
	}
	public override void RegisterMappings() {
		this.acje("glyphs", MappingKind.Property);
		this.acje("italicAngle", MappingKind.Property);
		this.acje("xHeight", MappingKind.Property);
		this.acje("capHeight", MappingKind.Property);
		this.acje("underlinePosition", MappingKind.Property);
		this.acje("underlineThickness", MappingKind.Property);
		this.acje("strikethoughPosition", MappingKind.Property);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType() {
		return GrxMemberBinder.dcwb;
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetUnderlyingType() {
		return MemberRegistry.aqxv;
	}
}
internal sealed partial class FhmMemberBinder : CodecDescriptorBase {
	/// <summary>
	/// Same pattern as the other font-metric binders, for FhmObject, with four properties including
	/// scale and unitsPerEm.
	/// </summary>
	static FhmMemberBinder() {
		FhmMemberBinder.dcwh = typeof(FhmObject);
	}
	public override void RegisterMappings() {
		this.acje("scale", MappingKind.Property);
		this.acje("unitsPerEm", MappingKind.Property);
		this.acje("xHeight", MappingKind.Property);
		this.acje("capHeight", MappingKind.Property);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType() {
		return FhmMemberBinder.dcwh;
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetUnderlyingType() {
		return MemberRegistry.aqxv;
	}
}
internal sealed class DelegatingConverter : PixelConverter2 {
	/// <summary>
	/// Conversion depends on ayme, so a null ayme stops here with an exception instead of at the
	/// call in Convert.
	/// </summary>
	protected override void EnsureConverterSet() {
		if (this.ayme != null) return;
		throw new System.ArgumentNullException("otsender");
	}
	protected override void Convert(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride) {
		// All work is handed to ayme.akcz together with aylv and ayln; targetStride is not passed
		// on.
		this.ayme.akcz(this.aylv, source, sourceOffset, sourceCount, width, height, this.ayln, target, targetOffset);
	}
}
internal sealed class TableColorConverter : ColorLookupBase {
	/// <summary>
	/// Converts interleaved three-byte pixels (luma then two colour-difference bytes) into
	/// three-byte blue, green, red output using lookup tables. Each channel is the clamp table read
	/// at tableOffset plus luma plus a per-channel offset from the difference tables. The loop
	/// walks the whole source array from index 0 and writes the target from index 0.
	/// </summary>
	protected override void Convert(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex = 0;
		int index;
		byte[] clampTable;
		int baseIndex;
		byte blueDiff;
		byte redDiff;
		int tableOffset = ColorTable.blxl();
		clampTable = ColorTable.blxn();
		int[] redFromCr = ColorLookupBase.csrj;
		int[] greenFromCb = ColorLookupBase.csrh;
		int[] greenFromCr = ColorLookupBase.csri;
		int[] blueFromCb = ColorLookupBase.csrg;
		for (index = 0; index < source.Length; index = index + 3) {
			byte luma = source[index];
			blueDiff = source[index + 1];
			redDiff = source[index + 2];
			baseIndex = tableOffset + (int)luma;
			byte red = clampTable[baseIndex + redFromCr[(int)redDiff]];
			// Addition binds tighter than the shift, so the two green contributions are summed and
			// then shifted right 16 bits; those two tables therefore hold values scaled by 65536,
			// while the red and blue tables are used as plain offsets.
			byte green = clampTable[baseIndex + (greenFromCb[(int)blueDiff] + greenFromCr[(int)redDiff] >> 16)];
			byte blue = clampTable[baseIndex + blueFromCb[(int)blueDiff]];
			target[targetIndex++] = blue;
			target[targetIndex++] = green;
			target[targetIndex++] = red;
		}
	}
	/// <summary>
	/// Planar variant: luma and the two difference bytes come from planes 0, 1 and 2 at the same
	/// index, and output is packed blue, green, red starting at target index 0.
	/// </summary>
	protected override void Convert(Bounds2 bounds, byte[][] planes, int planeOffset, int width, int height, int rowCount, byte[] target, int targetOffset, int targetStride, int planeStride) {
		int index;
		int targetIndex = 0;
		byte[] clampTable;
		int row;
		int column;
		int baseIndex;
		byte blueDiff;
		byte redDiff;
		// After each row the index jumps by planeStride minus bounds.chyb(); e.g. a stride of 640
		// with chyb() of 100 skips 540 bytes, which lands on the starting column of the next row
		// when 100 columns were read.
		int rowSkip = planeStride - bounds.chyb();
		// Start position is planeOffset plus column bounds.chyf() plus row bounds.chyh() times the
		// plane stride.
		index = planeOffset + bounds.chyf() + bounds.chyh() * planeStride;
		int tableOffset = ColorTable.blxl();
		clampTable = ColorTable.blxn();
		byte[] lumaPlane = planes[0];
		byte[] blueDiffPlane = planes[1];
		byte[] redDiffPlane = planes[2];
		int[] redFromCr = ColorLookupBase.csrj;
		int[] greenFromCb = ColorLookupBase.csrh;
		int[] greenFromCr = ColorLookupBase.csri;
		int[] blueFromCb = ColorLookupBase.csrg;
		for (row = 0; row < rowCount; row = row + 1) {
			column = bounds.chyf();
			for (; column < bounds.chyj(); column = column + 1) {
				byte luma = lumaPlane[index];
				blueDiff = blueDiffPlane[index];
				redDiff = redDiffPlane[index];
				baseIndex = tableOffset + (int)luma;
				byte red = clampTable[baseIndex + redFromCr[(int)redDiff]];
				byte green = clampTable[baseIndex + (greenFromCb[(int)blueDiff] + greenFromCr[(int)redDiff] >> 16)];
				byte blue = clampTable[baseIndex + blueFromCb[(int)blueDiff]];
				target[targetIndex++] = blue;
				target[targetIndex++] = green;
				target[targetIndex++] = red;
				index = index + 1;
			}
			index = index + rowSkip;
		}
	}
}
internal sealed class RgbToBgraConverter : PixelConverter2 {
	/// <summary>
	/// Each source row starts at sourceOffset plus aylt bytes per row and each target row at row
	/// times targetStride plus targetOffset. Three source bytes are reversed and followed by an
	/// opaque alpha byte, e.g. 10, 20, 30 becomes 30, 20, 10, 255.
	/// </summary>
	protected override void Convert(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride) {
		for (int row = 0; row < height; row = row + 1) {
			int sourceIndex = sourceOffset + aylt * row;
			int targetIndex = row * targetStride + targetOffset;
			for (int column = 0; column < width; column = column + 1) {
				byte first = source[sourceIndex++];
				byte second = source[sourceIndex++];
				byte third = source[sourceIndex++];
				target[targetIndex++] = third;
				target[targetIndex++] = second;
				target[targetIndex++] = first;
				target[targetIndex++] = (byte)255;
			}
		}
	}
}
internal sealed partial class MpyMemberBinder : CodecDescriptorBase {
	/// <summary>
	/// Registers a subset of the glyph and metric properties for MpyObject; the target type is
	/// cached by the static constructor.
	/// </summary>
	static MpyMemberBinder() {
		MpyMemberBinder.ddjl = typeof(MpyObject);
	}
	public override void RegisterMappings() {
		this.acje("glyphs", MappingKind.Property);
		this.acje("italicAngle", MappingKind.Property);
		this.acje("xHeight", MappingKind.Property);
		this.acje("capHeight", MappingKind.Property);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType() {
		return MpyMemberBinder.ddjl;
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetUnderlyingType() {
		return MemberRegistry.aqxv;
	}
}
internal sealed partial class PjaMemberBinder : CodecDescriptorBase {
	/// <summary>
	/// Exposes only xHeight and capHeight for PjaObject.
	/// </summary>
	static PjaMemberBinder() {
		PjaMemberBinder.ddox = typeof(PjaObject);
	}
	public override void RegisterMappings() {
		this.acje("xHeight", MappingKind.Property);
		this.acje("capHeight", MappingKind.Property);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType() {
		return PjaMemberBinder.ddox;
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetUnderlyingType() {
		return MemberRegistry.aqxv;
	}
}
internal sealed partial class LywMemberBinder : FunctionMapping {
	/// <summary>
	/// Registers no names of its own; its only addition is the "default" value written in
	/// ApplyValue.
	/// </summary>
	static LywMemberBinder() {
		LywMemberBinder.ddpx = typeof(LywObject);
	}
	public override void RegisterMappings() {
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType() {
		return LywMemberBinder.ddpx;
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetUnderlyingType() {
		return MemberRegistry.aqxv;
	}
	/// <summary>
	/// A null source returns before base.ApplyValue runs. Otherwise, when czjx() has a value, it is
	/// converted with its runtime type and attached under "default" before the base logic runs.
	/// </summary>
	protected override void ApplyValue(ResultValue value) {
		LywObject source = (LywObject)value.adds();
		if (source == null) return;
		if (source.czjx() != null) this.acjf(value, "default", this.cqvn(source.czjx(), source.czjx().GetType()));
		base.ApplyValue(value);
	}
}
internal sealed class CmykToGrayConverter : PixelConverter2 {
	/// <summary>
	/// Each source byte is inverted to an ink fraction (byte 255 gives 0, byte 0 gives 1), the ink
	/// is turned into red, green and blue as 255 times (1 - ink) times (1 - black), and the three
	/// are combined with the 0.2126, 0.7152, 0.0722 luma weights into one gray byte. A black byte
	/// of 0 makes black 1, so that pixel is 0 whatever the other bytes are.
	/// </summary>
	protected override void Convert(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex = 0;
		int i;
		for (int row = 0; row < height; row = row + 1) {
			int rowStart = sourceOffset + aylt * row;
			targetIndex = row * targetStride + targetOffset;
			i = rowStart;
			for (int column = 0; column < width; column = column + 1) {
				double black;
				double cyan = 1.0 - source[i++] / 255.0;
				double magenta = 1.0 - source[i++] / 255.0;
				double yellow = 1.0 - source[i++] / 255.0;
				black = 1.0 - source[i++] / 255.0;
				double red = System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - black)));
				double green = System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - black)));
				double blue = System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - black)));
				target[targetIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
			}
		}
	}
}
internal sealed class GrayToYuvConverter : PixelConverter2 {
	/// <summary>
	/// Each gray byte becomes a three-byte pixel: the byte as luma followed by 128 twice, the
	/// midpoint for both colour-difference channels. It walks the whole source from index 0, so the
	/// target needs three bytes per source byte.
	/// </summary>
	protected override void Convert(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex = 0;
		int sourceIndex = 0;
		while (sourceIndex < source.Length) {
			target[targetIndex++] = source[sourceIndex];
			target[targetIndex++] = (byte)128;
			target[targetIndex++] = (byte)128;
			sourceIndex = sourceIndex + 1;
		}
	}
}
internal partial class NamedBinder : BinderBase {
	/// <summary>
	/// Holds a name, an optional value and an optional module name; ApplyToTarget stores a value
	/// under the name and then runs the module's initializer on it.
	/// </summary>
	public NamedBinder(string name) {
		this.dekv = name;
	}
	public NamedBinder(string name, string moduleName) : this(name) {
		this.dekw = moduleName;
	}
	public NamedBinder(string name, object value) : this(name) {
		this.deku = value;
	}
	public NamedBinder(string name, object value, string moduleName) : this(name, value) {
		this.dekw = moduleName;
	}
	protected void StoreValue(ResultValue value) {
		ScopeTable scope = this.cqvi();
		scope[this.Name()] = value;
	}
	public override void ApplyToTarget() {
		MethodBinderBase binder;
		ResultValue value;
		// A given value is wrapped by the binder registered for its runtime type; without one, a
		// new value from cqvi().ahji().dtei() is stored instead.
		if (deku != null) {
			binder = this.cqvi().ahkq(this.deku.GetType());
			value = binder.acji(this.deku);
		}
		else value = this.cqvi().ahji().dtei();
		this.StoreValue(value);
		// The value is already stored before the module runs, and any exception from loading or
		// running the initializer is caught and dropped, so the stored value stays in the scope
		// either way.
		if (!System.String.IsNullOrEmpty(this.dekw)) {
			try {
				Initializer initializer = ModuleLoader.fqii(this.dekw, false);
				if (initializer != null) initializer.acpa(new SubjectContext((ValueContext)(object)value, this.cqvi()));
			}
			catch (System.Exception) {
			}
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override string Name() {
		return this.dekv;
	}
}
internal sealed partial class ObjectBinder : MethodBinderBase {
	/// <summary>
	/// Binder for plain object; GetTargetType returns typeof(object), which OrtMemberResolver also
	/// reports as its underlying type.
	/// </summary>
	static ObjectBinder() {
		ObjectBinder.depw = typeof(object);
	}
	public override void RegisterMappings() {
		this.acje("document", MappingKind.Method);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType() {
		return ObjectBinder.depw;
	}
	protected override ResultValue ResolveMember(string name, ResultValue target, ResultValue[] args) {
		// The target's payload must be a ValueHolder; any other type makes this cast throw
		// InvalidCastException.
		ValueHolder holder = (ValueHolder)target.adds();
		// Only the registered "document" and "querySelectorAll" resolve; any other name throws.
		if (name == "document" || name == "querySelectorAll") return this.cqvo(holder.bnab());
		throw new BindingException("Invalid operation");
	}
}
internal sealed class PlanarToPackedConverter : PixelConverter2 {
	/// <summary>
	/// Copies targetStride times height bytes verbatim from source to target, with no change of
	/// layout.
	/// </summary>
	protected override void Convert(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride) {
		System.Array.Copy(source, sourceOffset, target, targetOffset, targetStride * height);
	}
	protected override void Convert(Bounds2 bounds, byte[][] planes, int planeOffset, int width, int height, int rowCount, byte[] target, int targetOffset, int targetStride, int planeStride) {
		int row;
		int column;
		int plane;
		int targetIndex = 0;
		// Interleaves planes: for each pixel inside the bounds, one byte from every plane is
		// written in plane order, so with three planes the target reads p0, p1, p2, p0, p1, p2 and
		// so on. Rows run from bounds.chyh() up to chyl() and columns from chyf() up to chyj();
		// planeOffset is not used here.
		int planeCount = this.aylv.ecmt();
		for (row = bounds.chyh(); row < bounds.chyl(); row = row + 1) {
			int rowStart = row * planeStride;
			for (column = bounds.chyf(); column < bounds.chyj(); column = column + 1) {
				plane = 0;
				for (; plane < planeCount; plane = plane + 1) target[targetIndex++] = planes[plane][rowStart + column];
			}
		}
	}
}
internal sealed partial class OrtMemberResolver : MethodBinderBase {
	static OrtMemberResolver() {
		OrtMemberResolver.dgss = typeof(OrtObject);
	}
	/// <summary>
	/// height and width are registered through acjd; the other names go through acje with their
	/// mapping kind.
	/// </summary>
	public override void RegisterMembers() {
		this.acjd("height");
		this.acjd("width");
		this.acje("storeSet", MappingKind.Method);
		this.acje("hasTransaction", MappingKind.Method);
		this.acje("logger", MappingKind.Method);
		this.acje("atob", MappingKind.Method);
		this.acje("log", MappingKind.Property);
		this.acje("createImageData", MappingKind.Method);
		this.acje("putImageData", MappingKind.Method);
		this.acje("innerHTML", MappingKind.Method);
		this.acje("docsFrame", MappingKind.Method);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType() {
		return OrtMemberResolver.dgss;
	}
	/// <summary>
	/// Names are compared in order and the first match wins; an unmatched name throws
	/// BindingException. The height, width and string-table branches read args[0], so they need at
	/// least one argument.
	/// </summary>
	protected override ResultValue ResolveMember(string name, ResultValue target, ResultValue[] args) {
		OrtObject ortObject = (OrtObject)target.adds();
		if (name == "height") {
			ComponentItem item = ortObject.dqsg(args[0].ToString());
			// A failed height lookup returns cqvj() rather than throwing.
			if (item == null) return this.cqvj();
			return this.cqvn(item, item.GetType());
		}
		if (name == "width") {
			ServiceItem service = ortObject.dqsi(args[0].ToString());
			return this.cqvn(service, service.GetType());
		}
		if (name == "logger") return this.cqvj();
		if (name == "hasTransaction") return this.cqvj();
		if (name == "storeSet") return this.cqvj();
		if (name == "putImageData") return this.cqvo(ortObject.dqrz());
		if (name == "atob") return this.cqvq(ortObject.dqrr());
		// This name is fetched from StringTable at call time; for it the first argument's text is
		// passed to dqsa and cqvj() is returned.
		if (name == StringTable.ypf(1422488665)) {
			ortObject.dqsa(args[0].ToString());
			return this.cqvj();
		}
		if (name == "createImageData") return this.cqvn(ortObject.dqsd(), ortObject.dqsd().GetType());
		if (name == "innerHTML") return this.cqvn(ortObject.dqsb(), ortObject.dqsb().GetType());
		if (name == "log") return this.cqvo(ortObject.dqrx());
		// docsFrame returns the same target it was called on.
		if (name == "docsFrame") return target;
		throw new BindingException("Invalid operation");
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetUnderlyingType() {
		return ObjectBinder.depw;
	}
}
