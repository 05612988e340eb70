/// <summary>
/// Renders a stream of ResolverBase callbacks into escaped text. AddBookmark starts a section with
/// a fresh Buffer, Context table and item counter. The region, insert, attribute and marker
/// overrides then append to Buffer, and SetProperty adds numbered entries to Context.
/// RemoveBookmark writes Context and Buffer into Output between fixed markers. AddRegion tracks
/// list nesting through InList and indentLevel as styled clusters arrive, and the id-keyed
/// overrides at the end expose the fields and helpers to lookup by numeric id.
/// </summary>
internal class TextEmitter : ResolverBase
{
    /// <summary>
    /// Destination shared across sections; only AppendPrefixed and RemoveBookmark write to it.
    /// </summary>
    public TextAccumulator Output;

    /// <summary>
    /// Body text for the current section; it is null until the first AddBookmark, so every callback
    /// that writes to Buffer must follow that call.
    /// </summary>
    public TextAccumulator Buffer;

    /// <summary>
    /// Entries gathered by SetProperty for the current section; RemoveBookmark flushes them ahead
    /// of Buffer.
    /// </summary>
    public EntryTable Context;

    /// <summary>
    /// Numbers SetProperty entries within a section; AddBookmark resets it to 0.
    /// </summary>
    public int ItemIndex;

    /// <summary>
    /// True while AddRegion has a list open in Buffer.
    /// </summary>
    public bool InList;

    /// <summary>
    /// Nesting depth of the open list, taken from the style id; it is -1 before any list has
    /// opened.
    /// </summary>
    public int indentLevel;

    /// <summary>
    /// Set and read only through the id-keyed accessors below.
    /// </summary>
    public bool Completed;

    public TextEmitter(TextAccumulator output) : base(default(Handle3))
    {
        Initialize(this, output);
    }

    /// <summary>
    /// Kept static so derived types can run the same setup; Buffer and Context stay unset until
    /// AddBookmark fills them.
    /// </summary>
    protected static void Initialize(TextEmitter target, TextAccumulator output)
    {
        ResolverBase.InitializeBase(target);
        target.Output = output;
        target.InList = false;
        target.Completed = false;
        target.indentLevel = -1;
    }

    /// <summary>
    /// Repeats one fixed indent unit count times, so Indent(3) gives the unit three times; a count
    /// of zero or less gives an empty string.
    /// </summary>
    public static string Indent(int count)
    {
        string result = string.Empty;
        int index = 0;
        int total = count;
        while (index < total)
        {
            index++;
            result = StringOps.Concat(result, StringDecoder2.GetString(1580709212));
        }
        return result;
    }

    /// <summary>
    /// Joins the text of each item in order; every item must be a WordBox or the cast throws, and
    /// an empty array yields an empty string.
    /// </summary>
    public static string ConcatValues(DynamicArray<object> items, bool first, bool second, bool third)
    {
        string result = string.Empty;
        int index = 0;
        while (index < items.Count)
        {
            WordBox word = (WordBox)items[index];
            index++;
            result = StringOps.Concat(result, word.GetText());
        }
        return result;
    }

    /// <summary>
    /// Adds one fixed piece for each flag that is set, in a fixed order, and drops the last
    /// character of the joined pieces. It then appends a labelled SlotA value even when no flag is
    /// set. A null node gives an empty string.
    /// </summary>
    public static string DescribeFlags(ChartNode node)
    {
        if (node == null)
        {
            return string.Empty;
        }
        string result = string.Empty;
        if (node.HasUpperSpacer())
        {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394097));
        }
        if (node.HasLowerSpacer())
        {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394242));
        }
        if (node.HasLowerAnchor())
        {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394286));
        }
        if (node.HasUpperAnchor())
        {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394296));
        }
        // The guard stops the slice from running on empty text, where a length of -1 would be
        // passed.
        if (result != string.Empty)
        {
            result = StringFunctions.SliceOptional(result, 0, new OptionalValue<int>(result.Length - 1, true));
        }
        result = StringOps.Concat(result, StringOps.Concat(StringDecoder2.GetString(1579394183), StringOps.ToText((object)node.SlotA)));
        return result;
    }

    public override void AddAnnotation(ColorMatchOption annotation)
    {
    }

    /// <summary>
    /// Writes straight to Output rather than Buffer, wrapped in two fixed strings, so the text
    /// lands ahead of the current section's flushed Context and Buffer.
    /// </summary>
    public virtual void AppendPrefixed(string text)
    {
        this.Output.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579394193), text), StringDecoder2.GetString(1579394885))));
    }

    /// <summary>
    /// Returns the wrapped text without writing anything.
    /// </summary>
    public virtual string Quote(string text)
    {
        return StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579394903), text), StringDecoder2.GetString(1579394930));
    }

    /// <summary>
    /// Starts a section: later Buffer writes and SetProperty entries collect here until
    /// RemoveBookmark flushes them, and entry numbering restarts at 0.
    /// </summary>
    public override void AddBookmark(ComponentState state)
    {
        this.Buffer = new TextAccumulator();
        this.ItemIndex = 0;
        this.Context = new EntryTable();
    }

    /// <summary>
    /// Flushes in a fixed order: opening marker, Context text, separator, Buffer, closing marker.
    /// Neither Buffer nor Context is cleared here; the next AddBookmark replaces them.
    /// </summary>
    public override void RemoveBookmark(ComponentState state)
    {
        this.Output.Builder.Append(StringDecoder2.GetString(1579394836));
        this.Output.Builder.Append(TextEscaper.DescribeValue(this.Context.GetText()));
        this.Output.Builder.Append(StringDecoder2.GetString(1579395034));
        this.Output.Builder.Append(TextEscaper.DescribeValue(this.Buffer));
        this.Output.Builder.Append(StringDecoder2.GetString(1579395069));
    }

    public override void AddTransform(Glyph2 glyph)
    {
    }

    /// <summary>
    /// Reads members of target by name and id. It always yields two labelled values, adds a fixed
    /// label when a third member's value falls in FlagChecker's first group, and adds a colour
    /// entry when the colour is present and not the default.
    /// </summary>
    public virtual DynamicArray<string> GetAttributeDescriptions(object target)
    {
        DynamicArray<string> result = new DynamicArray<string>(new string[]
        {
            StringOps.Concat(StringDecoder2.GetString(1579394954), StringOps.ToText((object)StringOps.GetNumberMember(target, StringDecoder2.GetString(1580717151), 1280549057, true))),
            StringOps.Concat(StringDecoder2.GetString(1579394964), StringOps.ToText(StringOps.GetMember(target, StringDecoder2.GetString(1580593294), 1266519994, true)))
        });
        if (FlagChecker.IsFirstGroup((int)StringOps.GetNumberMember(target, StringDecoder2.GetString(1580698838), 69051697, true)))
        {
            result.Add(StringDecoder2.GetString(1579394976));
        }
        ColorMatchOption color = (ColorMatchOption)StringOps.GetMember(target, StringDecoder2.GetString(1580696711), 1247572323, true);
        if (color != null && !color.IsDefaultColor())
        {
            result.Add(StringOps.Concat(StringDecoder2.GetString(1581166135), color.GetDisplayName()));
        }
        return result;
    }

    /// <summary>
    /// Describes target's modifiers: a colour entry unless the colour is absent or white, at most
    /// one entry for each of two provider members, and then the attribute descriptions of a nested
    /// member.
    /// </summary>
    public virtual DynamicArray<string> GetModifierDescriptions(object target)
    {
        DynamicArray<string> result = new DynamicArray<string>(new string[0]);
        ColorMatchOption color = (ColorMatchOption)StringOps.GetMember(target, StringDecoder2.GetString(1580218882), 1842566773, true);
        if (color != null)
        {
            if (!color.IsWhite())
            {
                result.Add(StringOps.Concat(StringDecoder2.GetString(1579394632), color.GetDisplayName()));
            }
        }
        ProviderRegistry3 first = (ProviderRegistry3)StringOps.GetMember(target, StringDecoder2.GetString(1581168262), 345866559, true);
        // Providers are compared by reference against the registry's shared instances; any other
        // provider adds nothing.
        if ((object)first == (object)ProviderRegistry3.FourthProvider)
        {
            result.Add(StringDecoder2.GetString(1579394642));
        }
        else if ((object)first == (object)ProviderRegistry3.ThirdProvider)
        {
            result.Add(StringDecoder2.GetString(1579394677));
        }
        ProviderRegistry3 second = (ProviderRegistry3)StringOps.GetMember(target, StringDecoder2.GetString(1581168296), 725387117, true);
        if ((object)second == (object)ProviderRegistry3.FourthProvider)
        {
            result.Add(StringDecoder2.GetString(1579394589));
        }
        else if ((object)second == (object)ProviderRegistry3.SixthProvider)
        {
            result.Add(StringDecoder2.GetString(1579394600));
        }
        result = result.Concat(GetAttributeDescriptions(StringOps.GetMember(target, StringDecoder2.GetString(1580906952), 1372334274, true)));
        return result;
    }

    public override void SetTag(object tag)
    {
    }

    /// <summary>
    /// Keys each entry by a fixed label plus the current index and then advances it, so three calls
    /// in one section produce keys ending in 0, 1 and 2.
    /// </summary>
    public override void SetProperty(object target, DynamicArray<object> values)
    {
        this.Context.AppendEntry(StringOps.Concat(StringDecoder2.GetString(1579394618), StringOps.ToText((object)this.ItemIndex)), GetModifierDescriptions(target));
        this.ItemIndex++;
    }

    /// <summary>
    /// Writes one closing sequence per level dropped, and each uses the indent of the starting
    /// level. Going from 3 to 1 writes two sequences, and a target at or above the start writes
    /// none.
    /// </summary>
    public virtual void AppendIndentSteps(int from, int to)
    {
        string indent = Indent(from);
        int index = 0;
        int steps = from - to;
        while (index < steps)
        {
            index++;
            this.Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579394756), indent), StringDecoder2.GetString(1579394779)), indent), StringDecoder2.GetString(1579394756))));
        }
    }

    /// <summary>
    /// One item of one word writes that word, and one item of several words writes them joined.
    /// Otherwise each item's words are joined, with a space after every item except one that
    /// reports IsLast. An empty Items array writes nothing.
    /// </summary>
    public virtual void WriteArguments(Cluster cluster)
    {
        if (cluster.Items.Count == 1)
        {
            LabelGroup group = cluster.GetFirstItem();
            if (group.Words.Count == 1)
            {
                this.Buffer.Builder.Append(TextEscaper.DescribeValue(group.GetFirst().GetText()));
                return;
            }
            this.Buffer.Builder.Append(TextEscaper.DescribeValue(ConcatValues(group.Words, true, false, false)));
            return;
        }
        int index = 0;
        DynamicArray<object> items = cluster.Items;
        while (index < items.Count)
        {
            LabelGroup item = (LabelGroup)items[index];
            index++;
            this.Buffer.Builder.Append(TextEscaper.DescribeValue(ConcatValues(item.Words, true, false, false)));
            if (!item.IsLast())
            {
                this.Buffer.Builder.Append(' ');
            }
        }
    }

    /// <summary>
    /// The first word's style decides the list handling. With a style, its id is the nesting level
    /// and the cluster becomes a list item; without one, any open list is closed first. The node
    /// part and the arguments follow in both cases.
    /// </summary>
    public override void AddRegion(Cluster cluster)
    {
        if (cluster.GetFirstItem().GetFirst().HasStyle())
        {
            ChainLink style = cluster.GetFirstItem().GetFirst().Style;
            string indent = Indent(style.Id);
            // The first styled cluster after non-list output opens a new list at its own level.
            if (!this.InList)
            {
                this.Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(indent, StringDecoder2.GetString(1579394793))));
                this.InList = true;
            }
            else if (this.indentLevel != style.Id)
            {
                // A deeper level writes one nested opener at the new indent, while a shallower
                // level closes one step per level dropped. Levels 0, 1, 0 therefore write an
                // opener and then one close step.
                if (this.indentLevel < style.Id)
                {
                    this.Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580706464), indent), StringDecoder2.GetString(1579394813))));
                }
                else
                {
                    this.AppendIndentSteps(this.indentLevel, style.Id);
                }
            }
            else
            {
                // At the same level only the separator between items is needed.
                this.Buffer.Builder.Append(StringDecoder2.GetString(1579394756));
            }
            this.Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(indent, StringDecoder2.GetString(1579394800))));
            this.indentLevel = style.Id;
        }
        else if (this.InList)
        {
            // An unstyled cluster closes the list at the last indent; indentLevel keeps its old
            // value until the next styled cluster sets it.
            this.Buffer.Builder.Append(StringDecoder2.GetString(1579394756));
            this.Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(Indent(this.indentLevel), StringDecoder2.GetString(1579394692))));
            this.InList = false;
        }
        // Nodes with content get their DescribeFlags summary between fixed markers, and others get
        // a single fixed string.
        if (cluster.Node.HasContent())
        {
            this.Buffer.Builder.Append(StringDecoder2.GetString(1579394715));
            this.Buffer.Builder.Append(TextEscaper.DescribeValue(DescribeFlags(cluster.Node)));
            this.Buffer.Builder.Append(StringDecoder2.GetString(1580708027));
        }
        else
        {
            this.Buffer.Builder.Append(StringDecoder2.GetString(1581164295));
        }
        this.WriteArguments(cluster);
        this.Buffer.Builder.Append(StringDecoder2.GetString(1579394730));
        // Only unstyled regions end with a newline; a list item is terminated by whatever the next
        // AddRegion call writes.
        if (!cluster.GetFirstItem().GetFirst().HasStyle())
        {
            this.Buffer.Builder.Append('\n');
        }
    }

    public override void RemoveListener(DynamicArray<object> listeners)
    {
    }

    /// <summary>
    /// Writes only the attribute name, between fixed strings.
    /// </summary>
    public override void SetAttribute(string name, object value)
    {
        this.Buffer.Builder.Append(StringDecoder2.GetString(1579394751));
        this.Buffer.Builder.Append(TextEscaper.DescribeValue(name));
        this.Buffer.Builder.Append(StringDecoder2.GetString(1581163928));
    }

    /// <summary>
    /// Writes a fixed opener, then either the flag summary inside fixed markers or a plain '&gt;'
    /// when the summary is empty, as it is for a null node.
    /// </summary>
    public override void Insert(ChartNode node, object state)
    {
        string flags = DescribeFlags(node);
        string revision = string.Empty;
        node.GetRevision();
        this.Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringDecoder2.GetString(1579394738), revision)));
        if (flags != string.Empty)
        {
            this.Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579393350), flags), StringDecoder2.GetString(1580708027))));
        }
        else
        {
            this.Buffer.Builder.Append('>');
        }
        // A non-null node that is neither a group head nor a single open node also gets its body
        // through InsertAt, wrapped in two fixed markers.
        if (node != null && !node.IsGroupHead && !node.HasSingleOpenNode())
        {
            this.Buffer.Builder.Append(StringDecoder2.GetString(1579393367));
            this.InsertAt(node, state, false);
            this.Buffer.Builder.Append(StringDecoder2.GetString(1579393384));
        }
    }

    /// <summary>
    /// This override and the four marker overrides below each append one fixed string to Buffer, so
    /// they too need an active section.
    /// </summary>
    public override void WriteBreak()
    {
        this.Buffer.Builder.Append(StringDecoder2.GetString(1579393379));
    }

    public override void AddFilter(Command command)
    {
        this.Buffer.Builder.Append(StringDecoder2.GetString(1579393395));
    }

    public override void RemoveFilter(Command command)
    {
        this.Buffer.Builder.Append(StringDecoder2.GetString(1579393322));
    }

    public override void AddElement(RouteGroup group)
    {
        this.Buffer.Builder.Append(StringDecoder2.GetString(1579393333));
    }

    public override void RemoveElement(RouteGroup group)
    {
        this.Buffer.Builder.Append(StringDecoder2.GetString(1579393483));
    }

    /// <summary>
    /// Numeric setter by id for the two int fields; the double is truncated when stored, so 2.7
    /// sets 2 while 2.7 is returned. Other ids go to the base.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        if (id == 1154044724)
        {
            this.ItemIndex = (int)value;
            return value;
        }
        if (id == 1333184932)
        {
            this.indentLevel = (int)value;
            return value;
        }
        return base.GetDoubleWithFlag(name, id, value, flag);
    }

    /// <summary>
    /// Setter by id for all seven fields, using the same ids as GetFlags. Reference fields are
    /// cast, so a value of the wrong type throws, and unknown ids go to the base.
    /// </summary>
    public override object SetMemberValue(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 427384849:
                this.Completed = StringOps.ToBool(value);
                return value;
            case 1333184932:
                this.indentLevel = StringOps.ToInt(value);
                return value;
            case 448854519:
                this.InList = StringOps.ToBool(value);
                return value;
            case 1154044724:
                this.ItemIndex = StringOps.ToInt(value);
                return value;
            case 748558425:
                this.Context = (EntryTable)value;
                return value;
            case 1144665389:
                this.Buffer = (TextAccumulator)value;
                return value;
            case 1159107947:
                this.Output = (TextAccumulator)value;
                return value;
            default:
                return base.SetMemberValue(name, id, value, flag);
        }
    }

    /// <summary>
    /// Getter by id: field ids return the field's value, and each method id returns a
    /// TargetMethodBinding that carries this instance, a fixed name and the same id for Invoke to
    /// dispatch. Unknown ids go to the base.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
            case 275176815:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394512), 275176815);
            case 292491470:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579393103), 292491470);
            case 424326544:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394356), 424326544);
            case 427384849:
                return this.Completed;
            case 440087543:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579393416), 440087543);
            case 443999276:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440855), 443999276);
            case 448854519:
                return this.InList;
            case 494762328:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440742), 494762328);
            case 519862306:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579393464), 519862306);
            case 533615005:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394457), 533615005);
            case 641354340:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579393424), 641354340);
            case 643957535:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440754), 643957535);
            case 652428378:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579393496), 652428378);
            case 748558425:
                return this.Context;
            case 793602689:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394347), 793602689);
            case 864405661:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440672), 864405661);
            case 913112196:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579441078), 913112196);
            case 1037845334:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440664), 1037845334);
            case 1144665389:
                return this.Buffer;
            case 1154044724:
                return this.ItemIndex;
            case 1159107947:
                return this.Output;
            case 1333184932:
                return this.indentLevel;
            case 1389462038:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394447), 1389462038);
            case 1551070243:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394383), 1551070243);
            case 1726056979:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440842), 1726056979);
            case 1838870089:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579393505), 1838870089);
            case 1954212302:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394334), 1954212302);
            case 2090445131:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440735), 2090445131);
            default:
                return base.GetFlags(name, id, first, second, third);
        }
    }

    /// <summary>
    /// Numeric counterpart of GetFlags for the two int fields, using the same ids.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool first, bool second)
    {
        if (id == 1154044724)
        {
            return this.ItemIndex;
        }
        if (id == 1333184932)
        {
            return this.indentLevel;
        }
        return base.GetNumberWithFlags(name, id, first, second);
    }

    /// <summary>
    /// Handles every id that GetFlags binds. Fifteen are forwarded by name to
    /// StringOps.InvokeMember, and six call this type's helpers directly with arguments read by
    /// position, so the array must hold enough entries.
    /// </summary>
    public override object Invoke(string name, int id, object[] arguments)
    {
        switch (id)
        {
            case 275176815:
            case 424326544:
            case 443999276:
            case 494762328:
            case 533615005:
            case 643957535:
            case 793602689:
            case 864405661:
            case 913112196:
            case 1037845334:
            case 1389462038:
            case 1551070243:
            case 1726056979:
            case 1954212302:
            case 2090445131:
                return StringOps.InvokeMember(this, name, arguments);
            case 292491470:
                this.AppendPrefixed(StringOps.ToText(arguments[0]));
                return null;
            case 440087543:
                return this.GetModifierDescriptions(arguments[0]);
            case 641354340:
                return this.GetAttributeDescriptions(arguments[0]);
            case 519862306:
                return this.Quote(StringOps.ToText(arguments[0]));
            case 652428378:
                this.WriteArguments((Cluster)arguments[0]);
                return null;
            case 1838870089:
                this.AppendIndentSteps(StringOps.ToInt(arguments[0]), StringOps.ToInt(arguments[1]));
                return null;
            default:
                return base.Invoke(name, id, arguments);
        }
    }

    /// <summary>
    /// Adds seven fixed names before the base adds its own, so this type's names come first in the
    /// list.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1579393115));
        names.Add(StringDecoder2.GetString(1579393151));
        names.Add(StringDecoder2.GetString(1579393029));
        names.Add(StringDecoder2.GetString(1579393071));
        names.Add(StringDecoder2.GetString(1579393077));
        names.Add(StringDecoder2.GetString(1579393223));
        names.Add(StringDecoder2.GetString(1580695755));
        base.SetHandler(names);
    }
}
