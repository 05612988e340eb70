/// <summary>
/// Maps three barcode symbology values to names and back, builds a fixed table of code-point
/// entries, resolves a requested name against a list of supported names, and finds dictionary
/// prefixes at the start of a text with a character trie. Other types run a stack operator that
/// works out color components over three calls, and write markup elements and path segments as
/// text. In the markup writer, lengths are divided by 0.75 before output, and one section writer
/// keeps its shared state in a closure object whose delegates call one another. Most literal
/// strings come from StringDecoder2 by number, so equal numbers mean equal strings.
/// </summary>
internal sealed class SymbologyMapper
{
    /// <summary>
    /// Returns one of three names, the same three that ParseSymbology compares against, so the two
    /// methods undo each other for PDF417, QRCode and DataMatrix.
    /// </summary>
    public static string SymbologyName(DraneZo.Forms.Symbology symbology)
    {
        switch (symbology)
        {
            case DraneZo.Forms.Symbology.PDF417:
                return StringDecoder2.GetString(1581027546);
            case DraneZo.Forms.Symbology.QRCode:
                return StringDecoder2.GetString(1581027561);
            case DraneZo.Forms.Symbology.DataMatrix:
                return StringDecoder2.GetString(1581027580);
            // Any other enum value, including an integer cast to the enum, ends here and throws
            // NotSupportedException with the same message ParseSymbology uses.
            default:
                throw new System.NotSupportedException(StringDecoder2.GetString(1581219492));
        }
    }

    /// <summary>
    /// Compares with the string == operator, which is ordinal, so the name must match exactly. A
    /// null or unknown name passes all three tests and reaches the throw.
    /// </summary>
    public static DraneZo.Forms.Symbology ParseSymbology(string name)
    {
        if (name == StringDecoder2.GetString(1581027546))
        {
            return DraneZo.Forms.Symbology.PDF417;
        }
        else if (name == StringDecoder2.GetString(1581027561))
        {
            return DraneZo.Forms.Symbology.QRCode;
        }
        else if (name == StringDecoder2.GetString(1581027580))
        {
            return DraneZo.Forms.Symbology.DataMatrix;
        }
        throw new System.NotSupportedException(StringDecoder2.GetString(1581219492));
    }
}

/// <summary>
/// Supplies a fixed table of code-point entries to RangeTableBase. IndexComparer rows hold one code
/// point and RangeValidator rows hold two bounds.
/// </summary>
internal sealed class UnicodeRangeTableBuilder : RangeTableBase<UnicodeRangeTableBuilder>
{
    /// <summary>
    /// Builds a new array on each call. Rows run in ascending order from 42620 to 42843, and each
    /// row starts one past where the previous one ends, for example 42620–42621 followed by 42622.
    /// Keep that run when inserting rows. HasMapping rows carry an int array. From 42624 to 42650
    /// each even point maps to the next odd point, for example 42624 maps to 42625. 42652 and 42653
    /// map to 1098 and 1100. 42798 maps to 42799, which begins the range 42799–42801 instead of a
    /// single row.
    /// </summary>
    protected override ResolvedBinding[] CreateEntries()
    {
        return new ResolvedBinding[]
        {
            new ResolvedBinding(new RangeValidator(42620, 42621), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42622), EntryFlags.None, JoiningType2.None),
            new ResolvedBinding(new IndexComparer(42623), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42624), EntryFlags.HasMapping, new int[] { 42625 }),
            new ResolvedBinding(new IndexComparer(42625), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42626), EntryFlags.HasMapping, new int[] { 42627 }),
            new ResolvedBinding(new IndexComparer(42627), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42628), EntryFlags.HasMapping, new int[] { 42629 }),
            new ResolvedBinding(new IndexComparer(42629), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42630), EntryFlags.HasMapping, new int[] { 42631 }),
            new ResolvedBinding(new IndexComparer(42631), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42632), EntryFlags.HasMapping, new int[] { 42633 }),
            new ResolvedBinding(new IndexComparer(42633), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42634), EntryFlags.HasMapping, new int[] { 42635 }),
            new ResolvedBinding(new IndexComparer(42635), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42636), EntryFlags.HasMapping, new int[] { 42637 }),
            new ResolvedBinding(new IndexComparer(42637), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42638), EntryFlags.HasMapping, new int[] { 42639 }),
            new ResolvedBinding(new IndexComparer(42639), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42640), EntryFlags.HasMapping, new int[] { 42641 }),
            new ResolvedBinding(new IndexComparer(42641), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42642), EntryFlags.HasMapping, new int[] { 42643 }),
            new ResolvedBinding(new IndexComparer(42643), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42644), EntryFlags.HasMapping, new int[] { 42645 }),
            new ResolvedBinding(new IndexComparer(42645), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42646), EntryFlags.HasMapping, new int[] { 42647 }),
            new ResolvedBinding(new IndexComparer(42647), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42648), EntryFlags.HasMapping, new int[] { 42649 }),
            new ResolvedBinding(new IndexComparer(42649), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42650), EntryFlags.HasMapping, new int[] { 42651 }),
            new ResolvedBinding(new IndexComparer(42651), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42652), EntryFlags.HasMapping, new int[] { 1098 }),
            new ResolvedBinding(new IndexComparer(42653), EntryFlags.HasMapping, new int[] { 1100 }),
            new ResolvedBinding(new IndexComparer(42654), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42655), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(42656, 42725), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(42726, 42735), EntryFlags.None, JoiningType2.None),
            new ResolvedBinding(new RangeValidator(42736, 42737), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(42738, 42743), EntryFlags.None, JoiningType2.None),
            new ResolvedBinding(new RangeValidator(42744, 42751), EntryFlags.Unassigned),
            new ResolvedBinding(new RangeValidator(42752, 42774), EntryFlags.None, JoiningType2.None),
            new ResolvedBinding(new RangeValidator(42775, 42778), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(42779, 42783), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(42784, 42785), EntryFlags.None, JoiningType2.None),
            new ResolvedBinding(new IndexComparer(42786), EntryFlags.HasMapping, new int[] { 42787 }),
            new ResolvedBinding(new IndexComparer(42787), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42788), EntryFlags.HasMapping, new int[] { 42789 }),
            new ResolvedBinding(new IndexComparer(42789), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42790), EntryFlags.HasMapping, new int[] { 42791 }),
            new ResolvedBinding(new IndexComparer(42791), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42792), EntryFlags.HasMapping, new int[] { 42793 }),
            new ResolvedBinding(new IndexComparer(42793), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42794), EntryFlags.HasMapping, new int[] { 42795 }),
            new ResolvedBinding(new IndexComparer(42795), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42796), EntryFlags.HasMapping, new int[] { 42797 }),
            new ResolvedBinding(new IndexComparer(42797), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42798), EntryFlags.HasMapping, new int[] { 42799 }),
            new ResolvedBinding(new RangeValidator(42799, 42801), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42802), EntryFlags.HasMapping, new int[] { 42803 }),
            new ResolvedBinding(new IndexComparer(42803), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42804), EntryFlags.HasMapping, new int[] { 42805 }),
            new ResolvedBinding(new IndexComparer(42805), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42806), EntryFlags.HasMapping, new int[] { 42807 }),
            new ResolvedBinding(new IndexComparer(42807), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42808), EntryFlags.HasMapping, new int[] { 42809 }),
            new ResolvedBinding(new IndexComparer(42809), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42810), EntryFlags.HasMapping, new int[] { 42811 }),
            new ResolvedBinding(new IndexComparer(42811), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42812), EntryFlags.HasMapping, new int[] { 42813 }),
            new ResolvedBinding(new IndexComparer(42813), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42814), EntryFlags.HasMapping, new int[] { 42815 }),
            new ResolvedBinding(new IndexComparer(42815), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42816), EntryFlags.HasMapping, new int[] { 42817 }),
            new ResolvedBinding(new IndexComparer(42817), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42818), EntryFlags.HasMapping, new int[] { 42819 }),
            new ResolvedBinding(new IndexComparer(42819), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42820), EntryFlags.HasMapping, new int[] { 42821 }),
            new ResolvedBinding(new IndexComparer(42821), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42822), EntryFlags.HasMapping, new int[] { 42823 }),
            new ResolvedBinding(new IndexComparer(42823), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42824), EntryFlags.HasMapping, new int[] { 42825 }),
            new ResolvedBinding(new IndexComparer(42825), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42826), EntryFlags.HasMapping, new int[] { 42827 }),
            new ResolvedBinding(new IndexComparer(42827), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42828), EntryFlags.HasMapping, new int[] { 42829 }),
            new ResolvedBinding(new IndexComparer(42829), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42830), EntryFlags.HasMapping, new int[] { 42831 }),
            new ResolvedBinding(new IndexComparer(42831), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42832), EntryFlags.HasMapping, new int[] { 42833 }),
            new ResolvedBinding(new IndexComparer(42833), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42834), EntryFlags.HasMapping, new int[] { 42835 }),
            new ResolvedBinding(new IndexComparer(42835), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42836), EntryFlags.HasMapping, new int[] { 42837 }),
            new ResolvedBinding(new IndexComparer(42837), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42838), EntryFlags.HasMapping, new int[] { 42839 }),
            new ResolvedBinding(new IndexComparer(42839), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42840), EntryFlags.HasMapping, new int[] { 42841 }),
            new ResolvedBinding(new IndexComparer(42841), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(42842), EntryFlags.HasMapping, new int[] { 42843 }),
            new ResolvedBinding(new IndexComparer(42843), EntryFlags.None),
        };
    }
}

/// <summary>
/// Resolves a name to itself when it appears in the supported list, and otherwise to the default
/// key set in the constructor.
/// </summary>
internal sealed class FallbackNameResolver : ModelBase
{
    /// <summary>
    /// List of accepted names, searched as one string by Resolve.
    /// </summary>
    private string supportedNames = StringDecoder2.GetString(1580609126);

    /// <summary>
    /// Stores the requested name and the element, and sets the fallback key that Resolve returns
    /// when the name is not accepted.
    /// </summary>
    public FallbackNameResolver(string requestedName, ReportElement element)
    {
        name = requestedName;
        target = element;
        key = StringDecoder2.GetString(1580706923);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Resolve()
    {
        // Sets the fallback first, so a name that fails the check below leaves resolvedName equal
        // to key.
        resolvedName = key;

        // One specific requested name is not used as given. It is replaced by an attribute value
        // read from the target element's context, and that value is then checked like any other
        // name.
        if (name.Equals(StringDecoder2.GetString(1580722336)))
        {
            name = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580663381));
        }

        // The same separator string is placed on both sides of the name. A match therefore counts
        // only where the list has that separator on both sides, so a name that is just part of a
        // longer listed name does not match.
        if (UtilityHelpers.Contains(supportedNames, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
        {
            resolvedName = name;
        }
    }
}

/// <summary>
/// Trie node whose children are keyed by the next character. Each node keeps the full text from the
/// root down to itself, so "abc" is stored on the node reached through 'a', 'b', 'c'.
/// </summary>
internal sealed class PrefixTrieNode
{
    private readonly string prefix;
    private readonly System.Collections.Generic.Dictionary<char, PrefixTrieNode> children = new System.Collections.Generic.Dictionary<char, PrefixTrieNode>();

    /// <summary>
    /// The root is made with the empty default prefix.
    /// </summary>
    internal PrefixTrieNode(string nodePrefix = "") { prefix = nodePrefix; }

    internal string GetPrefix() { return prefix; }

    internal System.Collections.Generic.Dictionary<char, PrefixTrieNode> GetChildren() { return children; }

    /// <summary>
    /// Clears only the root's children, so the whole old tree is dropped before the words are
    /// inserted. Shared beginnings reuse nodes, and duplicate words change nothing. No end-of-word
    /// mark is kept, so a word that is a prefix of another leaves no separate trace. An empty word
    /// adds nothing.
    /// </summary>
    internal void Build(System.Collections.Generic.ICollection<string> words)
    {
        children.Clear();
        foreach (string word in words)
        {
            PrefixTrieNode node = this;
            // Accumulates the characters walked so far, and this becomes the stored prefix of each
            // node created below.
            System.Text.StringBuilder path = new System.Text.StringBuilder();
            for (int index = 0; index < word.Length; index++)
            {
                path.Append(word[index]);
                // The assignment inside Add both inserts the new child and moves node onto it, so
                // the next character is added beneath it.
                if (!node.GetChildren().ContainsKey(word[index])) { node.GetChildren().Add(word[index], node = new PrefixTrieNode(path.ToString())); }
                else { node = node.GetChildren()[word[index]]; }
            }
        }
    }

    /// <summary>
    /// Walks from the root while the next text character is a child and collects the characters.
    /// The result is the deepest trie path matching the start of text, not necessarily a whole
    /// inserted word. An empty text gives an empty match.
    /// </summary>
    internal string LongestPrefix(string text)
    {
        int index, length;
        PrefixTrieNode node;
        System.Text.StringBuilder matched = new System.Text.StringBuilder();
        for (index = 0, node = this; index < text.Length && node.GetChildren().ContainsKey(text[index]); node = node.GetChildren()[text[index]], index++) { matched.Append(text[index]); }
        string result = matched.ToString();
        length = result.Length;
        // Rejects a match that cuts a word in two. With words {"in"} and text "inch", the match
        // "in" ends in a letter and 'c' follows, so the fixed string is returned instead. "in2"
        // returns "in". A one-character match is never rejected.
        if (length > 1 && char.IsLetter(result[length - 1]) && length < text.Length && char.IsLetter(text[length])) { return StringDecoder2.GetString(1580711810); }
        return result;
    }
}

[System.Serializable]
internal sealed class ScaleState : OperatorSet
{
    /// <summary>
    /// Null on the instance first run. Stage one fills it on a new instance. Process reads index 3,
    /// so it needs at least four values.
    /// </summary>
    private float[] components;
    /// <summary>
    /// -1 marks a value not yet read from the stack; alpha and offset are filled in turn by later
    /// calls.
    /// </summary>
    private float alpha;
    private float offset;

    /// <summary>
    /// Used only from Process to create the instance that resumes after the first procedure runs.
    /// </summary>
    private ScaleState(float[] values) { components = values; alpha = -1f; offset = -1f; }

    public override string GetKindName() { return StringDecoder2.GetString(1580236310); }

    /// <summary>
    /// Works in three stages across calls and returns false while more procedures must run first.
    /// Stage one converts the current scope color, replaces the top stack entry with a resuming
    /// ScaleState, pushes the fourth value, and appends a clone of the first procedure, so that
    /// procedure runs before the resume. Stage two reads its result as alpha and queues the second
    /// procedure in the same way.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        if (components == null)
        {
            float[] values = ColorMath2.ConvertComponents(StringDecoder2.GetString(1580633103), ColorMath2.ColorToFloats(context.GetCurrentScope().GetColor()));
            context.GetValueStackView().Pop();
            ((ObjectArrayList)context.GetValueStackView()).Append(new ScaleState(values));
            context.PushNumber(values[3]);
            ((ObjectArrayList)context.GetValueStackView()).Append(context.GetCurrentScope().GetFirstProcedure().CloneMessage());
            return false;
        }
        else
        {
            if (alpha < 0f)
            {
                alpha = context.PeekDnh().ToFloat();
                context.PushNumber(components[3]);
                ((ObjectArrayList)context.GetValueStackView()).Append(context.GetCurrentScope().GetSecondProcedure().CloneMessage());
                return false;
            }
            else
            {
                // Final stage: the second procedure's result becomes offset. It is subtracted from
                // the first three components, and each result is clamped to [0,1]. Alpha replaces
                // the fourth. For example, {0.9, 0.5, 0.2, x} with offset 0.4 and alpha 1.3 gives
                // {0.5, 0.1, 0, 1}.
                offset = context.PeekDnh().ToFloat();
                components[0] = System.Math.Min(1f, System.Math.Max(0f, components[0] - offset)); components[1] = System.Math.Min(1f, System.Math.Max(0f, components[1] - offset)); components[2] = System.Math.Min(1f, System.Math.Max(0f, components[2] - offset)); components[3] = System.Math.Min(1f, System.Math.Max(0f, alpha));
                // Pushes every component in index order, then returns true to end the operator.
                for (int index = 0; index < components.Length; index++) { context.PushNumber(components[index]); }
                return true;
            }
        }
    }
}

/// <summary>
/// Its GetObjectData override adds no entries to the SerializationInfo.
/// </summary>
[System.Serializable]
internal class SerializedState2 : ElementSet, System.Runtime.Serialization.ISerializable
{
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
}

/// <summary>
/// The writer methods work by calling TextWriterExtensions2 in a fixed order. A name passed to
/// WriteText at the start is passed again to WriteLabeledText at the end. Between them an inner
/// WriteText gets its properties and is finished by WriteSpace. New properties belong before that
/// WriteSpace.
/// </summary>
internal static class MarkupWriter5
{
    /// <summary>
    /// Uses FillRule3.NonZero, so no fill-rule property is written.
    /// </summary>
    public static void WriteElement(System.IO.TextWriter writer, string tag, string value, ElementState state, string id) { WriteElement(writer, tag, value, state, id, FillRule3.NonZero); }

    public static void WriteElement(System.IO.TextWriter writer, string tag, string value, ElementState state, string id, FillRule3 mode)
    {
        TextWriterExtensions2.WriteText(writer, tag, StringDecoder2.GetString(1580376289)); TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580718051), id); TextWriterExtensions2.WriteBreak(writer);
        TextWriterExtensions2.WriteText(writer, tag, StringDecoder2.GetString(1580455488));
        // A transform is written only for content that exists and is not open.
        if (state.Content() != null) { if (!state.Content().IsOpen()) { TextWriterExtensions2.WriteMatrix(writer, StringDecoder2.GetString(1580706934), ToPixels(state.Content())); } }
        TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580565523), value);
        // Only EvenOdd adds a property. NonZero relies on its absence.
        if (mode == FillRule3.EvenOdd) { TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580376305), StringDecoder2.GetString(1580457322)); }
        TextWriterExtensions2.WriteSpace(writer); TextWriterExtensions2.WriteLabeledText(writer, tag, StringDecoder2.GetString(1580376289));
    }

    /// <summary>
    /// Writes an optional header element, then the text and entry. When both are present and
    /// neither is flagged, they share one named group. Otherwise each is written on its own, text
    /// first. The closure carries the values the delegates read, so it must be filled before any of
    /// them run.
    /// </summary>
    public static void WriteFieldSection(System.IO.TextWriter writer, string tag, ElementState2 info, string name, System.Tuple<string, bool> entry, System.Tuple<string, bool> text, System.Func<string> getValue, FillRule3 mode)
    {
        WriterClosure closure = new WriterClosure();
        closure.writer = writer;
        closure.tag = tag;
        closure.name = name;
        closure.getValue = getValue;
        closure.info = info;
        closure.mode = mode;
        closure.wrapper = closure.WriteNamedGroup;
        // Kept as a local rather than in the closure, so only this method can route content
        // through the details writer.
        System.Action<System.Action<string[]>, string[]> details = closure.WriteDetails;
        // These three delegates are what WriteFirstThenSecond, WriteFirstOnly and WriteSecondOnly
        // call. The begin step writes the transform and weight, the first writes the text and the
        // second writes the entry.
        closure.beginAction = closure.WriteValue;
        closure.secondAction = closure.WriteEntry;
        closure.firstAction = closure.WriteText;
        // Computed once, so the closing call at the end matches the opening here.
        bool hasHeader = !string.IsNullOrEmpty(closure.info.GetLabel()) || !string.IsNullOrEmpty(closure.info.GetTitle());
        if (hasHeader)
        {
            TextWriterExtensions2.WriteText(closure.writer, closure.tag, StringDecoder2.GetString(1580707625));
            if (!string.IsNullOrEmpty(closure.info.GetLabel())) { TextWriterExtensions2.WriteProperty(closure.writer, StringDecoder2.GetString(1580726249), string.Format(StringDecoder2.GetString(1580448029), closure.info.GetLabel())); }
            if (!string.IsNullOrEmpty(closure.info.GetTitle())) { TextWriterExtensions2.WriteProperty(closure.writer, StringDecoder2.GetString(1580669385), string.Format(StringDecoder2.GetString(1580448029), closure.info.GetTitle())); }
            TextWriterExtensions2.WriteBreak(closure.writer);
        }
        // Text goes in args[0] and entry in args[1]. WriteFirstThenSecond therefore sends text to
        // WriteText and entry to WriteEntry, and swapping them would mislabel both.
        if (entry != null && !entry.Item2 && text != null && !text.Item2) { closure.wrapper.Invoke(closure.WriteFirstThenSecond, new string[] { text.Item1, entry.Item1 }); }
        else
        {
            // Flagged text goes through the details writer, and unflagged text goes into a plain
            // named group. An entry is handled the same way.
            if (text != null) { (text.Item2 ? details : closure.wrapper).Invoke(closure.WriteFirstOnly, new string[] { text.Item1 }); }
            if (entry != null) { (entry.Item2 ? details : closure.wrapper).Invoke(closure.WriteSecondOnly, new string[] { entry.Item1 }); }
        }
        if (hasHeader) { TextWriterExtensions2.WriteLabeledText(closure.writer, closure.tag, StringDecoder2.GetString(1580707625)); }
    }

    /// <summary>
    /// The scale property is written only when scale differs from 1. For example, 1.5 becomes 2
    /// before formatting with Resources2.Culture.
    /// </summary>
    public static void WriteScaledElement(System.IO.TextWriter writer, string tag, string value, string id, float scale)
    {
        TextWriterExtensions2.WriteText(writer, tag, StringDecoder2.GetString(1580467251)); TextWriterExtensions2.WriteBreak(writer);
        TextWriterExtensions2.WriteText(writer, tag, StringDecoder2.GetString(1580455488)); TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580718051), id); if (scale != 1f) { TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580706934), string.Format(Resources2.Culture, StringDecoder2.GetString(1580335902), ToPixels(scale))); }
        TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580565523), value); TextWriterExtensions2.WriteSpace(writer); TextWriterExtensions2.WriteLabeledText(writer, tag, StringDecoder2.GetString(1580467251));
    }

    /// <summary>
    /// Returns an open path unchanged. Otherwise it divides radius and angle by 0.75 on the result
    /// of Clone rather than on path itself, so 3 becomes 4.
    /// </summary>
    private static IPathBuilder4 ToPixels(IPathBuilder4 path)
    {
        if (path.IsOpen()) { return path; }
        IPathBuilder4 scaled = path.Clone();
        scaled.SetRadius(scaled.GetRadius() / 0.75f);
        scaled.SetAngle(scaled.GetAngle() / 0.75f);
        return scaled;
    }

    /// <summary>
    /// Divides by 0.75, so 12 becomes 16.
    /// </summary>
    private static float ToPixels(float value) { return value / 0.75f; }

    /// <summary>
    /// Converts each weight and joins the formatted values with single spaces and no trailing
    /// space. For example, {3, 1.5} gives the formatted 4 and 2. An empty array gives an empty
    /// string. WriteEntry calls this only for non-null, non-empty weights.
    /// </summary>
    private static string FormatWeights(ElementState2 state)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(); float[] weights = state.Weights();
        for (int index = 0; index < weights.Length; index++) { builder.Append(ValueConverter6.FormatFloatTwo(ToPixels(weights[index]))); if (index < weights.Length - 1) { builder.Append(' '); } }
        return builder.ToString();
    }

    /// <summary>
    /// Holds the values shared by the delegates made in WriteFieldSection. WriteNamedGroup and
    /// WriteDetails run the content actions, which in turn call the stored begin, first and second
    /// actions.
    /// </summary>
    private sealed class WriterClosure
    {
        public System.IO.TextWriter writer;
        public string tag;
        public string name;
        public System.Func<string> getValue;
        public System.Action<System.Action<string[]>, string[]> wrapper;
        public ElementState2 info;
        public FillRule3 mode;
        public System.Action beginAction;
        public System.Action<string> firstAction;
        public System.Action<string> secondAction;

        /// <summary>
        /// Opens a group element whose name property is a fixed prefix plus name. It then lets
        /// content write its properties into that element before WriteSpace finishes it.
        /// </summary>
        internal void WriteNamedGroup(System.Action<string[]> content, string[] args)
        {
            TextWriterExtensions2.WriteText(writer, tag, StringDecoder2.GetString(1580374556));
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580670134), StringDecoder2.GetString(1580711850) + name);
            content.Invoke(args);
            TextWriterExtensions2.WriteSpace(writer);
        }

        /// <summary>
        /// Calls getValue once and uses the result both as the id and inside a formatted property.
        /// Content runs inside a named group with a fixed single argument, not the caller's args.
        /// </summary>
        internal void WriteDetails(System.Action<string[]> content, string[] args)
        {
            string value = getValue.Invoke();
            TextWriterExtensions2.WriteText(writer, tag, StringDecoder2.GetString(1580669385));
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580718051), value);
            TextWriterExtensions2.WriteBreak(writer);
            wrapper.Invoke(content, new string[] { StringDecoder2.GetString(1580335969) });
            TextWriterExtensions2.WriteLabeledText(writer, tag, StringDecoder2.GetString(1580669385));
            TextWriterExtensions2.WriteText(writer, tag, StringDecoder2.GetString(1580453923));
            // The second element is placed with the owner's left, top, width and height, each
            // divided by 0.75.
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580719855), MarkupWriter5.ToPixels(info.GetOwner4().Left));
            // Top minus the top offset. For example, top 100 and offset 25 give 75, which is
            // written as 100.
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580719866), MarkupWriter5.ToPixels(info.GetOwner4().Top - info.GetOwner4().GetTopOffset()));
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580724628), MarkupWriter5.ToPixels(info.GetOwner4().GetWidth()));
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580725828), MarkupWriter5.ToPixels(info.GetOwner4().GetHeight()));
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580669385), string.Format(StringDecoder2.GetString(1580335953), value));
            // The caller's own string is written here, under the same property name WriteText
            // uses.
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580674877), args[0]);
            TextWriterExtensions2.WriteSpace(writer);
        }

        /// <summary>
        /// Writes the transform and weight shared by every group.
        /// </summary>
        internal void WriteValue()
        {
            if (info.Content() != null && !info.Content().IsOpen())
            {
                float[] dashes = info.Content().GetDashes();
                // When the first four values are 1, 0, 0 and 1, only the fifth and sixth values
                // are written, each divided by 0.75, through one format string. Any other values
                // send the whole converted path through WriteMatrix.
                if (dashes[0] == 1f && dashes[1] == 0f && dashes[2] == 0f && dashes[3] == 1f)
                {
                    TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580706934), string.Format(Resources2.Culture, StringDecoder2.GetString(1580335991), MarkupWriter5.ToPixels(dashes[4]), MarkupWriter5.ToPixels(dashes[5])));
                }
                else
                {
                    TextWriterExtensions2.WriteMatrix(writer, StringDecoder2.GetString(1580706934), MarkupWriter5.ToPixels(info.Content()));
                }
            }
            // The weight property is omitted at its value of 1.
            if (info.GetWeight() != 1f)
            {
                TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580378549), info.GetWeight());
            }
        }

        internal void WriteEntry(string value)
        {
            // One fixed value skips all stroke properties, but the value itself is still written
            // below.
            if (value != StringDecoder2.GetString(1580699529))
            {
                TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580377686), MarkupWriter5.ToPixels(info.Width()));
                TextWriterExtensions2.WriteJoinStyle(writer, StringDecoder2.GetString(1580379130), info.Border());
                // The extra value is written only for the Miter join style.
                if (info.Border() == LineJoinStyle.Miter)
                {
                    TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580379008), info.Height());
                }
                TextWriterExtensions2.WriteCapStyle(writer, StringDecoder2.GetString(1580379119), info.Background());
                // The opacity and dash list are written only when the weights array is non-null
                // and non-empty, which is the condition FormatWeights needs.
                if (info.Weights() != null && info.Weights().Length != 0)
                {
                    TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580379079), info.Opacity());
                    TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580378942), MarkupWriter5.FormatWeights(info));
                }
            }
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580455509), value);
        }

        internal void WriteText(string value)
        {
            TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580674877), value);
            // For EvenOdd, adds a fill-rule property whose name differs from the one used by
            // WriteElement.
            if (mode == FillRule3.EvenOdd)
            {
                TextWriterExtensions2.WriteProperty(writer, StringDecoder2.GetString(1580376814), StringDecoder2.GetString(1580457322));
            }
        }

        /// <summary>
        /// Runs begin, first and then second, which gives the property order within one group. args
        /// must hold two strings.
        /// </summary>
        internal void WriteFirstThenSecond(string[] args)
        {
            beginAction.Invoke();
            firstAction.Invoke(args[0]);
            secondAction.Invoke(args[1]);
        }

        internal void WriteFirstOnly(string[] args)
        {
            beginAction.Invoke();
            firstAction.Invoke(args[0]);
        }

        internal void WriteSecondOnly(string[] args)
        {
            beginAction.Invoke();
            secondAction.Invoke(args[0]);
        }
    }
}

internal sealed class PathSegmentFormatter8 : TypedHandler<SVGPathSegLinetoHorizontalAbs>
{
    /// <summary>
    /// Joins the segment's type letter and its serialized X through one format string.
    /// </summary>
    public override string Format(SVGPathSegLinetoHorizontalAbs segment, TextState2 state) { return string.Format(StringDecoder2.GetString(1580699451), segment.PathSegTypeAsLetter, SerializerRegistry.Serialize(segment.X)); }
}
