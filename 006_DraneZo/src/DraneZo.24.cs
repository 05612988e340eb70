/*
 * Holds several small internal types that share no state. TableStateTracker records whether
 * caption and table children have appeared and reports order problems. TextBuffer2 collects output
 * in one StringBuilder and is driven through WriteText: a pending separator is built and run
 * through a snapshot of the filter chain, then the text runs through the current chain. Flush then
 * writes the buffered span to the scope's writer, and ListItemRule brackets items through the same
 * calls. The rest load documents, invert colours, hold opacity, parse font records, copy a glyph
 * subset and read geometry from XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Keeps two flags, captionSeen and tableSeen, which AddChild and ApplyProperty both set, and three
/// style nodes cloned from context keys 131 to 133 in ReadIdentity. ValidateTableClosed reports
/// through ajww when no table was ever seen.
/// </summary>
internal sealed class TableStateTracker : TreeNodeBase, IFrameSource {
	private StringPair3 frame;
	private bool captionSeen;
	private bool tableSeen;
	private Node6 tableStyle;
	private Node6 captionStyle;
	private Node6 columnStyle;

	public override void ReadIdentity(ParseContext context) {
		base.ReadIdentity(context);
		this.frame = StringPair3.Create(context);
		this.tableStyle = context.alau(131).Clone();
		this.captionStyle = context.alau(132).Clone();
		this.columnStyle = context.alau(133).Clone();
	}

	internal override void ValidateTableClosed() {
		if (!this.tableSeen) {
			this.ajww(StringDecoder2.GetString(1579543565));
		}
	}

	/// <summary>
	/// Acts only when name matches one decoded string, then branches on three decoded values; any
	/// other value goes to ajwv. The first value sets no flag and only reports when a caption or
	/// table was already seen. The second value sets captionSeen unless a caption or a table came
	/// earlier. The third value sets tableSeen unless a table came earlier.
	/// </summary>
	internal override void ApplyProperty(IViewportInfo viewport, string name, string value) {
		if (StringDecoder2.GetString(1580666737).Equals(name)) {
			if (value.Equals(StringDecoder2.GetString(1580666699))) {
				if (this.captionSeen) {
					this.ajwu(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579543598));
					return;
				}

				// Caption is tested before table, so when both flags are set only the caption
				// message pair is reported.
				if (this.tableSeen) {
					this.ajwu(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579543607));
					return;
				}
			} else {
				if (value.Equals(StringDecoder2.GetString(1580695228))) {
					if (this.captionSeen) {
						this.ajwt(viewport, StringDecoder2.GetString(1579543598));
						return;
					}

					// A caption arriving after a table is reported and captionSeen stays false.
					if (this.tableSeen) {
						this.ajwu(viewport, StringDecoder2.GetString(1579543598), StringDecoder2.GetString(1579543607));
						return;
					}

					this.captionSeen = true;
					return;
				}

				if (value.Equals(StringDecoder2.GetString(1580663181))) {
					if (this.tableSeen) {
						this.ajwt(viewport, StringDecoder2.GetString(1579543607));
						return;
					}

					this.tableSeen = true;
					return;
				}

				this.ajwv(viewport, name, value);
			}
		}
	}

	public Node6 GetCaptionStyle() {
		return this.captionStyle;
	}

	public Node6 GetColumnStyle() {
		return this.columnStyle;
	}

	public Node6 GetTableStyle() {
		return this.tableStyle;
	}

	/// <summary>
	/// Flags are set before delegating to the base, so later ApplyProperty checks also see children
	/// added this way; this path reports nothing itself.
	/// </summary>
	internal override void AddChild(Node10 child) {
		PropertyId kind = (PropertyId)child.GetElementType();
		if (kind == PropertyId.FO_TABLE) {
			this.tableSeen = true;
		} else if (kind == PropertyId.FO_TABLE_CAPTION) {
			this.captionSeen = true;
		}

		base.AddChild(child);
	}

	public override string __n3fabb84777053298af0acb1f() {
		return StringDecoder2.GetString(1580695159);
	}

	public override int GetElementType() {
		return 72;
	}

	public StringPair3 GetFrame() {
		return this.frame;
	}
}

/// <summary>
/// The filter list is used as a stack whose top is index 0, and AppendFiltered runs filters in list
/// order, so the most recently pushed filter sees the text first.
/// </summary>
internal sealed class TextBuffer2 {
	private StringBuilder buffer = new StringBuilder();
	private readonly List<TextFilter> filters = new List<TextFilter>();
	private readonly List<TextFilter> previousFilters = new List<TextFilter>();

	public TextBuffer2() {
	}

	/// <summary>
	/// PushFilter and PopFilter both work at index 0, so calls must pair like a stack; popping an
	/// empty list throws ArgumentOutOfRangeException.
	/// </summary>
	public void PushFilter(TextFilter filter) {
		this.filters.Insert(0, filter);
	}

	/// <summary>
	/// Compares exact runtime types, so a subclass of the given type does not match.
	/// </summary>
	public bool HasFilterOfType(Type type) {
		TextBuffer2.TypeFilterMatch match = new TextBuffer2.TypeFilterMatch();
		match.targetType = type;
		return filters.Exists(new Predicate<TextFilter>(match.Matches));
	}

	public void PopFilter() {
		this.filters.RemoveAt(0);
	}

	/// <summary>
	/// Copies the current filter references into previousFilters; WriteText filters its separator
	/// prefix with this snapshot, so a separator uses the chain from the last call here, not the
	/// chain in force now.
	/// </summary>
	public void ShiftFilterChain() {
		previousFilters.Clear();
		foreach (TextFilter filter in filters) {
			previousFilters.Add(filter);
		}
	}

	internal bool IsEmpty() {
		return this.buffer.Length == 0;
	}

	internal int GetLength() {
		return this.buffer.Length;
	}

	internal StringBuilder GetBuffer() {
		return this.buffer;
	}

	/// <summary>
	/// Flush slices this builder from the scope's start offset, so the offset must stay within the
	/// new builder's length.
	/// </summary>
	internal void SetBuffer(StringBuilder value) {
		this.buffer = value;
	}

	/// <summary>
	/// The two replacements run in order, so text inserted by the first is also subject to the
	/// second.
	/// </summary>
	private string ReplaceLineBreaks(string text, string newlineReplacement, string returnReplacement) {
		string replaced = text.Replace(StringDecoder2.GetString(1580706464), newlineReplacement);
		return replaced.Replace(StringDecoder2.GetString(1580706482), returnReplacement);
	}

	/// <summary>
	/// Keeps the first CR or LF of a run of breaks (spaces between them are ignored) and swaps
	/// later ones for the replacements, treating CR LF as one break when it starts a run. Example:
	/// buffer "abc", text "x\n\ny": the first LF only sets afterBreak, the second is replaced and y
	/// clears the flag. If the buffer already ends in a break, even the first break in text is
	/// replaced.
	/// </summary>
	private string CollapseLineBreaks(string text, string newlineReplacement, string returnReplacement) {
		bool afterBreak = false;
		// Scans backward for the last non-space char to learn whether the buffer already ends in a
		// line break; the loop runs down to index 0, so the first character is inspected too.
		for (int i = this.buffer.Length - 1; i >= 0; i--) {
			if (this.buffer[i] != ' ') {
				if (this.buffer[i] == '\n' || this.buffer[i] == '\r') {
					afterBreak = true;
				}

				break;
			}
		}

		for (int i = 0; i < text.Length; i++) {
			if (text[i] != ' ') {
				if (text[i] == '\n') {
					if (afterBreak) {
						text = text.Remove(i, 1);
						text = text.Insert(i, newlineReplacement);
						// Skips past the inserted replacement so it is not rescanned; with an
						// empty replacement this adds -1, so the character that shifted into index
						// i is examined next.
						i += newlineReplacement.Length - 1;
					} else {
						afterBreak = true;
					}
				} else {
					if (text[i] == '\r') {
						if (afterBreak) {
							text = text.Remove(i, 1);
							text = text.Insert(i, returnReplacement);
							i += returnReplacement.Length - 1;
						} else {
							afterBreak = true;
							if (i + 1 < text.Length && text[i + 1] == '\n') {
								i++;
							}
						}
					} else {
						afterBreak = false;
					}
				}
			}
		}

		return text;
	}

	/// <summary>
	/// Passes the last character and the codes of space, CR and LF to CharClass.hakd; an empty
	/// buffer counts as not ending in whitespace.
	/// </summary>
	private bool EndsWithWhitespace() {
		if (this.buffer.Length <= 0) {
			return false;
		}

		return CharClass.hakd(this.buffer[this.buffer.Length - 1], 32, 13, 10);
	}

	/// <summary>
	/// Adds zero, one or two copies of a decoded separator to prefix, adding 2 to the end offset
	/// for each. When the last appended text ended in a break, the buffer scan starts two
	/// characters before the end, and at most one copy is added. Otherwise a copy is added unless
	/// preserved text starts with a break, and a second follows unless the buffer's last non-space
	/// character or the text's first non-space character after that break is a break. Example:
	/// buffer "abc", text "def", no preservation: two copies, offset +4.
	/// </summary>
	private void AppendBlockSeparator(string text, StringBuilder prefix, bool preserveWhitespace, ScopeContext2 scope) {
		int start = 0;
		int skip = 1;
		if (scope.GetIsEnabled()) {
			skip = 3;
			string current = this.buffer.ToString();
			for (int i = current.Length - skip; i >= 0; i--) {
				if (current[i] != ' ') {
					if (current[i] != '\n' && current[i] != '\r') {
						break;
					} else {
						return;
					}
				}
			}

			if (preserveWhitespace) {
				for (int i = 0; i < text.Length; i++) {
					if (text[i] != ' ') {
						if (text[i] == '\r' || text[i] == '\n') {
							return;
						} else {
							prefix.Append(StringDecoder2.GetString(1580694430));
							scope.SetEndOffset(scope.GetEndOffset() + 2);
							return;
						}
					}
				}
			}

			prefix.Append(StringDecoder2.GetString(1580694430));
			scope.SetEndOffset(scope.GetEndOffset() + 2);
			return;
		}

		string existing = this.buffer.ToString();
		if (preserveWhitespace && text.Length > 0) {
			if (text[0] == '\r') {
				start = 1;
				if (text.Length > 1 && text[1] == '\n') {
					start = 2;
				}
			} else {
				if (text[0] == '\n') {
					start = 1;
				} else {
					prefix.Append(StringDecoder2.GetString(1580694430));
					scope.SetEndOffset(scope.GetEndOffset() + 2);
				}
			}
		} else {
			prefix.Append(StringDecoder2.GetString(1580694430));
			scope.SetEndOffset(scope.GetEndOffset() + 2);
		}

		for (int i = existing.Length - skip; i >= 0; i--) {
			if (existing[i] != ' ') {
				if (existing[i] != '\n' && existing[i] != '\r') {
					break;
				} else {
					return;
				}
			}
		}

		if (preserveWhitespace) {
			for (int i = start; i < text.Length; i++) {
				if (text[i] != ' ') {
					if (text[i] == '\r' || text[i] == '\n') {
						return;
					} else {
						prefix.Append(StringDecoder2.GetString(1580694430));
						scope.SetEndOffset(scope.GetEndOffset() + 2);
						return;
					}
				}
			}
		}

		prefix.Append(StringDecoder2.GetString(1580694430));
		scope.SetEndOffset(scope.GetEndOffset() + 2);
	}

	public void WriteFormatted(ScopeContext2 scope, string format, object[] args) {
		this.WriteText(scope, string.Format(format, args));
	}

	/// <summary>
	/// Whitespace is preserved only when the scope is its own parent and the resolver flags include
	/// PreserveWhitespace. Text made only of spaces, CR and LF (empty text included) then skips the
	/// separator step and leaves the pending level for the next call. Otherwise a pending Space,
	/// LineBreak or Block level becomes a prefix, which is written before the text.
	/// </summary>
	public void WriteText(ScopeContext2 scope, string text) {
		bool preserveWhitespace = false;
		bool whitespaceOnly = false;
		if (ReferenceEquals(scope.GetParentScope(), scope)
			&& (scope.GetResolver().GetFlags() & NodeFlags.PreserveWhitespace) == NodeFlags.PreserveWhitespace) {
			preserveWhitespace = true;
			whitespaceOnly = true;
			foreach (char ch in text) {
				if (ch != ' ' && ch != '\r' && ch != '\n') {
					whitespaceOnly = false;
					break;
				}
			}
		}

		if (!whitespaceOnly && scope.GetMaxLevel() != 0) {
			StringBuilder prefix = new StringBuilder();
			switch (scope.GetMaxLevel()) {
				case CheckResult.Space: {
					// No space is added after a break was just written, after existing trailing
					// whitespace, or before preserved text that already starts with whitespace.
					if (!scope.GetIsEnabled() && !this.EndsWithWhitespace()) {
						if (!preserveWhitespace || text.Length <= 0 || (text[0] != '\r' && text[0] != '\n' && text[0] != ' ')) {
							prefix.Append(' ');
							scope.SetEndOffset(scope.GetEndOffset() + 1);
						}
					}
					break;
				}

				case CheckResult.LineBreak: {
					if (!scope.GetIsEnabled()) {
						if (!preserveWhitespace || text.Length <= 0 || (text[0] != '\r' && text[0] != '\n')) {
							prefix.Append(StringDecoder2.GetString(1580694430));
							scope.SetEndOffset(scope.GetEndOffset() + 2);
						}
					}
					break;
				}

				case CheckResult.Block: {
					this.AppendBlockSeparator(text, prefix, preserveWhitespace, scope);
					break;
				}
			}

			// FlagL is swapped for FlagM only while the prefix is filtered, and restored even when
			// the prefix is empty.
			bool savedFlag = scope.GetFlagL();
			scope.SetFlagL(scope.GetFlagM());
			if (prefix.Length != 0) {
				this.AppendFiltered(prefix.ToString(), scope, this.previousFilters, scope.GetLastLabel(), scope.GetSavedFlag());
			}

			scope.SetFlagL(savedFlag);
			scope.ResetMaxLevel();
			// Clearing the parent scope turns preservation off for later calls until it is set
			// again, since the scope no longer equals its own parent.
			scope.SetParentScope(null);
			scope.GetChildren().Clear();
		}

		this.AppendFiltered(text, scope, this.filters, scope.GetLastLabelValue(), scope.GetIsActive());
		this.Flush(scope);
	}

	/// <summary>
	/// Collapse and Replace modes rewrite line breaks first, with the replacement pair picked by
	/// alternate; in the non-alternate pair the second replacement is empty, so in Collapse mode
	/// extra CRs are dropped. Each filter then receives the previous filter's output.
	/// </summary>
	private void AppendFiltered(string text, ScopeContext2 scope, List<TextFilter> chain, ValueKind5 mode, bool alternate) {
		switch (mode) {
			case ValueKind5.Collapse: {
				text = this.CollapseLineBreaks(text, alternate ? StringDecoder2.GetString(1580264947) : StringDecoder2.GetString(1580706615), alternate ? StringDecoder2.GetString(1580264839) : string.Empty);
				break;
			}

			case ValueKind5.Replace: {
				text = this.ReplaceLineBreaks(text, alternate ? StringDecoder2.GetString(1580264947) : StringDecoder2.GetString(1580706615), alternate ? StringDecoder2.GetString(1580264839) : string.Empty);
				break;
			}
		}

		foreach (TextFilter filter in chain) {
			text = filter.__nc8fb41e595cffe61f801d7f9(text, scope);
		}

		this.buffer.Append(text);
		// True only when the appended text ends in CR or LF; empty text resets it to false even if
		// the buffer still ends in a break. The separator logic relies on this flag.
		scope.SetIsEnabled(text.Length > 0 && (text[text.Length - 1] == '\r' || text[text.Length - 1] == '\n'));
	}

	/// <summary>
	/// Writes only when PeekScope returns 0, sending everything from the scope's start offset to
	/// the end of the buffer; neither the buffer nor the offset is changed here.
	/// </summary>
	public void Flush(ScopeContext2 scope) {
		if (scope.PeekScope() != 0) {
			return;
		}

		TextWriter writer = scope.GetWriter();
		writer.Write(this.buffer.ToString(scope.GetStartOffset(), this.buffer.Length - scope.GetStartOffset()));
	}

	private sealed class TypeFilterMatch {
		public Type targetType;

		internal bool Matches(TextFilter filter) {
			return filter.GetType() == this.targetType;
		}
	}
}

/// <summary>
/// At depth 0, opening writes a separator unless a break was just written, then a marker, then
/// pushes IndentFormatter; closing pops that filter before its marker. Both markers therefore
/// bypass the pushed filter, while the closing separator still passes through it. Deeper levels
/// only adjust depth.
/// </summary>
internal sealed class ListItemRule : RuleBase2 {
	public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 scope) {
		if (scope.GetDepth() == 0) {
			if (!scope.GetIsEnabled()) {
				scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580694430));
			}

			scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580264549));
			scope.GetEnvironment().PushFilter(new IndentFormatter());
		} else {
			scope.SetDepth(scope.GetDepth() + 1);
		}

		scope.PushScope(AccessLevel.ListItem);
		return false;
	}

	public override bool CanRestore(Element6 element, ScopeContext2 scope) {
		if (!scope.GetIsEnabled() || scope.GetEnvironment().IsEmpty()) {
			scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580694430));
		}

		if (scope.GetDepth() == 0) {
			scope.GetEnvironment().PopFilter();
		}

		scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580264549));
		if (scope.GetDepth() != 0) {
			scope.SetDepth(scope.GetDepth() - 1);
		}

		scope.PopScope();
		return false;
	}

	/// <summary>
	/// Both classifiers return LineBreak whatever scopes they are given.
	/// </summary>
	public override CheckResult ClassifyTarget(ScopeContext2 scope) {
		return CheckResult.LineBreak;
	}

	public override CheckResult ClassifyPair(ScopeContext2 first, ScopeContext2 second) {
		return CheckResult.LineBreak;
	}
}

internal static class DocumentLoader5 {
	/// <summary>
	/// The path is the Uri's local path, or the key's name when there is no Uri. Compile errors
	/// carrying context and other exceptions go to different throw helpers. Both catch blocks
	/// assign null only for definite assignment, and CreateDocumentResult reads document.gpjz, so
	/// it needs a non-null document.
	/// </summary>
	public static ExpressionBase2 LoadDocument(Context6 context, ResourceKey2 key, string source) {
		BoolOption document;
		string path = key.GetUri() != null ? key.GetUri().LocalPath : key.GetName();
		try {
			document = new Compiler2().bocx(source, path);
		} catch (ErrorContextException ex) {
			ContextState state = context.fiuc();
			string message = string.Format(StringDecoder2.GetString(1579501768), path, ex.GetContext());
			ThrowHelper2.ThrowError(state, message);
			document = null;
		} catch (Exception) {
			ThrowHelper2.ThrowWrappedWithCause(context, (ScriptValue2)string.Format(StringDecoder2.GetString(1579501711), path), default(SourceRange));
			document = null;
		}

		return CreateDocumentResult(context, document);
	}

	public static ExpressionBase2 CreateDocumentResult(Context6 context, BoolOption document) {
		return new ModuleSymbol(context, context.fiuc(), document, document.gpjz.Label, false);
	}

	public static ExpressionBase2 LoadFallbackDocument(Context6 context, ResourceKey2 key, string source) {
		ScriptValue2 value;
		// Unlike LoadDocument, the path is null when the key has no Uri, and every exception takes
		// the same wrapped-error path.
		string path = key.GetUri() != null ? key.GetUri().LocalPath : null;
		try {
			value = new Query(context).apid(source);
		} catch (Exception) {
			ThrowHelper2.ThrowWrappedWithCause(context, (ScriptValue2)string.Format(StringDecoder2.GetString(1579501711), path), default(SourceRange));
			value = null;
		}

		return CreateFallbackResult(context, value, key.GetUri() != null ? key.GetUri().LocalPath : null);
	}

	public static ExpressionBase2 CreateFallbackResult(Context6 context, ScriptValue2 value, string path) {
		return new NameSegment(context, context.fiuc(), value, path);
	}
}

internal sealed class ColorInverter : ColorFilterBase {
	/// <summary>
	/// Keeps alpha and subtracts each colour channel from 255, so (alpha, 10, 200, 255) becomes
	/// (alpha, 245, 55, 0).
	/// </summary>
	public override ColorValue9 Chain(ColorValue9 color) {
		return new ColorValue9(color.GetAlpha(), 255 - color.GetRed(), 255 - color.GetGreen(), 255 - color.GetBlue());
	}

	public override IChainable2 GetTag() {
		return new ColorInverter();
	}
}

internal sealed class NamedBinding6 : ModelBase {
	public NamedBinding6(string name, ReportElement element) {
		this.eqwd = name;
		this.target = element;
		this.key = string.Empty;
		this.isActive = false;
		this.isEnabled = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}

	/// <summary>
	/// Copies eqwd, the name given to the constructor, into eqwe.
	/// </summary>
	public override void __nb8defe3c7382b964bf469f5e() {
		this.eqwe = this.eqwd;
	}
}

internal sealed class KindNameProvider : CommandBase2 {
	public override string __nfbaf5ecad6242dc7b16da0df() {
		return StringDecoder2.GetString(1579320753);
	}
}

internal sealed class OpacityState : IResourceResolver {
	/// <summary>
	/// Starts at 255; SetOpacity stores any int without range checks.
	/// </summary>
	private int opacity = 255;

	public OpacityState() : base(StateToken.Opacity) {
	}

	public int GetOpacity() {
		return this.opacity;
	}

	public void SetOpacity(int value) {
		this.opacity = value;
	}
}

internal sealed class FontRecord {
	internal readonly int version;
	internal readonly SegmentArgs metrics;
	internal readonly TaggedOperand outline;
	internal readonly byte[] data;

	/// <summary>
	/// Expects four child elements in fixed order: an integer at index 0, two wrapped structures at
	/// 1 and 2, and the content bytes of index 3.
	/// </summary>
	internal FontRecord(AsnElement element) {
		this.version = element[0].ReadIntegerContent();
		this.metrics = new SegmentArgs(element[1]);
		this.outline = new TaggedOperand(element[2]);
		this.data = element[3].EncodeContent();
	}
}

internal sealed class FontSubsetter5 : GlyphTableWriter {
	private TrackedDocument glyphSet;

	internal void SetGlyphSet(TrackedDocument value) {
		this.glyphSet = value;
	}

	/// <summary>
	/// A glyph counts as present only if it is in the glyph set's cache and the underlying
	/// container also has it.
	/// </summary>
	public override bool HasGlyph(int glyphId) {
		if (!this.glyphSet.GetCache().HasKey(glyphId)) {
			return false;
		}

		return GetContainer().cesl().eddb().HasGlyph(glyphId);
	}

	public override ShapeContainer GetGlyph(uint glyphId) {
		if (!this.glyphSet.GetCache().HasKey((int)glyphId)) {
			return null;
		}

		return GetContainer().cesl().eddb().GetGlyph(glyphId);
	}

	/// <summary>
	/// Copies the bytes of every glyph in the set, in ascending glyph id order, whatever order the
	/// cache keys have. A glyph's span runs between offset-table entries glyphId and glyphId+1; the
	/// reader seeks to eddb().GetLength() plus the start. Example: entries 100 and 160 copy 60
	/// bytes. The scratch buffer grows only when a span exceeds it. FinishWrite assigns the out
	/// values last.
	/// </summary>
	internal override void Serialize(out byte[] data, out uint length, out uint checksum) {
		using (BigEndianReader reader = new BigEndianReader(GetContainer().__n453351afa7953ce51361b762())) {
			length = 0;
			foreach (int glyphId in this.glyphSet.GetCache().Keys) {
				uint start = this.GetSource().edcz().__n13b76f0ad4bb035e637563f1()[glyphId];
				uint end = this.GetSource().edcz().__n13b76f0ad4bb035e637563f1()[glyphId + 1];
				length = length + (uint)Math.Abs((int)(end - start));
			}

			using (MemoryStream stream = new MemoryStream()) {
				using (FontWriter3 writer = new FontWriter3(stream, true)) {
					byte[] buffer = new byte[256];
					for (int glyphId = 0; glyphId < this.GetSource().edcz().__n13b76f0ad4bb035e637563f1().Count; glyphId++) {
						if (this.glyphSet.GetCache().HasKey(glyphId)) {
							uint start = this.GetSource().edcz().__n13b76f0ad4bb035e637563f1()[glyphId];
							uint end = this.GetSource().edcz().__n13b76f0ad4bb035e637563f1()[glyphId + 1];
							reader.Seek(this.GetSource().eddb().GetLength() + start);
							int size = Math.Abs((int)(end - start));
							if (buffer.Length < size) {
								buffer = new byte[size];
							}

							reader.ReadBytes(size, buffer, 0);
							writer.WriteBytes(buffer, size);
						}
					}

					this.FinishWrite(writer, stream, out data, out length, out checksum);
				}
			}
		}
	}
}

/// <summary>
/// Both entry points return null unless the cursor sits on the expected element, then keep the
/// cursor in a field shared by the private readers, so one read must finish before another starts
/// on the same instance.
/// </summary>
internal sealed class StyleReader : IFactory {
	private XmlCursor cursor;

	public ScalableShape ReadFull(XmlCursor reader) {
		if (reader.GetLocalName() != StringDecoder2.GetString(1580274906)) {
			return null;
		}

		this.cursor = reader;
		ScalableShape shape = new ScalableShape();
		this.ReadScalable(shape);
		return shape;
	}

	public ElementGeometry ReadBasic(XmlCursor reader) {
		if (reader.GetLocalName() != StringDecoder2.GetString(1580274906)) {
			return null;
		}

		this.cursor = reader;
		ElementGeometry geometry = new ElementGeometry();
		this.ReadGeometry(geometry);
		return geometry;
	}

	/// <summary>
	/// Reads transform attributes from the current element first, then visits child elements until
	/// FindElement stops, reading size, position, base size and offset children and skipping the
	/// rest. Missing attributes default to 0, and repeated children overwrite earlier values.
	/// </summary>
	private void ReadScalable(ScalableShape shape) {
		this.ReadTransform(shape);
		while (this.cursor.FindElement(StringDecoder2.GetString(1580274906))) {
			string name = this.cursor.GetLocalName();
			if (name == StringDecoder2.GetString(1580274964)) {
				this.ReadSize(shape);
			} else if (name == StringDecoder2.GetString(1580672088)) {
				this.ReadPosition(shape);
			} else if (name == StringDecoder2.GetString(1580867299)) {
				shape.SetBaseWidth(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580377695), 0d));
				shape.SetBaseHeight(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580630770), 0d));
			} else if (name == StringDecoder2.GetString(1580460476)) {
				shape.SetOffsetX(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580719855), 0d));
				shape.SetOffsetY(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580719866), 0d));
			} else {
				this.cursor.SkipElement();
			}
		}
	}

	/// <summary>
	/// Same loop as ReadScalable but without the base-size and offset children, which are skipped
	/// here.
	/// </summary>
	private void ReadGeometry(ElementGeometry geometry) {
		this.ReadTransform(geometry);
		while (this.cursor.FindElement(StringDecoder2.GetString(1580274906))) {
			string name = this.cursor.GetLocalName();
			if (name == StringDecoder2.GetString(1580274964)) {
				this.ReadSize(geometry);
			} else if (name == StringDecoder2.GetString(1580672088)) {
				this.ReadPosition(geometry);
			} else {
				this.cursor.SkipElement();
			}
		}
	}

	private void ReadTransform(ElementGeometry geometry) {
		geometry.SetFlippedX(this.cursor.GetAttributeBool(StringDecoder2.GetString(1580867319), false));
		geometry.SetFlippedY(this.cursor.GetAttributeBool(StringDecoder2.GetString(1580867211), false));
		// Flip flags default to false; rotation is read in degrees and converted through
		// Angle2.FromDegrees.
		geometry.SetRotation(Angle2.FromDegrees(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580864612), 0d)));
	}

	private void ReadPosition(ElementGeometry geometry) {
		geometry.SetX(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580719855), 0d));
		geometry.SetY(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580719866), 0d));
	}

	private void ReadSize(ElementGeometry geometry) {
		geometry.SetWidth(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580377695), 0d));
		geometry.SetHeight(this.cursor.GetAttributeDouble(StringDecoder2.GetString(1580630770), 0d));
	}
}
