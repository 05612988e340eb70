/*
 * Holds layout settings for formatted text (wrap mode, line spacing, first-line and later-line
 * indents, and a hyphen symbol) and keeps a dirty flag that the wrap, spacing and indent setters
 * raise. Internal code reads the flag with IsDirty and lowers it with SetDirty(false). CopyOptions
 * builds a new instance from the wrap mode, spacing and both indents.
 */
namespace DraneZo.Text {
    public sealed class TextFormattingOptions : TextOptions {
            private TextFormattingOptions.WordWrapMode wrapMode;
            private TextFormattingOptions.LineSpacingMode lineSpacing;
            private float subsequentLinesIndent;
            private float firstLineIndent;
            /// <summary>
            /// Starts false. Only setters raise it, and only SetDirty lowers it, so both
            /// constructors leave a new instance clean.
            /// </summary>
            private bool isDirty;
            private string hyphenSymbol;
            public TextFormattingOptions(TextFormattingOptions.WordWrapMode wrapMode) {
                this.HyphenSymbol = string.Empty;
                this.wrapMode = wrapMode;
            }
            public TextFormattingOptions() {
                this.HyphenSymbol = string.Empty;
                // Without a mode argument the wrap mode starts as Undefined (3), not the enum
                // default NoWrap (0).
                this.wrapMode = TextFormattingOptions.WordWrapMode.Undefined;
            }
            internal bool IsDirty() {
                return this.isDirty;
            }
            internal void SetDirty(bool dirty) {
                this.isDirty = dirty;
            }
            internal TextFormattingOptions CopyOptions() {
                TextFormattingOptions copy = new TextFormattingOptions(this.WrapMode);
                // Assigning through the setters marks the copy dirty, even though its constructor
                // set the wrap mode directly and left it clean.
                copy.LineSpacing = this.LineSpacing;
                copy.SubsequentLinesIndent = this.SubsequentLinesIndent;
                copy.FirstLineIndent = this.FirstLineIndent;
                return copy;
            }
            public TextFormattingOptions.WordWrapMode WrapMode {
                get {
                    return this.wrapMode;
                }
                set {
                    this.wrapMode = value;
                    this.SetDirty(true);
                }
            }
            public TextFormattingOptions.LineSpacingMode LineSpacing {
                get {
                    return this.lineSpacing;
                }
                set {
                    this.lineSpacing = value;
                    this.SetDirty(true);
                }
            }
            public string HyphenSymbol {
                get {
                    return this.hyphenSymbol;
                }
                // Unlike the other setters, this one leaves the dirty flag unchanged.
                set {
                    this.hyphenSymbol = value;
                }
            }
            public float SubsequentLinesIndent {
                get {
                    return this.subsequentLinesIndent;
                }
                set {
                    this.subsequentLinesIndent = value;
                    this.SetDirty(true);
                }
            }
            public float FirstLineIndent {
                get {
                    return this.firstLineIndent;
                }
                set {
                    this.firstLineIndent = value;
                    this.SetDirty(true);
                }
            }
            public enum LineSpacingMode : int {
                FontSize = 0,
                FullSize = 1,
            }
            public enum WordWrapMode : int {
                NoWrap = 0,
                DiscretionaryHyphenation = 1,
                ByWords = 2,
                Undefined = 3,
            }
    }
}
