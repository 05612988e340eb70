/// <summary>
/// Provides a keyed table of bindings and a reader that turns an XML outline element into an
/// OutlineFormat. PermissionTable lists ResolvedBinding entries, each joining one key or a key
/// range to entry flags and, for Token entries, a one-value array; the keys run consecutively and
/// the single EndElement entry carries no value. ElementParser stores the cursor passed to
/// ParseDocument, reads the element's attributes, then walks its children, dispatching each by
/// local name to a helper that builds a fill, dash or line end. Unrecognized attribute values fall
/// back to fixed defaults.
/// </summary>
internal sealed class PermissionTable : RangeTableBase<PermissionTable>
{
    #region === Protected methods ===

    /// <summary>
    /// Creates the table entries.
    /// </summary>
    /// <returns>Table entries.</returns>
    protected override ResolvedBinding[] GetEntries() => new ResolvedBinding[]
    {
        new ResolvedBinding(new IndexComparer(194898), EntryFlags.Token, [153126]),
        new ResolvedBinding(new IndexComparer(194899), EntryFlags.Token, [31062]),
        new ResolvedBinding(new IndexComparer(194900), EntryFlags.Token, [153242]),
        new ResolvedBinding(new IndexComparer(194901), EntryFlags.Token, [153285]),
        new ResolvedBinding(new IndexComparer(194902), EntryFlags.Token, [31119]),
        new ResolvedBinding(new IndexComparer(194903), EntryFlags.Token, [31211]),
        new ResolvedBinding(new IndexComparer(194904), EntryFlags.Token, [16687]),
        new ResolvedBinding(new IndexComparer(194905), EntryFlags.Token, [31296]),
        new ResolvedBinding(new IndexComparer(194906), EntryFlags.Token, [31306]),
        new ResolvedBinding(new IndexComparer(194907), EntryFlags.Token, [31311]),
        new ResolvedBinding(new IndexComparer(194908), EntryFlags.Token, [153980]),
        new ResolvedBinding(new RangeValidator(194909, 194910), EntryFlags.Token, [154279]),
        new ResolvedBinding(new IndexComparer(194911), EntryFlags.EndElement),
        new ResolvedBinding(new IndexComparer(194912), EntryFlags.Token, [16898]),
        new ResolvedBinding(new IndexComparer(194913), EntryFlags.Token, [154539]),
        new ResolvedBinding(new IndexComparer(194914), EntryFlags.Token, [31686]),
        new ResolvedBinding(new IndexComparer(194915), EntryFlags.Token, [31689]),
        new ResolvedBinding(new IndexComparer(194916), EntryFlags.Token, [16935]),
        new ResolvedBinding(new IndexComparer(194917), EntryFlags.Token, [154752]),
        new ResolvedBinding(new IndexComparer(194918), EntryFlags.Token, [31954]),
        new ResolvedBinding(new IndexComparer(194919), EntryFlags.Token, [17056]),
        new ResolvedBinding(new IndexComparer(194920), EntryFlags.Token, [31976]),
        new ResolvedBinding(new IndexComparer(194921), EntryFlags.Token, [31971]),
        new ResolvedBinding(new IndexComparer(194922), EntryFlags.Token, [32000]),
        new ResolvedBinding(new IndexComparer(194923), EntryFlags.Token, [155526]),
        new ResolvedBinding(new IndexComparer(194924), EntryFlags.Token, [32099]),
        new ResolvedBinding(new IndexComparer(194925), EntryFlags.Token, [17153]),
        new ResolvedBinding(new IndexComparer(194926), EntryFlags.Token, [32199]),
        new ResolvedBinding(new IndexComparer(194927), EntryFlags.Token, [32258]),
        new ResolvedBinding(new IndexComparer(194928), EntryFlags.Token, [32325]),
        new ResolvedBinding(new IndexComparer(194929), EntryFlags.Token, [17204]),
        new ResolvedBinding(new IndexComparer(194930), EntryFlags.Token, [156200]),
        new ResolvedBinding(new IndexComparer(194931), EntryFlags.Token, [156231]),
        new ResolvedBinding(new IndexComparer(194932), EntryFlags.Token, [17241]),
        new ResolvedBinding(new IndexComparer(194933), EntryFlags.Token, [156377]),
        new ResolvedBinding(new IndexComparer(194934), EntryFlags.Token, [32634]),
        new ResolvedBinding(new IndexComparer(194935), EntryFlags.Token, [156478]),
        new ResolvedBinding(new IndexComparer(194936), EntryFlags.Token, [32661]),
        new ResolvedBinding(new IndexComparer(194937), EntryFlags.Token, [32762]),
        new ResolvedBinding(new IndexComparer(194938), EntryFlags.Token, [32773]),
        new ResolvedBinding(new IndexComparer(194939), EntryFlags.Token, [156890]),
        new ResolvedBinding(new IndexComparer(194940), EntryFlags.Token, [156963]),
        new ResolvedBinding(new IndexComparer(194941), EntryFlags.Token, [32864]),
        new ResolvedBinding(new IndexComparer(194942), EntryFlags.Token, [157096]),
        new ResolvedBinding(new IndexComparer(194943), EntryFlags.Token, [32880]),
        new ResolvedBinding(new IndexComparer(194944), EntryFlags.Token, [144223]),
        new ResolvedBinding(new IndexComparer(194945), EntryFlags.Token, [17365]),
        new ResolvedBinding(new IndexComparer(194946), EntryFlags.Token, [32946]),
        new ResolvedBinding(new IndexComparer(194947), EntryFlags.Token, [33027]),
        new ResolvedBinding(new IndexComparer(194948), EntryFlags.Token, [17419]),
        new ResolvedBinding(new IndexComparer(194949), EntryFlags.Token, [33086]),
        new ResolvedBinding(new IndexComparer(194950), EntryFlags.Token, [23221]),
        new ResolvedBinding(new IndexComparer(194951), EntryFlags.Token, [157607]),
        new ResolvedBinding(new IndexComparer(194952), EntryFlags.Token, [157621]),
        new ResolvedBinding(new IndexComparer(194953), EntryFlags.Token, [144275]),
        new ResolvedBinding(new IndexComparer(194954), EntryFlags.Token, [144284]),
        new ResolvedBinding(new IndexComparer(194955), EntryFlags.Token, [33281]),
        new ResolvedBinding(new IndexComparer(194956), EntryFlags.Token, [33284]),
        new ResolvedBinding(new IndexComparer(194957), EntryFlags.Token, [36766]),
        new ResolvedBinding(new IndexComparer(194958), EntryFlags.Token, [17515]),
        new ResolvedBinding(new IndexComparer(194959), EntryFlags.Token, [33425]),
        new ResolvedBinding(new IndexComparer(194960), EntryFlags.Token, [33419]),
        new ResolvedBinding(new IndexComparer(194961), EntryFlags.Token, [33437]),
        new ResolvedBinding(new IndexComparer(194962), EntryFlags.Token, [21171]),
        new ResolvedBinding(new IndexComparer(194963), EntryFlags.Token, [33457]),
        new ResolvedBinding(new IndexComparer(194964), EntryFlags.Token, [33459]),
        new ResolvedBinding(new IndexComparer(194965), EntryFlags.Token, [33469]),
        new ResolvedBinding(new IndexComparer(194966), EntryFlags.Token, [33510]),
        new ResolvedBinding(new IndexComparer(194967), EntryFlags.Token, [158524]),
        new ResolvedBinding(new IndexComparer(194968), EntryFlags.Token, [33509]),
        new ResolvedBinding(new IndexComparer(194969), EntryFlags.Token, [33565]),
        new ResolvedBinding(new IndexComparer(194970), EntryFlags.Token, [33635]),
        new ResolvedBinding(new IndexComparer(194971), EntryFlags.Token, [33709]),
        new ResolvedBinding(new IndexComparer(194972), EntryFlags.Token, [33571]),
        new ResolvedBinding(new IndexComparer(194973), EntryFlags.Token, [33725]),
        new ResolvedBinding(new IndexComparer(194974), EntryFlags.Token, [33767]),
        new ResolvedBinding(new IndexComparer(194975), EntryFlags.Token, [33879]),
        new ResolvedBinding(new IndexComparer(194976), EntryFlags.Token, [33619]),
        new ResolvedBinding(new IndexComparer(194977), EntryFlags.Token, [33738]),
        new ResolvedBinding(new IndexComparer(194978), EntryFlags.Token, [33740]),
        new ResolvedBinding(new IndexComparer(194979), EntryFlags.Token, [33756]),
        new ResolvedBinding(new IndexComparer(194980), EntryFlags.Token, [158774]),
        new ResolvedBinding(new IndexComparer(194981), EntryFlags.Token, [159083]),
        new ResolvedBinding(new IndexComparer(194982), EntryFlags.Token, [158933]),
        new ResolvedBinding(new IndexComparer(194983), EntryFlags.Token, [17707]),
        new ResolvedBinding(new IndexComparer(194984), EntryFlags.Token, [34033]),
        new ResolvedBinding(new IndexComparer(194985), EntryFlags.Token, [34035]),
        new ResolvedBinding(new IndexComparer(194986), EntryFlags.Token, [34070]),
        new ResolvedBinding(new IndexComparer(194987), EntryFlags.Token, [160714]),
        new ResolvedBinding(new IndexComparer(194988), EntryFlags.Token, [34148]),
        new ResolvedBinding(new IndexComparer(194989), EntryFlags.Token, [159532]),
        new ResolvedBinding(new IndexComparer(194990), EntryFlags.Token, [17757]),
        new ResolvedBinding(new IndexComparer(194991), EntryFlags.Token, [17761]),
        new ResolvedBinding(new IndexComparer(194992), EntryFlags.Token, [159665]),
        new ResolvedBinding(new IndexComparer(194993), EntryFlags.Token, [159954]),
        new ResolvedBinding(new IndexComparer(194994), EntryFlags.Token, [17771]),
        new ResolvedBinding(new IndexComparer(194995), EntryFlags.Token, [34384]),
        new ResolvedBinding(new IndexComparer(194996), EntryFlags.Token, [34396]),
        new ResolvedBinding(new IndexComparer(194997), EntryFlags.Token, [34407]),
        new ResolvedBinding(new IndexComparer(194998), EntryFlags.Token, [34409])
    };

    #endregion
}

/// <summary>
/// Reads line outline settings from an XML element.
/// </summary>
internal sealed class ElementParser : ITableReader
{
    /// <summary>
    /// Created lazily by GetOutput and kept across ParseDocument calls, so one parser reuses the
    /// same factory for every fill it builds.
    /// </summary>
    private IXmlNodeFactory _factory;
    /// <summary>
    /// Replaced on each matching ParseDocument call; every private reader uses it, so they work
    /// only after ParseDocument has stored a cursor.
    /// </summary>
    private XmlCursor _lexer;

    #region === Public methods ===

    /// <summary>
    /// Parses the outline element at the cursor.
    /// </summary>
    /// <param name="lexer">XML cursor.</param>
    /// <returns>Parsed outline or null if the element does not match.</returns>
    public OutlineFormat ParseDocument(XmlCursor lexer)
    {
        // A cursor on any other element returns null before it is stored or any attribute is read.
        if (lexer.GetLocalName() != StringDecoder2.GetString(1580631209))
        {
            // Returning here leaves the field holding the cursor from the previous successful
            // call.
            return null;
        }

        _lexer = lexer;

        // A fresh OutlineFormat per call; nothing from earlier parses carries over except the
        // factory.
        var outline = new OutlineFormat();

        // Attributes are read first, while the cursor still sits on the outline element;
        // ReadChildren then moves it onto child elements through FindElement.
        ReadAttributes(outline);
        ReadChildren(outline);

        return outline;
    }

    /// <summary>
    /// Gets the node factory, creating the default one when none is set.
    /// </summary>
    public IXmlNodeFactory GetOutput()
    {
        // After SetOutput(null) the next call creates a fresh default again.
        if (_factory == null)
        {
            _factory = new ElementDeserializer();
        }

        return _factory;
    }

    /// <summary>
    /// Sets the node factory.
    /// </summary>
    public void SetOutput(IXmlNodeFactory factory)
    {
        // Takes effect for fills parsed afterwards, since ReadChildren fetches the factory through
        // GetOutput at each fill element.
        _factory = factory;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Parses the child elements.
    /// </summary>
    private void ReadChildren(OutlineFormat outline)
    {
        // Loops while FindElement, given the outline element's own name, reports another element
        // to handle.
        while (_lexer.FindElement(StringDecoder2.GetString(1580631209)))
        {
            // The local name is read once per child and compared against each dispatch case in
            // turn.
            string element = _lexer.GetLocalName();

            // Four different element names all produce a fill; if several appear, each SetFill
            // call replaces the previous one, so the last wins.
            if (element == StringDecoder2.GetString(1580863401)
                || element == StringDecoder2.GetString(1580863462)
                || element == StringDecoder2.GetString(1580863384)
                || element == StringDecoder2.GetString(1580863365))
            {
                // CreateNode receives the cursor itself, so the factory reads the fill element
                // from the cursor's current position.
                outline.SetFill(GetOutput().CreateNode(_lexer));
            }
            else if (element == StringDecoder2.GetString(1580862302))
            {
                // Preset and custom dash both go through SetDash, so whichever of the two comes
                // later in the element decides the dash.
                outline.SetDash(ReadPresetDash());
            }
            else if (element == StringDecoder2.GetString(1580862319))
            {
                outline.SetDash(ReadCustomDash());
            }
            else if (element == StringDecoder2.GetString(1580862332))
            {
                // The end object is attached to the outline first, then filled in by ReadLineEnd
                // through the getter.
                outline.SetHeadEnd(new StyleStep());
                ReadLineEnd(outline.GetHeadEnd());
            }
            else if (element == StringDecoder2.GetString(1580862322))
            {
                // The tail end is an IntermediateOperation while the head end is a StyleStep;
                // ReadLineEnd sees both only as PenStyleBase.
                outline.SetTailEnd(new IntermediateOperation());
                ReadLineEnd(outline.GetTailEnd());
            }
            else
            {
                // Any other child goes to SkipElement and leaves the outline unchanged.
                _lexer.SkipElement();
            }
        }
    }

    /// <summary>
    /// Reads the settings of a line end.
    /// </summary>
    private void ReadLineEnd(PenStyleBase end)
    {
        // Start and end caps read their sizes from two separate attributes through ReadEndSize,
        // and the dash cap takes its shape from ReadEndKind.
        end.SetStartCap(ReadEndSize(StringDecoder2.GetString(1580862208)));
        end.SetDashCap(ReadEndKind());
        end.SetEndCap(ReadEndSize(StringDecoder2.GetString(1580719115)));
    }

    /// <summary>
    /// Maps an attribute value to one of three sizes; a missing attribute reads as string.Empty,
    /// and any value not listed yields Small.
    /// </summary>
    private LineCapHandle ReadEndSize(string attribute)
    {
        string value = _lexer.GetAttributeValue(attribute, string.Empty);

        if (value == StringDecoder2.GetString(1580630298))
            return LineCapHandle.Small;
        if (value == StringDecoder2.GetString(1580862234))
            return LineCapHandle.Large;
        if (value == StringDecoder2.GetString(1580606367))
            return LineCapHandle.Medium;
        return LineCapHandle.Small;
    }

    /// <summary>
    /// Maps the attribute to one of six shapes, returning None both for its own value and for any
    /// value not listed.
    /// </summary>
    private CapKind ReadEndKind()
    {
        // The attribute is read once and compared against each listed value in order; the first
        // equal one wins.
        string value = _lexer.GetAttributeValue(StringDecoder2.GetString(1580698809), string.Empty);

        if (value == StringDecoder2.GetString(1580699529))
            return CapKind.None;
        if (value == StringDecoder2.GetString(1580408941))
            return CapKind.Arrow;
        if (value == StringDecoder2.GetString(1580862252))
            return CapKind.Oval;
        if (value == StringDecoder2.GetString(1580596302))
            return CapKind.Stealth;
        if (value == StringDecoder2.GetString(1580862242))
            return CapKind.Diamond;
        if (value == StringDecoder2.GetString(1580862263))
            return CapKind.Triangle;
        return CapKind.None;
    }

    /// <summary>
    /// Parses a preset dash element.
    /// </summary>
    private NodeBase2 ReadPresetDash()
    {
        // When no listed value matches, SetStyle is never called and the stroke keeps whatever
        // style its constructor gives it.
        StrokeStyle6 stroke = new StrokeStyle6();
        string value = _lexer.GetAttributeValue(StringDecoder2.GetString(1580719538), string.Empty);

        // Eleven preset names are checked in order, and the chain stops at the first equal value.
        if (value == StringDecoder2.GetString(1580722376))
            stroke.SetStyle(DashStyleKind.Solid);
        else if (value == StringDecoder2.GetString(1580671637))
            stroke.SetStyle(DashStyleKind.Dot);
        else if (value == StringDecoder2.GetString(1580411725))
            stroke.SetStyle(DashStyleKind.Dash);
        else if (value == StringDecoder2.GetString(1580862411))
            stroke.SetStyle(DashStyleKind.LongDash);
        else if (value == StringDecoder2.GetString(1580920145))
            stroke.SetStyle(DashStyleKind.DashDot);
        else if (value == StringDecoder2.GetString(1580862435))
            stroke.SetStyle(DashStyleKind.LongDashDot);
        else if (value == StringDecoder2.GetString(1580862451))
            stroke.SetStyle(DashStyleKind.LongDashDotDot);
        else if (value == StringDecoder2.GetString(1580862445))
            stroke.SetStyle(DashStyleKind.SystemDash);
        else if (value == StringDecoder2.GetString(1580862430))
            stroke.SetStyle(DashStyleKind.SystemDot);
        else if (value == StringDecoder2.GetString(1580862364))
            stroke.SetStyle(DashStyleKind.SystemDashDot);
        else if (value == StringDecoder2.GetString(1580862383))
            stroke.SetStyle(DashStyleKind.SystemDashDotDot);

        // Returned as NodeBase2 so both this result and the DashedStroke from ReadCustomDash can
        // go to SetDash.
        return stroke;
    }

    /// <summary>
    /// Parses a custom dash element.
    /// </summary>
    private NodeBase2 ReadCustomDash()
    {
        DashedStroke dash = new DashedStroke();
        // Calls FindElement with the custom dash element's name, as ReadChildren does with the
        // outline name, and adds one stop per matching child in document order.
        while (_lexer.FindElement(StringDecoder2.GetString(1580862319)))
        {
            // Only children with the stop element name become points; anything else is passed to
            // SkipElement.
            if (_lexer.GetLocalName() == StringDecoder2.GetString(1580862395))
            {
                dash.GetPoints().Add(ReadDashStop());
            }
            else
                _lexer.SkipElement();
        }

        // With no stop children, no points are added to the new stroke.
        return dash;
    }

    private ValuePair ReadDashStop()
    {
        ValuePair stop = new ValuePair();
        // Each of the two attributes defaults to 0 when absent and is wrapped in its own
        // ScaledCoordinate, first value then second.
        stop.SetFirst(new ScaledCoordinate(_lexer.GetAttributeDouble(StringDecoder2.GetString(1580565523), 0d)));
        stop.SetSecond(new ScaledCoordinate(_lexer.GetAttributeDouble(StringDecoder2.GetString(1580862485), 0d)));
        // Each call allocates a new pair, so stops in the list never share objects.
        return stop;
    }

    /// <summary>
    /// Reads the attributes of the outline element.
    /// </summary>
    private void ReadAttributes(OutlineFormat outline)
    {
        // Width falls back to 0 when absent; the other three fall back to Single, Flat and Center
        // when the value is not one they list.
        outline.SetWidth(ReadWidth());
        outline.SetCompound(ReadCompound());
        outline.SetCap(ReadCap());
        outline.SetAlignment(ReadAlignment());
    }

    /// <summary>
    /// Only two values are recognized, and Center is both a listed value and the fallback.
    /// </summary>
    private PenAlignmentKind ReadAlignment()
    {
        string value = _lexer.GetAttributeValue(StringDecoder2.GetString(1580274958), string.Empty);

        // The comparison is exact and case-sensitive, as with every string check in this reader,
        // so differently cased values fall back to the default.
        if (value == StringDecoder2.GetString(1580272474))
            return PenAlignmentKind.Center;
        if (value == StringDecoder2.GetString(1580723035))
            return PenAlignmentKind.Inset;
        return PenAlignmentKind.Center;
    }

    /// <summary>
    /// Flat is returned both for its own value and for anything unrecognized, so Round and Square
    /// need an exact match.
    /// </summary>
    private LineCapStyle ReadCap()
    {
        string value = _lexer.GetAttributeValue(StringDecoder2.GetString(1580917616), string.Empty);

        if (value == StringDecoder2.GetString(1580862386))
            return LineCapStyle.Round;
        if (value == StringDecoder2.GetString(1580646301))
            return LineCapStyle.Square;
        if (value == StringDecoder2.GetString(1580274097))
            return LineCapStyle.Flat;
        return LineCapStyle.Flat;
    }

    /// <summary>
    /// Recognizes five compound kinds; an unrecognized value returns Single, the same as its own
    /// listed value.
    /// </summary>
    private CompoundLineKind ReadCompound()
    {
        string value = _lexer.GetAttributeValue(StringDecoder2.GetString(1580862020), string.Empty);

        if (value == StringDecoder2.GetString(1580860278))
            return CompoundLineKind.Single;
        if (value == StringDecoder2.GetString(1580862041))
            return CompoundLineKind.Double;
        if (value == StringDecoder2.GetString(1580273790))
            return CompoundLineKind.ThickThin;
        if (value == StringDecoder2.GetString(1580273774))
            return CompoundLineKind.ThinThick;
        if (value == StringDecoder2.GetString(1580862035))
            return CompoundLineKind.Triple;
        return CompoundLineKind.Single;
    }

    private double ReadWidth()
    {
        // Read as a double with 0 as the default for an absent attribute; no unit conversion is
        // applied here.
        return _lexer.GetAttributeDouble(StringDecoder2.GetString(1580719115), 0d);
    }

    #endregion
}
