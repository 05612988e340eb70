using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Every public overload ends in Write(node, writer, section), which opens one ScopeHandle for the
/// whole call and hands it to WriteNode. WriteNode then walks the tree recursively through
/// WriteChild.
/// </summary>
internal sealed class NodeSerializer : ITextSerializer {
	public string Serialize(Node4 node) {
	return Serialize(node, (ITimedValue)null, false);
	}
	public string Serialize(Node4 node, ITimedValue document) {
	return Serialize(node, document, false);
	}
	public string Serialize(Node4 node, bool locked) {
	return Serialize(node, (ITimedValue)null, locked);
	}
	/// <summary>
	/// Builds a ReportSection2 from the owner document's Context. The shorter overloads pass a null
	/// document and false for locked as their defaults.
	/// </summary>
	public string Serialize(Node4 node, ITimedValue document, bool locked) {
	ReportSection2 section = new ReportSection2(Node4.NodeAccess.GetOwnerDocument(node).Context);
	section.SetDocument(document);
	section.SetLocked(locked);
	return SerializeToString(node, section); 
	}
	public string SerializeToString(Node4 node, ReportSection2 section) {
	// The whole tree is written into the StringWriter before its builder is read. The writer is
	// disposed only after the string has been taken.
	using (var writer = new StringWriter()) { this.Write(node, writer, section); return writer.GetStringBuilder().ToString(); }
	}
	public void WriteTo(Node4 node, TextWriter writer) {
	Write(node, writer, (ITimedValue)null, false);
	}
	public void Write(Node4 node, TextWriter writer, ITimedValue document) {
	Write(node, writer, document, false);
	}
	public void Write(Node4 node, TextWriter writer, bool locked) {
	Write(node, writer, (ITimedValue)null, locked);
	}
	public void Write(Node4 node, TextWriter writer, ITimedValue document, bool locked) {
	ReportSection2 section = new ReportSection2(Node4.NodeAccess.GetOwnerDocument(node).Context);
	section.SetDocument(document);
	section.SetLocked(locked);
	Write(node, writer, section);
	}
	public void Write(Node4 node, TextWriter writer, ReportSection2 section) {
	// The root scope lives until the entire subtree has been written and is disposed even if
	// writing throws.
	using (var scope = new ScopeHandle(node, writer, section)) this.WriteNode(node, scope);
	}
	/// <summary>
	/// Each child is written under its own cloned scope. That clone is disposed as soon as the
	/// child's subtree is finished, before the next sibling starts.
	/// </summary>
	private void WriteChild(Node4 node, ScopeHandle scope) {
	var childScope = scope.Clone();
	using (childScope) this.WriteNode(node, childScope);
	}
	/// <summary>
	/// Dispatches on the DOM node-type numbers, and the casts match: 1 element, 2 attribute, 3
	/// text, 4 CDATA, 5 entity reference, 6 entity, 7 processing instruction, 8 comment, 9
	/// document, 10 doctype, 11 fragment, 12 notation. Leaf nodes are written only when
	/// ResolveLevel returns 1; any other level drops them silently.
	/// </summary>
	private void WriteNode(Node4 node, ScopeHandle scope) {
	switch (node.NodeType) {
	case 3: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteText((TextNode5)node, scope); return;
	case 8: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteComment((CommentNode2)node, scope); return;
	case 10: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteDocumentType((DocumentTypeNode)node, scope); return;
	case 4: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteCData((CDataSectionNode)node, scope); return;
	case 6: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteEntity((EntityReference2)node, scope); return;
	// For elements, level 2 skips the element and its whole subtree, and level 1 writes start and
	// end tags around the children. Any other level, for example 0, writes the children with no
	// tags of their own. An element whose local name matches ActionKey107 writes its single
	// Content node in place of its child list.
	case 1: { var level = scope.ResolveLevel(node); if (2 == level) return; var element = (Element6)node; if (1 == level) scope.GetHandle().WriteStartElement(element, scope); if (element.IsLocalName(Config2.ActionKeys.ActionKey107)) this.WriteChild((Node4)((IContentHolder)element).Content, scope); else foreach (var child in Node4.NodeAccess.GetChildNodeList(element)) this.WriteChild(child, scope); if (1 != level) return; scope.GetHandle().WriteEndElement(element, scope); return; }
	case 5: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteEntityReference((EntityReferenceNode)node, scope); return;
	case 12: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteNotation((XmlDocumentType2)node, scope); return;
	case 7: if (1 != scope.ResolveLevel(node)) return; scope.GetHandle().WriteProcessingInstruction((ProcessingInstructionNode)node, scope); return;
	// Documents and fragments (case 11) have no markup of their own. Unless the level is 2, only
	// their children are written.
	case 9: if (2 == scope.ResolveLevel(node)) return; foreach (var child in Node4.NodeAccess.GetChildNodeList(node)) this.WriteChild(child, scope); return;
	case 11: if (2 == scope.ResolveLevel(node)) return; foreach (var child in Node4.NodeAccess.GetChildNodeList(node)) this.WriteChild(child, scope); return;
	// Attribute nodes reached directly produce no output here.
	case 2: return;
	}
	}
}
/// <summary>
/// Pairs a source path and title with an in-memory content stream and a ResourceTable2 built from
/// the same path. Names are looked up in that table to turn them into text or paths.
/// </summary>
internal sealed class ContentFile {
	private readonly string sourcePath;
	private string title;
	private Stream contentStream;
	private readonly ResourceTable2 index;
	public ContentFile(string path, string title) {
	// The path must be non-empty, because both the resource table and ResolvePath depend on it.
	DataHelpers.RequireNonEmpty(path, StringDecoder2.GetString(1580465754));
	sourcePath = path;
	this.title = title;
	contentStream = new MemoryStream();
	index = new ResourceTable2(path);
	}
	public void SaveToFile(string path) {
	// Rewinds so the copy starts at byte 0 whatever was read earlier. The finally block closes the
	// content stream even when the copy fails, so a later save or read needs a new stream from
	// SetContentStream.
	using (Stream target = System.IO.File.Create(path)) { try { this.contentStream.Position = 0L; DataHelpers.CopyStream(this.contentStream, target); this.contentStream.Position = 0L; } finally { this.contentStream.Close(); } }
	}
	/// <summary>
	/// Returns an empty string for a name without text or a name missing from the index, never
	/// null. Read-only entries return their category directly. Categories starting with a query are
	/// returned as they are. All other entries are combined with the source path.
	/// </summary>
	public string ReadText(string name) {
	if (!DataHelpers.HasText(name)) return string.Empty;
	var descriptor = this.index.FindByName(name);
	if (descriptor == null) return string.Empty;
	// Replace removes every occurrence of the prefix, not only the leading one, before the
	// remainder is URI-unescaped.
	if (descriptor.GetIsReadOnly()) { var category = descriptor.GetCategory(); if (category.StartsWith(StringDecoder2.GetString(1580465771))) { category = category.Replace(StringDecoder2.GetString(1580465771), string.Empty); category = PathHelper.UnescapeUri(category); } return category; }
	if (PathHelper.StartsWithQuery(descriptor.GetCategory())) return descriptor.GetCategory();
	return this.ResolvePath(descriptor);
	}
	/// <summary>
	/// Read-only descriptors throw here, which is why ReadText handles them before calling this
	/// method.
	/// </summary>
	public string ResolvePath(ResourceDescriptor2 descriptor) {
	if (descriptor.GetIsReadOnly()) throw new InvalidOperationException(StringDecoder2.GetString(1580465784)); return FileTree.CombinePath(this.sourcePath, descriptor.GetCategory());
	}
	internal string GetSourcePath() { return this.sourcePath; }
	/// <summary>
	/// Returns the extension without its dot: "report.txt" gives "txt", and a path with no
	/// extension gives an empty string.
	/// </summary>
	internal string GetExtension() { return Path.GetExtension(this.sourcePath).TrimStart(new char[] { '.' }); }
	internal string GetTitle() { return this.title; }
	internal void SetTitle(string value) { this.title = value; }
	internal Stream GetContentStream() { return this.contentStream; }
	internal void SetContentStream(Stream value) { this.contentStream = value; }
	public MemoryStream ToMemoryStream() { return DataHelpers.ToMemoryStream(this.contentStream); }
	internal ResourceTable2 GetIndex() { return this.index; }
}
/// <summary>
/// Entries accumulate inside ArchiveWriter2 at compression level 5. Nothing reaches the output
/// stream until Finish or FinishAsync saves the archive.
/// </summary>
internal sealed class ZipWriter {
	private readonly ArchiveWriter2 archive;
	private readonly System.IO.Stream output;
	public ZipWriter(System.IO.Stream output) { this.archive = new ArchiveWriter2(); this.archive.SetCompressionLevel(CompressionLevel.Level5); this.output = output; }
	public void AddEntry(string name, System.IO.Stream content) { this.archive.AddEntry(name, (string)null, content); }
	/// <summary>
	/// Only byte-array entries get SetCompression(0). Stream entries keep the archive's level
	/// setting.
	/// </summary>
	public void AddBytes(string name, byte[] content) { this.archive.AddEntry(name, (string)null, content).SetCompression(0); }
	public void Finish() { this.archive.Save(this.output); }
	public System.Threading.Tasks.Task FinishAsync(System.Threading.CancellationToken cancellationToken) { return this.archive.SaveAsync(this.output, cancellationToken); }
}
/// <summary>
/// A Paint whose component values are read against a color profile held in a BinaryLoader and
/// converted to RGB through a second, embedded profile.
/// </summary>
internal sealed class ColorSource : Paint {
	private BinaryLoader source;
	/// <summary>
	/// The chained constructor runs first, so this alpha overwrites any alpha taken from a
	/// five-value array.
	/// </summary>
	internal ColorSource(BinaryLoader source, float alpha, params float[] values) : this(source, values) { this.alpha = alpha; }
	/// <summary>
	/// -1 marks "no alpha given"; Describe prints alpha only when it is above 0.
	/// </summary>
	private float alpha = -1f;
	internal ColorSource(BinaryLoader source, params float[] values) {
	// With exactly five values, the first is alpha and the rest are kept. For example, {0.5, 0.1,
	// 0.2, 0.3, 0.4} gives alpha 0.5, and the loop starts at 5-4=1, giving Values {0.1, 0.2, 0.3,
	// 0.4}. Any other count keeps every value and starts the loop at 0.
	source.EnsureNotClosed(); var count = values.Length; bool hasAlpha = count == 5; if (hasAlpha) { this.alpha = values[0]; count--; } this.source = source; this.Values = new float[count]; for (int i = values.Length - count; i < values.Length; i++) { this.Values[i - (values.Length - count)] = values[i]; }
	}
	/// <summary>
	/// One static stream is shared by every instance and opened when the type initializes. ToColor
	/// rewinds it before each load.
	/// </summary>
	private static readonly System.IO.Stream rgbProfile = EmbeddedResourceLoader.OpenEmbeddedResource(StringDecoder2.GetString(1581235792), StringDecoder2.GetString(1580209977), System.Reflection.Assembly.GetExecutingAssembly());
	internal string GetSourceName() { string name = this.source.GetFilePath(); return name; }
	public BinaryLoader GetSource() { this.ThrowIfDisposed(); this.source.EnsureNotClosed(); BinaryLoader result = this.source; return result; }
	internal float GetAlpha() { float result = this.alpha; return result; }
	/// <summary>
	/// Appends the file path, then alpha if it is positive, then each value formatted with the
	/// invariant culture, each followed by a separator. TrimEnd(',') strips trailing commas at the
	/// end. An alpha of 0 is left out exactly like -1.
	/// </summary>
	internal override string Describe() { string text = StringDecoder2.GetString(1581242328) + this.source.GetFilePath() + StringDecoder2.GetString(1580706615); bool hasAlpha = this.alpha > 0f; if (hasAlpha) { text = text + this.alpha.ToString(StringDecoder2.GetString(1580209100), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580709144); } foreach (var value in this.Values) { text = text + value.ToString(StringDecoder2.GetString(1580209100), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580709144); } { string result = text.TrimEnd(','); return result; } }
	/// <summary>
	/// Widens the floats to doubles and rewinds the source stream so the profile is read from the
	/// start. It loads the source profile before the RGB one, since that order defines the
	/// direction of the transform. The three outputs are then packed with alpha through
	/// ToByteComponent.
	/// </summary>
	public override System.Drawing.Color ToColor() { this.ThrowIfDisposed(); this.source.EnsureNotClosed(); int i; double[] input = new double[this.Values.Length]; for (i = 0; i < this.Values.Length; i++) { input[i] = this.Values[i]; } this.source.GetStream().Seek(0L, System.IO.SeekOrigin.Begin); var transform = new ColorTransform5(); transform.LoadProfile(this.source.GetStream()); rgbProfile.Seek(0L, System.IO.SeekOrigin.Begin); transform.LoadProfile(rgbProfile); var rgb = new double[3]; transform.Transform(input, rgb); var color = System.Drawing.Color.FromArgb(Paint.ToByteComponent(this.alpha), Paint.ToByteComponent(rgb[0]), Paint.ToByteComponent(rgb[1]), Paint.ToByteComponent(rgb[2])); return color; }
	/// <summary>
	/// The Values array is copied, but the BinaryLoader is the same object. Disposing either
	/// instance closes the stream the other still uses.
	/// </summary>
	internal override Paint Clone() { this.ThrowIfDisposed(); Paint copy = new ColorSource(this.source, this.alpha, (float[])this.Values.Clone()); return copy; }
	internal override void Dispose() { this.source.CloseStream(); base.Dispose(); }
}
/// <summary>
/// Exposes its public fields through DynamicMemberBase by integer key. Keys it does not recognise
/// fall through to the base class in every accessor.
/// </summary>
internal sealed class RenderOptions7 : DynamicMemberBase, IResourceSource {
	public bool collapsed;
	public bool locked;
	public bool hidden;
	public bool wrapped;
	public bool selected;
	public Strategy leftAnchor;
	public Strategy rightAnchor;
	public bool enabled;
	public int width;
	public int offset;
	public bool pinned;
	public bool animated;
	public RenderOptions7() {
	ApplyDefaults(this);
	}
	protected static void ApplyDefaults(RenderOptions7 options) {
	// Sets width 1, offset -1, rightAnchor Compact, enabled true and animated true, with the
	// remaining flags false. leftAnchor and wrapped are not set and keep their type defaults.
	options.width = 1; options.offset = -1; options.rightAnchor = Strategy.Compact; options.enabled = true; options.selected = false; options.locked = false; options.pinned = false; options.collapsed = false; options.animated = true; options.hidden = false;
	}
	public RenderOptions7 GetResource() { return this; }
	public override double GetDoubleWithFlag(string name, int key, double value, bool flag) {
	// Key 622343089 writes width and key 2043132842 writes offset. The int cast truncates, so 2.7
	// stores 2, while the original double is returned.
	if (key != 622343089) if (key == 2043132842) { this.offset = (int)value; return value; } else { } else { this.width = (int)value; return value; }
	return base.GetDoubleWithFlag(name, key, value, flag);
	}
	public override object SetValue(string name, int key, object value, bool flag) {
	// Booleans and integers go through StringOps conversions. The two Strategy keys unbox
	// directly, so a value that is not a boxed Strategy throws.
	switch (key) { case 1519815392: this.animated = StringOps.ToBoolean(value); return value; case 473062369: this.pinned = StringOps.ToBoolean(value); return value; case 2043132842: this.offset = StringOps.ToInt32(value); return value; case 622343089: this.width = StringOps.ToInt32(value); return value; case 1173457435: this.enabled = StringOps.ToBoolean(value); return value; case 2106494775: this.rightAnchor = (Strategy)value; return value; case 841155415: this.leftAnchor = (Strategy)value; return value; case 570545100: this.selected = StringOps.ToBoolean(value); return value; case 232905211: this.wrapped = StringOps.ToBoolean(value); return value; case 505326624: this.hidden = StringOps.ToBoolean(value); return value; case 536055448: this.locked = StringOps.ToBoolean(value); return value; case 1249799129: this.collapsed = StringOps.ToBoolean(value); return value; default: return base.SetValue(name, key, value, flag); }
	}
	public override object GetFlags(string name, int key, bool first, bool second, bool third) {
	// Splits keys into three ranges before switching. Each key SetValue accepts falls into exactly
	// one range, for example 570545100 into the middle one, so every stored field can be read
	// back.
	if (key > 570545100) {
	switch (key) { case 1519815392: return this.animated; case 2043132842: return this.offset; case 622343089: return this.width; case 1173457435: return this.enabled; case 2106494775: return this.rightAnchor; case 841155415: return this.leftAnchor; case 1249799129: return this.collapsed; }
	}
	else if (key > 473062369) { switch (key) { case 570545100: return this.selected; case 505326624: return this.hidden; case 536055448: return this.locked; } }
	else { if (key == 26879829) return new TargetMethodBinding(this, StringDecoder2.GetString(1579419963), 26879829); switch (key) { case 473062369: return this.pinned; case 232905211: return this.wrapped; } }
	return base.GetFlags(name, key, first, second, third);
	}
	public override double GetNumberWithFlags(string name, int key, bool first, bool second) {
	// Only width and offset are numeric; all other keys defer to the base.
	if (622343089 == key) return this.width;
	if (2043132842 == key) return this.offset;
	return base.GetNumberWithFlags(name, key, first, second);
	}
	public override object Invoke(string name, int key, object[] arguments) {
	if (26879829 == key) return this.GetResource();
	object result = base.Invoke(name, key, arguments);
	return result;
	}
	public override void SetHandler(DynamicArray<string> names) {
	// Adds twelve names, matching the twelve fields SetValue handles, then passes the list on to
	// the base.
	names.Add(StringDecoder2.GetString(1579420120)); names.Add(StringDecoder2.GetString(1579420128)); names.Add(StringDecoder2.GetString(1579420037)); names.Add(StringDecoder2.GetString(1579420059)); names.Add(StringDecoder2.GetString(1579420075)); names.Add(StringDecoder2.GetString(1580716602)); names.Add(StringDecoder2.GetString(1580949597)); names.Add(StringDecoder2.GetString(1579420087)); names.Add(StringDecoder2.GetString(1579419732)); names.Add(StringDecoder2.GetString(1579419744)); names.Add(StringDecoder2.GetString(1579419649)); names.Add(StringDecoder2.GetString(1579419709));
	base.SetHandler(names);
	}
}
/// <summary>
/// Exposes a result holder under key 1277544538 and a weight under key 1569727974 through the
/// dynamic member accessors.
/// </summary>
internal sealed class WeightedValue4 : DynamicMemberBase {
	public ResultHolder2 result;
	public double weight;
	public WeightedValue4() {
	Initialize(this);
	}
	protected static void Initialize(WeightedValue4 value) {
	// The weight starts at 0 and the result starts as a new, empty holder, never null.
	value.result = new ResultHolder2(); value.weight = 0d;
	}
	public override double GetDoubleWithFlag(string name, int key, double value, bool flag) {
	if (key == 1569727974) { this.weight = (double)value; return value; }
	return base.GetDoubleWithFlag(name, key, value, flag);
	}
	public override object SetValue(string name, int key, object value, bool flag) {
	if (key != 1277544538) if (key == 1569727974) { this.weight = (double)StringOps.ToDouble(value); return value; } else { } else { this.result = (ResultHolder2)value; return value; }
	return base.SetValue(name, key, value, flag);
	}
	public override object GetFlags(string name, int key, bool first, bool second, bool third) {
	if (key == 1277544538) return this.result;
	if (key == 1569727974) { object boxed = this.weight; return boxed; }
	return base.GetFlags(name, key, first, second, third);
	}
	public override double GetNumberWithFlags(string name, int key, bool first, bool second) {
	if (1569727974 == key) { double current = this.weight; return current; }
	return base.GetNumberWithFlags(name, key, first, second);
	}
	public override void SetHandler(DynamicArray<string> names) {
	names.Add(StringDecoder2.GetString(1580725513)); names.Add(StringDecoder2.GetString(1580887861));
	base.SetHandler(names);
	}
}
/// <summary>
/// Stores four raw bytes. The third byte is decoded as two flag bits and a six-bit value whenever
/// its high bit is clear.
/// </summary>
internal sealed class PackedFlags2 {
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte firstByte;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte secondByte;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte thirdByte;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte fourthByte;
	internal byte GetFirstByte() { return firstByte; }
	internal void SetFirstByte(byte value) { firstByte = value; }
	internal byte GetSecondByte() { return secondByte; }
	internal void SetSecondByte(byte value) { secondByte = value; }
	internal byte GetThirdByte() { return thirdByte; }
	internal void SetThirdByte(byte value) { thirdByte = value; }
	internal byte GetFourthByte() { return fourthByte; }
	internal void SetFourthByte(byte value) { fourthByte = value; }
	/// <summary>
	/// When the third byte is 128 or more, both bit checks return false and GetShiftedValue returns
	/// 0. For 13, bit 1 is clear (true), bit 0 is set (false), and the shifted value is
	/// 13&gt;&gt;2=3.
	/// </summary>
	internal bool IsBit1Clear() { bool result = this.GetThirdByte() < 128 && ((this.GetThirdByte() >> 1) & 1) == 0; return result; }
	internal bool IsBit0Clear() { bool result = this.GetThirdByte() < 128 && (this.GetThirdByte() & 1) == 0; return result; }
	internal byte GetShiftedValue() { byte result = this.GetThirdByte() >= 128 ? (byte)0 : (byte)(this.GetThirdByte() >> 2); return result; }
	/// <summary>
	/// Formats seven values in a fixed order: the first three bytes, the two bit checks, the
	/// shifted value, then the fourth byte.
	/// </summary>
	public override string ToString() { string text = string.Format(StringDecoder2.GetString(1579592506), GetFirstByte(), GetSecondByte(), GetThirdByte(), IsBit1Clear(), IsBit0Clear(), GetShiftedValue(), GetFourthByte()); return text; }
}
