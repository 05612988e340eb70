/*
 * Holds one level of drawing state. This covers a bit-flag word read by the Is… methods, two
 * fonts, fill and stroke colors, line settings, shading, pattern, kind and two operation lists
 * that are created lazily. A state is built in one of two ways. It can copy another state field by
 * field, which gives it its own operation lists but shares the font, mode and shading objects. Or
 * it can start from flags and an optional parent, taking only the parent's content source and its
 * 0x200 bit. Colors build up through UnionWith until reset, and SetKind keeps the prior kind for
 * GetKindOrDefault.
 */
using System;
using System.Collections.Generic;

internal sealed class GraphicsState {
		/// <summary>
		/// Bit word read by the Is… methods: 0x2 IsStroked, 0x10 IsHidden, 0x20 IsFilled, 0x40
		/// IsDashed, 0x80 IsVisible, 0x100 IsLocked and 0x200 IsClipped; after construction it
		/// changes only through SetFlag and ClearFlag.
		/// </summary>
		private int flags;

		private RenderMode mode;

		internal int Spacing;

		internal int Rise;

		/// <summary>
		/// Kind that was current before the latest SetKind. It stays zero until SetKind has run
		/// twice, and while it is zero GetKindOrDefault falls back to 95.
		/// </summary>
		private int previousKind;

		private int kind;

		private int level;

		private CommandArgs blendMode = CommandArgs.Default;

		private Font2 primaryFont;

		private Font2 secondaryFont;

		private bool marked;

		/// <summary>
		/// Null until the first AddOperation and again after ClearOperations, so readers must
		/// handle null.
		/// </summary>
		private List<Operation> operations;

		private List<Operation> pendingOperations;

		private Pattern pattern;

		/// <summary>
		/// Starts at 135 in both constructors; the copy constructor then overwrites it with the
		/// source's value.
		/// </summary>
		private int precision = 135;

		private double lineWidth;

		private double fontSize;

		private Shading shading;

		private int dashPhase;

		private int miterLimit;

		private int lineCap;

		private int lineJoin;

		private int strokeAlpha;

		private int fillAlpha;

		private ColorValue2 fillColor = ColorValue2.Empty;

		private ColorValue2 strokeColor = ColorValue2.Empty;

		private int tag;

		private RenderMode textMode = RenderMode.Default;

		private ContentSource contentSource;

		/// <summary>
		/// Copies only the fields assigned below; Spacing, Rise, kind, previousKind, dash phase,
		/// miter limit, both alphas and text mode keep their initial values in the copy.
		/// </summary>
		public GraphicsState(GraphicsState other) {
			flags = other.flags;
			level = other.level;
			blendMode = other.blendMode;
			SetMode(other.GetMode());
			secondaryFont = other.secondaryFont;
			primaryFont = other.primaryFont;
			pattern = other.pattern;
			precision = other.precision;
			fontSize = other.fontSize;
			lineWidth = other.lineWidth;
			shading = other.shading;
			lineCap = other.lineCap;
			lineJoin = other.lineJoin;
			// New lists mean adding to the copy leaves the source's lists unchanged, but the
			// Operation objects inside are the same instances.
			CopyOperations(other);
			fillColor = other.fillColor;
			strokeColor = other.strokeColor;
			tag = other.tag;
			contentSource = other.contentSource;
		}

		public GraphicsState(int initialFlags, GraphicsState parent) {
			flags = initialFlags;
			level = 0;
			if (parent != null) {
	            contentSource=parent.contentSource;
				// Of the parent's flags only the 0x200 bit carries over; for example, a parent
				// with 0x220 and initialFlags 0x2 gives 0x202.
				if (parent.IsClipped()) {
					SetFlag(512);
				}
			}
			mode = RenderMode.Default;
			secondaryFont = null;
			primaryFont = null;
		}

		public void CopyOperations(GraphicsState other) {
			if (other.operations != null) {
				operations = new List<Operation>(other.operations);
			}
			if (other.pendingOperations != null) {
				pendingOperations = new List<Operation>(other.pendingOperations);
			}
		}

		public void SetFlag(int flag) {
			SetFlag(flag, enabled: true);
		}

		/// <summary>
		/// Sets or clears every bit in the mask at once; for example, flags 0x22 with
		/// ClearFlag(0x20) gives 0x02, and SetFlag(0x40) then gives 0x62.
		/// </summary>
		public void SetFlag(int flag, bool enabled) {
            if (enabled)
			{
				flags |= flag;
			}
			else
			{
				flags &= ~flag;
			}
		}

		public void ClearFlag(int flag) {
			SetFlag(flag, enabled: false);
		}

		public bool IsClipped() {

            return (flags & 0x200) != 0;
		}

		public bool IsStroked() {

            return (flags & 2) != 0;
		}

		/// <summary>
		/// True only when bit 0x2 is set and a secondary font is present; either one alone gives
		/// false.
		/// </summary>
		public bool HasStrokeFont()
		{
			if ((flags & 2) != 0)
			{
				return secondaryFont != null;
			}
			return false;
		}

		public bool IsFilled() {

            return (flags & 0x20) != 0;
		}

		public bool IsVisible() {
			return (flags & 0x80) != 0;
		}

		public bool IsHidden() {
			return (flags & 0x10) != 0;
		}

		public ColorValue2 GetFillColor() {

            return fillColor;
		}

		public ColorValue2 GetStrokeColor() {
			return strokeColor;
		}

		public void ResetFillColor() {
			fillColor = ColorValue2.Empty;
		}

		public void ResetStrokeColor() {
			strokeColor = ColorValue2.Empty;
		}

		public void ResetColors() {
			ResetStrokeColor();
			ResetFillColor();
		}

		/// <summary>
		/// Stores the UnionWith result instead of the argument, so earlier colors feed into it;
		/// call ResetFillColor first to start from Empty.
		/// </summary>
		public void ApplyFillColor(ColorValue2 color) {

            fillColor = fillColor.UnionWith(color);
		}

		public void ApplyStrokeColor(ColorValue2 color) {
			strokeColor = strokeColor.UnionWith(color);
		}

		public bool HasFillColor() {
			return !GetFillColor().IsEmpty();
		}

		public bool HasStrokeColor() {
			return !GetStrokeColor().IsEmpty();
		}

		public void SetSecondaryFont(Font2 font) {
			secondaryFont = font;
		}

		public Font2 GetSecondaryFont() {

            return secondaryFont;
		}

		public bool IsLocked() {

            return (flags & 0x100) != 0;
		}

		public void SetPrimaryFont(Font2 font) {
			primaryFont = font;
		}

		public Font2 GetPrimaryFont() {
			return primaryFont;
		}

		public void AddOperation(Operation operation) {
			operations ??= new List<Operation>();
			operations.Add(operation);
		}

		/// <summary>
		/// Returns the live list, not a copy, or null when no operation has been added.
		/// </summary>
		public List<Operation> GetOperations()
		{
			if (operations != null)
			{
				return operations;
			}
			return null;
		}

		public void ClearOperations()
		{
			pendingOperations = null;
			operations = null;
		}

		public void AddPendingOperation(Operation operation) {
			pendingOperations ??= new List<Operation>();
			pendingOperations.Add(operation);
		}

		public List<Operation> GetPendingOperations()
		{
			if (pendingOperations != null)
			{
				return pendingOperations;
			}
			return null;
		}

		public void SetMode(RenderMode value)
		{
			mode = value;
		}

		public RenderMode GetMode()
		{
			return mode;
		}
		public void SetLevel(int value) {
			level = value;
		}

		public int GetLevel() {
			return level;
		}

		public void SetPattern(Pattern value) {
			pattern = value;
		}

		public Pattern GetPattern() {

            return pattern;
		}

		public bool IsDashed()
		{
			return (flags & 0x40) != 0;
		}

		public void SetPrecision(int value) {
			precision = value;
		}

		public int GetPrecision() {
			return precision;
		}

		public void SetFontSize(double value) {
			fontSize = value;
		}

		public double GetFontSize() {
			return fontSize;
		}

		public void SetLineWidth(double value) {
			lineWidth = value;
		}

		public double GetLineWidth() {

            return lineWidth;
		}

		public void SetShading(Shading value) {
			shading = value;
		}

		public Shading GetShading() {
			return shading;
		}

		/// <summary>
		/// Replaces the shading object shared after copying with a clone of it, so changes no
		/// longer reach the other state; a null shading stays null.
		/// </summary>
		public void CloneShading() {
			shading = shading?.Clone();
		}

		public int GetLineCap() {
			return lineCap;
		}

		public void SetLineCap(int value) {
			lineCap = value;
		}

		public int GetLineJoin() {
			return lineJoin;
		}

		public void SetLineJoin(int value) {
			lineJoin = value;
		}

		public int GetCurrentKind() {
			return kind;
		}

		/// <summary>
		/// Example: SetKind(a) then SetKind(b) makes this return a; after a single SetKind from a
		/// fresh state it returns 95.
		/// </summary>
		public int GetKindOrDefault()
		{
			if (previousKind != 0)
			{
				return previousKind;
			}
			return 95;
		}

		/// <summary>
		/// Accepts only NOT_SET, FO_BOOKMARK_TREE and PR_FLOAT. An accepted value moves the current
		/// kind into previousKind, and any other value throws ArgumentException with that value
		/// appended, leaving both fields unchanged.
		/// </summary>
		public void SetKind(int value) {
			ValueKind valueKind = (ValueKind)value;
			if (valueKind == ValueKind.NOT_SET || valueKind == ValueKind.FO_BOOKMARK_TREE || valueKind == ValueKind.PR_FLOAT)
			{
				previousKind = kind;
				kind = value;
				return;
			}
			throw new ArgumentException(StringTable.Get(-1308816744) + value);
		}

		public CommandArgs GetBlendMode() {
            return blendMode;
		}

		public void SetBlendMode(CommandArgs mode) {
			blendMode = mode;
		}

		public int GetDashPhase() {
			return dashPhase;
		}

		public void SetDashPhase(int value) {
			dashPhase = value;
		}

		public int GetMiterLimit() {
			return miterLimit;
		}

		public void SetMiterLimit(int value) {
			miterLimit = value;
		}

		public int GetStrokeAlpha() {
			return strokeAlpha;
		}

		public void SetStrokeAlpha(int value) {
			strokeAlpha = value;
		}

		public int GetFillAlpha() {
			return fillAlpha;
		}

		public void SetFillAlpha(int value) {
			fillAlpha = value;
		}

		public override string ToString()
		{
			// Labelled dump of the state. A null mode or font prints a fixed placeholder, and each
			// alpha section is added only when that alpha differs from 9.
			return StringTable.Get(-1308816733) + ((GetMode() == null) ? StringTable.Get(-1309875299) : GetMode().ToString()) + StringTable.Get(-1308817030) + ((GetPrimaryFont() == null) ? StringTable.Get(-1309875299) : GetPrimaryFont().ToString()) + StringTable.Get(-1308817055) + ((GetSecondaryFont() == null) ? StringTable.Get(-1309875299) : GetSecondaryFont().ToString()) + StringTable.Get(-1308817143) + GetLevel() + StringTable.Get(-1308817103) + GetFontSize() + StringTable.Get(-1308816934) + GetLineWidth() + StringTable.Get(-1308816955) + IsLocked() + StringTable.Get(-1308816923) + IsHidden() + StringTable.Get(-1308817019) + IsFilled() + StringTable.Get(-1308816979) + HasStrokeFont() + StringTable.Get(-1308817325) + IsVisible() + StringTable.Get(-1308817284) + IsDashed() + StringTable.Get(-1308817308) + GetFillColor() + StringTable.Get(-1308817404) + GetStrokeColor() + StringTable.Get(-1308817368) + ((strokeAlpha != 9) ? StringTable.Get(-1309904205) : string.Empty) + StringTable.Get(-1309978453) + ((fillAlpha != 9) ? StringTable.Get(-1309928760) : string.Empty) + StringTable.Get(-1309875227);
		}

		public int GetTag() {
			return tag;
		}

		public void SetTag(int value) {
			tag = value;
		}

		public RenderMode GetTextMode() {
			return textMode;
		}

		public void SetTextMode(RenderMode value) {
			textMode = value;
		}

		internal ContentSource GetContentSource() {

            return contentSource;
		}

		internal void SetContentSource(ContentSource source) {
			contentSource = source;
		}
	}
