 /// <summary>
 /// Defines a fixed code-point lookup table, an image-export settings object, a tree node with
 /// header, children and footer, and two tokens that parse and re-emit their own text.
 /// FullWidthCharMap returns 100 bindings, covering 65275 through 65376 in ascending order. Each
 /// binding pairs an index or index range with EntryFlags and, for mapped entries, a replacement
 /// sequence. ImageExportOptions2 and GroupNode4 mostly hold state behind get/set pairs, and
 /// GroupNode4 hands itself to a visitor. NumberedToken3 and TerminatedText read the input from its
 /// third character onward, store the result, and rebuild text around a key string from
 /// StringDecoder2.
 /// </summary>
 internal sealed class FullWidthCharMap : RangeTableBase<FullWidthCharMap> {
/// <summary>
/// Builds a new array on every call, so one caller's changes to the returned bindings are not seen
/// by another caller.
/// </summary>
protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f() {

            // Two entries use RangeValidator and the rest use IndexComparer, in ascending order
            // without skipped values. Flag sets used are Mapped, Mapped|Disallowed, Disallowed
            // alone and Ignored alone. Replacements can be longer than one value: 65275 maps to
            // the pair {1604, 1575}. The run 65313–65338 and the run 65345–65370 both map onto
            // 97–122, so 65313 and 65345 each give 97. The declared size of 100 must match the
            // initializer count, or the code will not compile.
            var bindings = new ResolvedBinding[100] {

new ResolvedBinding(new RangeValidator(65275, 65276), EntryFlags.Mapped, new int[2] { 1604, 1575 }),
new ResolvedBinding(new RangeValidator(65277, 65278), EntryFlags.Disallowed),
new ResolvedBinding(new IndexComparer(65279), EntryFlags.Ignored),
new ResolvedBinding(new IndexComparer(65280), EntryFlags.Disallowed),
new ResolvedBinding(new IndexComparer(65281), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 33 }),
new ResolvedBinding(new IndexComparer(65282), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 34 }),
new ResolvedBinding(new IndexComparer(65283), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 35 }),
new ResolvedBinding(new IndexComparer(65284), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 36 }),
new ResolvedBinding(new IndexComparer(65285), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 37 }),
new ResolvedBinding(new IndexComparer(65286), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 38 }),

new ResolvedBinding(new IndexComparer(65287), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 39 }),
new ResolvedBinding(new IndexComparer(65288), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 40 }),
new ResolvedBinding(new IndexComparer(65289), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 41 }),
new ResolvedBinding(new IndexComparer(65290), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 42 }),
new ResolvedBinding(new IndexComparer(65291), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 43 }),
new ResolvedBinding(new IndexComparer(65292), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 44 }),
new ResolvedBinding(new IndexComparer(65293), EntryFlags.Mapped, new int[1] { 45 }),
new ResolvedBinding(new IndexComparer(65294), EntryFlags.Mapped, new int[1] { 46 }),
new ResolvedBinding(new IndexComparer(65295), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 47 }),
new ResolvedBinding(new IndexComparer(65296), EntryFlags.Mapped, new int[1] { 48 }),

new ResolvedBinding(new IndexComparer(65297), EntryFlags.Mapped, new int[1] { 49 }),
new ResolvedBinding(new IndexComparer(65298), EntryFlags.Mapped, new int[1] { 50 }),
new ResolvedBinding(new IndexComparer(65299), EntryFlags.Mapped, new int[1] { 51 }),
new ResolvedBinding(new IndexComparer(65300), EntryFlags.Mapped, new int[1] { 52 }),
new ResolvedBinding(new IndexComparer(65301), EntryFlags.Mapped, new int[1] { 53 }),
new ResolvedBinding(new IndexComparer(65302), EntryFlags.Mapped, new int[1] { 54 }),
new ResolvedBinding(new IndexComparer(65303), EntryFlags.Mapped, new int[1] { 55 }),
new ResolvedBinding(new IndexComparer(65304), EntryFlags.Mapped, new int[1] { 56 }),
new ResolvedBinding(new IndexComparer(65305), EntryFlags.Mapped, new int[1] { 57 }),
new ResolvedBinding(new IndexComparer(65306), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 58 }),

new ResolvedBinding(new IndexComparer(65307), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 59 }),
new ResolvedBinding(new IndexComparer(65308), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 60 }),
new ResolvedBinding(new IndexComparer(65309), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 61 }),
new ResolvedBinding(new IndexComparer(65310), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 62 }),
new ResolvedBinding(new IndexComparer(65311), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 63 }),
new ResolvedBinding(new IndexComparer(65312), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 64 }),
new ResolvedBinding(new IndexComparer(65313), EntryFlags.Mapped, new int[1] { 97 }),
new ResolvedBinding(new IndexComparer(65314), EntryFlags.Mapped, new int[1] { 98 }),
new ResolvedBinding(new IndexComparer(65315), EntryFlags.Mapped, new int[1] { 99 }),
new ResolvedBinding(new IndexComparer(65316), EntryFlags.Mapped, new int[1] { 100 }),

new ResolvedBinding(new IndexComparer(65317), EntryFlags.Mapped, new int[1] { 101 }),
new ResolvedBinding(new IndexComparer(65318), EntryFlags.Mapped, new int[1] { 102 }),
new ResolvedBinding(new IndexComparer(65319), EntryFlags.Mapped, new int[1] { 103 }),
new ResolvedBinding(new IndexComparer(65320), EntryFlags.Mapped, new int[1] { 104 }),
new ResolvedBinding(new IndexComparer(65321), EntryFlags.Mapped, new int[1] { 105 }),
new ResolvedBinding(new IndexComparer(65322), EntryFlags.Mapped, new int[1] { 106 }),
new ResolvedBinding(new IndexComparer(65323), EntryFlags.Mapped, new int[1] { 107 }),
new ResolvedBinding(new IndexComparer(65324), EntryFlags.Mapped, new int[1] { 108 }),
new ResolvedBinding(new IndexComparer(65325), EntryFlags.Mapped, new int[1] { 109 }),
new ResolvedBinding(new IndexComparer(65326), EntryFlags.Mapped, new int[1] { 110 }),

new ResolvedBinding(new IndexComparer(65327), EntryFlags.Mapped, new int[1] { 111 }),
new ResolvedBinding(new IndexComparer(65328), EntryFlags.Mapped, new int[1] { 112 }),
new ResolvedBinding(new IndexComparer(65329), EntryFlags.Mapped, new int[1] { 113 }),
new ResolvedBinding(new IndexComparer(65330), EntryFlags.Mapped, new int[1] { 114 }),
new ResolvedBinding(new IndexComparer(65331), EntryFlags.Mapped, new int[1] { 115 }),
new ResolvedBinding(new IndexComparer(65332), EntryFlags.Mapped, new int[1] { 116 }),
new ResolvedBinding(new IndexComparer(65333), EntryFlags.Mapped, new int[1] { 117 }),
new ResolvedBinding(new IndexComparer(65334), EntryFlags.Mapped, new int[1] { 118 }),
new ResolvedBinding(new IndexComparer(65335), EntryFlags.Mapped, new int[1] { 119 }),
new ResolvedBinding(new IndexComparer(65336), EntryFlags.Mapped, new int[1] { 120 }),

new ResolvedBinding(new IndexComparer(65337), EntryFlags.Mapped, new int[1] { 121 }),
new ResolvedBinding(new IndexComparer(65338), EntryFlags.Mapped, new int[1] { 122 }),
new ResolvedBinding(new IndexComparer(65339), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 91 }),
new ResolvedBinding(new IndexComparer(65340), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 92 }),
new ResolvedBinding(new IndexComparer(65341), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 93 }),
new ResolvedBinding(new IndexComparer(65342), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 94 }),
new ResolvedBinding(new IndexComparer(65343), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 95 }),
new ResolvedBinding(new IndexComparer(65344), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 96 }),
new ResolvedBinding(new IndexComparer(65345), EntryFlags.Mapped, new int[1] { 97 }),
new ResolvedBinding(new IndexComparer(65346), EntryFlags.Mapped, new int[1] { 98 }),

new ResolvedBinding(new IndexComparer(65347), EntryFlags.Mapped, new int[1] { 99 }),
new ResolvedBinding(new IndexComparer(65348), EntryFlags.Mapped, new int[1] { 100 }),
new ResolvedBinding(new IndexComparer(65349), EntryFlags.Mapped, new int[1] { 101 }),
new ResolvedBinding(new IndexComparer(65350), EntryFlags.Mapped, new int[1] { 102 }),
new ResolvedBinding(new IndexComparer(65351), EntryFlags.Mapped, new int[1] { 103 }),
new ResolvedBinding(new IndexComparer(65352), EntryFlags.Mapped, new int[1] { 104 }),
new ResolvedBinding(new IndexComparer(65353), EntryFlags.Mapped, new int[1] { 105 }),
new ResolvedBinding(new IndexComparer(65354), EntryFlags.Mapped, new int[1] { 106 }),
new ResolvedBinding(new IndexComparer(65355), EntryFlags.Mapped, new int[1] { 107 }),
new ResolvedBinding(new IndexComparer(65356), EntryFlags.Mapped, new int[1] { 108 }),

new ResolvedBinding(new IndexComparer(65357), EntryFlags.Mapped, new int[1] { 109 }),
new ResolvedBinding(new IndexComparer(65358), EntryFlags.Mapped, new int[1] { 110 }),
new ResolvedBinding(new IndexComparer(65359), EntryFlags.Mapped, new int[1] { 111 }),
new ResolvedBinding(new IndexComparer(65360), EntryFlags.Mapped, new int[1] { 112 }),
new ResolvedBinding(new IndexComparer(65361), EntryFlags.Mapped, new int[1] { 113 }),
new ResolvedBinding(new IndexComparer(65362), EntryFlags.Mapped, new int[1] { 114 }),
new ResolvedBinding(new IndexComparer(65363), EntryFlags.Mapped, new int[1] { 115 }),
new ResolvedBinding(new IndexComparer(65364), EntryFlags.Mapped, new int[1] { 116 }),
new ResolvedBinding(new IndexComparer(65365), EntryFlags.Mapped, new int[1] { 117 }),
new ResolvedBinding(new IndexComparer(65366), EntryFlags.Mapped, new int[1] { 118 }),

new ResolvedBinding(new IndexComparer(65367), EntryFlags.Mapped, new int[1] { 119 }),
new ResolvedBinding(new IndexComparer(65368), EntryFlags.Mapped, new int[1] { 120 }),
new ResolvedBinding(new IndexComparer(65369), EntryFlags.Mapped, new int[1] { 121 }),
new ResolvedBinding(new IndexComparer(65370), EntryFlags.Mapped, new int[1] { 122 }),
new ResolvedBinding(new IndexComparer(65371), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 123 }),
new ResolvedBinding(new IndexComparer(65372), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 124 }),
new ResolvedBinding(new IndexComparer(65373), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 125 }),
new ResolvedBinding(new IndexComparer(65374), EntryFlags.Mapped | EntryFlags.Disallowed, new int[1] { 126 }),
new ResolvedBinding(new IndexComparer(65375), EntryFlags.Mapped, new int[1] { 10629 }),
new ResolvedBinding(new IndexComparer(65376), EntryFlags.Mapped, new int[1] { 10630 })
};

            // Returns the array built above. It is not stored in a field here.
            return bindings;
        }
    }
 /// <summary>
 /// Export settings for bitmap output, layered over ConversionSettings. Fields are reached only
 /// through the Get/Set method pairs below.
 /// </summary>
 internal sealed class ImageExportOptions2 : ConversionSettings {

        /// <summary>
        /// Null until SetClipRegion is called, so readers must handle a missing value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<RenderQuality> clipRegion;

        /// <summary>
        /// Holds 0 from field initialization; every constructor except the bool-only one then sets
        /// it to 96.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private float resolution;

        /// <summary>
        /// False unless SetUseTransparency is called; no constructor changes it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool useTransparency;

        /// <summary>
        /// Png is used by every constructor that takes no BitmapFormat argument.
        /// </summary>
        private BitmapFormat format = BitmapFormat.Png;

    public ImageExportOptions2() {
        SetResolution(96f);
    }

    /// <summary>
    /// Assigns format before setting resolution; the two steps are independent, so their order does
    /// not matter.
    /// </summary>
    public ImageExportOptions2(BitmapFormat format) {
        this.format = format;
        SetResolution(96f);
    }

    /// <summary>
    /// Hands the SizeWrapper to the base constructor and keeps format at Png.
    /// </summary>
    public ImageExportOptions2(SizeWrapper options) : base(options) {
        SetResolution(96f);
    }

    public ImageExportOptions2(SizeWrapper options, BitmapFormat format) : base(options) {
        this.format = format;
        SetResolution(96f);
    }

    /// <summary>
    /// Passes only the flag to the base; no SizeWrapper is involved.
    /// </summary>
    public ImageExportOptions2(BitmapFormat format, bool flag) : base(flag) {
        this.format = format;
        SetResolution(96f);
    }

    /// <summary>
    /// The base receives the arguments in the order (flag, options), which is the reverse of this
    /// constructor's parameter order.
    /// </summary>
    public ImageExportOptions2(SizeWrapper options, bool flag) : base(flag, options) {
        SetResolution(96f);
    }

    public ImageExportOptions2(SizeWrapper options, BitmapFormat format, bool flag) : base(flag, options) {
        this.format = format;
        SetResolution(96f);
    }

    /// <summary>
    /// Leaves format at Png and does not call SetResolution, so GetResolution returns 0 until it is
    /// set explicitly.
    /// </summary>
    public ImageExportOptions2(bool flag) : base(flag) { }

        public System.Nullable<RenderQuality> GetClipRegion() {
                return clipRegion;
            }
            
        public void SetClipRegion(System.Nullable<RenderQuality> value) {
            clipRegion = value;
        }

        public float GetResolution() {
                return resolution;
            }
            
        /// <summary>
        /// Stores the value as given, with no range check; zero or negative values are accepted.
        /// </summary>
        public void SetResolution(float value) {
            resolution = value;
        }

        public BitmapFormat GetFormat() {
                return format;
            }
            
        public void SetFormat(BitmapFormat value) {
            format = value;
        }
        
        public bool GetUseTransparency() {
                return useTransparency;
            }
            
        public void SetUseTransparency(bool value) {
            useTransparency = value;
        }
    }

    /// <summary>
    /// Marked serializable, so the header, children and footer fields take part in serialization.
    /// </summary>
    [System.Serializable]
 internal sealed class GroupNode4 : ElementBase5 {

        /// <summary>
        /// Null until SetHeader is called.
        /// </summary>
        private ElementBase5 header;

        /// <summary>
        /// Created empty by the constructor and never replaced afterwards, because SetChildren is
        /// private. Callers add and remove children through the list from GetChildren.
        /// </summary>
        private System.Collections.Generic.List<ElementNode7> children;

        /// <summary>
        /// Null until SetFooter is called.
        /// </summary>
        private ElementBase5 footer;

        public GroupNode4() {
            SetChildren(new System.Collections.Generic.List<ElementNode7>());
        }

        public ElementBase5 GetHeader() {
                return header;
            }
            
        public void SetHeader(ElementBase5 value) {
            header = value;
        }
        
        /// <summary>
        /// Returns the live list rather than a copy, so changes made by a caller alter this node
        /// directly.
        /// </summary>
        public System.Collections.Generic.List<ElementNode7> GetChildren() {
                return children;
            }
            
        private void SetChildren(System.Collections.Generic.List<ElementNode7> value) {
            children = value;
        }
        
        public ElementBase5 GetFooter() {
                return footer;
            }
            
        public void SetFooter(ElementBase5 value) {
            footer = value;
        }

/// <summary>
/// The debugger steps over this method. It performs double dispatch: the visitor receives this node
/// through VisitClass and decides what to do with it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]

        public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
        {
            visitor.VisitClass(this);
        }
    }

    /// <summary>
    /// Token that carries an integer and an enabled state, both set by parsing the input text.
    /// </summary>
    internal sealed class NumberedToken3 : NumberFormatterBase {

        /// <summary>
        /// Stays 0 until a parse with input longer than two characters, or a SetNumber call.
        /// </summary>
        internal int number;

/// <summary>
/// The key string comes from StringDecoder2. ToString reuses the same key as its prefix when
/// enabled, so parsing and printing share one prefix.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]

        public override string GetKey() => 
            StringDecoder2.GetString(1581197302);

        /// <summary>
        /// Skips the first two characters and parses the rest as an integer. For example, a
        /// five-character input ending in "123" sets number to 123 and enables the token. Input of
        /// length 0–2 changes nothing. Non-numeric text makes int.Parse throw FormatException, and
        /// text too large for an int makes it throw OverflowException; in both cases IsEnabled is
        /// not set. The method returns 0 in both paths.
        /// </summary>
        public override int __nffe9dc188f2578eaab895e81(string name) {
            if (name.Length > 2) 
            {
                number = int.Parse(name.Substring(2));
                IsEnabled = true;
            }
            return 0;
        }
        
        /// <summary>
        /// Passes the stored number to the object returned by the context's first call; no
        /// conversion happens here.
        /// </summary>
        public override void Accept(IGraphicsContext3 context) {
            context.__na319ac8a7cbbde6d27a2be11().__naecb7c8e673deaa38ee92046(number);
        }
        
        /// <summary>
        /// When enabled, the output is the key, then the number in decimal, then a second decoded
        /// string; otherwise it is a third decoded string and the number is omitted.
        /// </summary>
        public override string ToString() => 
            IsEnabled ? StringDecoder2.GetString(1581197302) + number.ToString() + StringDecoder2.GetString(1580697006) : StringDecoder2.GetString(1581197193);
            
        public int GetNumber() {
                return number;
            }
            
        /// <summary>
        /// Only the number changes; IsEnabled keeps its current value, so ToString may still print
        /// the disabled form.
        /// </summary>
        public void SetNumber(int value) {
            number = value;
        }
    }

    /// <summary>
    /// Token holding literal text that can be closed by a separator character taken from a
    /// SeparatorSpec.
    /// </summary>
    internal sealed class TerminatedText : NumberFormatterBase {

        private string text;

        /// <summary>
        /// Read by both parsing and ToString; the parse method uses it without assigning it, so it
        /// must be set before parsing.
        /// </summary>
        private SeparatorSpec terminator;

[System.Runtime.CompilerServices.SpecialName]

        public override string GetKey() => 
            StringDecoder2.GetString(1581196416);
            
        public string GetText() {
                return text;
            }
            
        public void SetText(string value) {
            text = value;
        }
        
        public SeparatorSpec GetTerminator() {
                return terminator;
            }
            
        public void SetTerminator(SeparatorSpec value) {
            terminator = value;
        }
        
        /// <summary>
        /// Stores everything from the third character onward; input shorter than two characters
        /// makes Substring throw. The separator is added to the stored text only when
        /// terminator.GetCount() is 0. For example, input "xxab" with a count of 0 and separator 59
        /// stores "ab" followed by (char)59. Both paths return 0.
        /// </summary>
        public override int __nffe9dc188f2578eaab895e81(string name) {
            text = name.Substring(2);
            if (terminator.GetCount() != 0)
                return 0;
            text = text + (char) terminator.GetSeparator();
            return 0;
        }
        
        public override void Accept(IGraphicsContext3 context) {
            // Sends the stored text, including any separator added during parsing, to ShowText.
            context.__na319ac8a7cbbde6d27a2be11().ShowText(text);
        }
        
        public override string ToString() {
            // Adds the separator when the count is nonzero or when the text does not already end
            // with it. Text parsed with a count of 0 already ends with the separator, so the
            // second return avoids adding it twice. With a nonzero count the separator appears
            // only in this output, not in the stored text.
            if (terminator.GetCount() != 0 || !text.EndsWith(((char) terminator.GetSeparator()).ToString()))
                return StringDecoder2.GetString(1581196416) + text + (char) terminator.GetSeparator();
            return StringDecoder2.GetString(1581196416) + text;
        }
    }
