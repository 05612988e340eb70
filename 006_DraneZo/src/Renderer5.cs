/// <summary>
/// Collects text in Content through a style-sheet writer, and exposes that text through a
/// hash-keyed field and method dispatch on top of RendererBase. The static Render method is
/// separate from the instance. It turns one segment node into text, wrapping the normalized segment
/// text in an opening piece and in markers chosen from the node's style values. GetBytes turns the
/// collected Content into a byte buffer.
/// </summary>
internal sealed class Renderer5 : RendererBase {
    public TextBuilderWrapper Content;
    public Renderer5() : base(BaseArgs.None) {
        // Initialize is where Content and Target are set; without it, Content stays null and
        // GetBytes would fail.
        Initialize(this);
    }
    protected static void Initialize(Renderer5 renderer) {
        RendererBase.ResetFlags(renderer);
        renderer.Content = new TextBuilderWrapper();
        // Target writes into the same Content wrapper, so text sent to Target becomes the output
        // of GetBytes.
        renderer.Target = new StyleSheetWriter(renderer.Content);
    }
    /// <summary>
    /// Returns a fresh wrapper for each call and does not touch any renderer's Content.
    /// </summary>
    public static TextBuilderWrapper Render(SegmentNode node) {
        TextBuilderWrapper result = new TextBuilderWrapper();
        object style = node.EnsureValue();
        if (style != null) {
            // The opening piece joins two looked-up strings around a numeric style value formatted
            // to one decimal place.
            string opening = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843931292), DoubleComparer.FormatOneDecimal(ValueConverter2.GetNumber(style, StringTable5.Lookup(-844729154), 1280549057, true))), StringTable5.Lookup(-844754352));
            result.Builder.Append(ObjectFormatter.Format(opening));
            // The same numeric style value is read again for each flag test; the three tests look
            // at separate flags of it.
            if (FlagTests.IsBold((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931267));
            }
            if (FlagTests.IsItalic((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931391));
            }
            if (FlagTests.IsUnderline((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931371));
            }
            if (ValueConverter2.ToBoolean(ValueConverter2.GetValue(style, StringTable5.Lookup(-843736053), 706732572, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931367));
            }
            if (ValueConverter2.ToBoolean(ValueConverter2.GetValue(style, StringTable5.Lookup(-843736025), 741163617, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931349));
            }
            // Markers close in the reverse order of opening, so the markup nests. For example,
            // bold plus italic gives bold-open, italic-open, text, italic-close, bold-close.
            string text = StringChecker.Normalize(node.GetText());
            result.Builder.Append(ObjectFormatter.Format(text));
            if (ValueConverter2.ToBoolean(ValueConverter2.GetValue(style, StringTable5.Lookup(-843736025), 741163617, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931331));
            }
            if (ValueConverter2.ToBoolean(ValueConverter2.GetValue(style, StringTable5.Lookup(-843736053), 706732572, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931186));
            }
            if (FlagTests.IsUnderline((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931169));
            }
            if (FlagTests.IsItalic((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931166));
            }
            if (FlagTests.IsBold((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true))) {
                result.Builder.Append(StringTable5.Lookup(-843931147));
            }
            result.Builder.Append(StringTable5.Lookup(-843931144));
        } else {
            string plain = StringChecker.Normalize(node.GetText());
            result.Builder.Append(ObjectFormatter.Format(plain));
        }
        return result;
    }
    public ByteBuffer5 GetBytes() {
        BufferedMemoryStream stream = new BufferedMemoryStream();
        stream.WriteText(Content.Builder.ToString(), null);
        return stream.GetBuffer();
    }
    public void Flush() {
    }
    public override object SetField(string name, int hash, object value, bool strict) {
        // Only this hash sets Content; any other hash, including a name that matches under another
        // hash, goes to the base class.
        if (hash == 5991895) {
            Content = (TextBuilderWrapper)value;
            return value;
        }
        return base.SetField(name, hash, value, strict);
    }
    public override object GetField(string name, int hash, bool strict, bool ignoreCase, bool isStatic) {
        switch (hash) {
        case 5991895:
            return Content;
        // These two hashes are also the method hashes that InvokeMethod handles, so reading them
        // as fields returns an accessor bound to this renderer rather than a value.
        case 1214453688:
            return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
        case 1238895540:
            return new PropertyAccessor(this, StringTable5.Lookup(-843720949), 1238895540);
        default:
            return base.GetField(name, hash, strict, ignoreCase, isStatic);
        }
    }
    public override object InvokeMethod(string name, int hash, object[] arguments) {
        if (hash == 1214453688) {
            // Flush does nothing, so this call always returns null with no side effect.
            Flush();
            return null;
        }
        if (hash == 1238895540) {
            return GetBytes();
        }
        return base.InvokeMethod(name, hash, arguments);
    }
    public override void ListProperties(ElementList3<string> names) {
        // The local property name is added before the base class's names, so it appears first in
        // the list.
        names.Add(StringTable5.Lookup(-844734444));
        base.ListProperties(names);
    }
}
