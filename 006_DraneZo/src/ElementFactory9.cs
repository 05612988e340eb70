/// <summary>
/// Maps an element local name to a newly constructed layout node. Every node gets the same loader
/// and default-value arguments, plus an empty string as its third argument. The lookup is a
/// two-level switch: the outer one on the name's length, the inner one on a single character at a
/// position chosen per length. Only after that does a full equality test run against one decoded
/// constant, so most names are rejected after one or two cheap checks. Any name that falls through,
/// including null, is written to the error log and yields null. The class has no fields, and every
/// successful call returns a new instance.
/// </summary>
internal sealed class ElementFactory9
{
    /// <summary>
    /// Returns a fresh node for a recognized name, or null otherwise. Matching is exact: string ==
    /// compares ordinally and case-sensitively, so a name that differs only in letter case counts
    /// as unknown.
    /// </summary>
    public LayoutNode10 CreateElement(string localName, StringTable10 defaultValue, ReportElement loader)
    {
        // A null name skips all matching and goes straight to the logging path at the end of the
        // method.
        if (localName != null)
        {
            int length = localName.Length;
            // Each length case tests a character index that is always inside the string. For
            // example, index 18 is used only for 24-character names and index 7 only for
            // 12-character names, so the inner switch can never go out of range.
            switch (length)
            {
            case 10:
                // For 10-character names the first character narrows the choice. A name whose
                // first letter has no case, or that has the letter but fails the comparison,
                // breaks out of both switches and reaches the log.
                switch (localName[0])
                {
                case 'b':
                    // The full comparison is still needed because many names share a length and a
                    // character. The character test only picks which constant to compare against.
                    if (!(localName == StringDecoder2.GetString(1580671521)))
                    {
                        break;
                    }
                    return new TitledNode2(loader, defaultValue, string.Empty);
                case 'l':
                    if (!(localName == StringDecoder2.GetString(1580672003)))
                    {
                        break;
                    }
                    return new TextLayout3(loader, defaultValue, string.Empty);
                case 'm':
                    if (!(localName == StringDecoder2.GetString(1580655641)))
                    {
                        break;
                    }
                    return new BackgroundTask(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580694877)))
                    {
                        break;
                    }
                    return new LayoutDescriptor(loader, defaultValue, string.Empty);
                // Two constants share the leading 't' here, so they are tried in order. The first
                // one that is equal wins, and the second is never decoded when the first matches.
                case 't':
                    if (localName == StringDecoder2.GetString(1580663186))
                    {
                        return new NamedItem(loader, defaultValue, string.Empty);
                    }
                    if (localName == StringDecoder2.GetString(1580663370))
                    {
                        return new LayoutCalculator2(loader, defaultValue, string.Empty);
                    }
                    break;
                }
                break;
            // 13-character names are told apart by the seventh character (index 6) rather than the
            // first. That includes a '-' branch, so a hyphen at that position is a valid selector.
            case 13:
                switch (localName[6])
                {
                case '-':
                    if (!(localName == StringDecoder2.GetString(1580716232)))
                    {
                        break;
                    }
                    return new DelimitedNode(loader, defaultValue, string.Empty);
                case 'c':
                    if (!(localName == StringDecoder2.GetString(1580695228)))
                    {
                        break;
                    }
                    return new PassthroughHandler(loader, defaultValue, string.Empty);
                case 'p':
                    if (!(localName == StringDecoder2.GetString(1580679896)))
                    {
                        break;
                    }
                    return new EmptyVisitor2(loader, defaultValue, string.Empty);
                case 'e':
                    if (!(localName == StringDecoder2.GetString(1580716590)))
                    {
                        break;
                    }
                    return new RoutingStep(loader, defaultValue, string.Empty);
                case 't':
                    if (!(localName == StringDecoder2.GetString(1580655656)))
                    {
                        break;
                    }
                    return new SignatureWidget(loader, defaultValue, string.Empty);
                case 'v':
                    if (!(localName == StringDecoder2.GetString(1580680820)))
                    {
                        break;
                    }
                    return new PlaceholderElement(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580679250)))
                    {
                        break;
                    }
                    return new TagNode(loader, defaultValue, string.Empty);
                }
                break;
            // Five-character names dispatch on the first character. Under 't' two constants are
            // tried one after the other, the same way as in the 10-character 't' branch.
            case 5:
                switch (localName[0])
                {
                case 'b':
                    if (!(localName == StringDecoder2.GetString(1580696413)))
                    {
                        break;
                    }
                    return new FontField(loader, defaultValue, string.Empty);
                case 'f':
                    if (!(localName == StringDecoder2.GetString(1580695505)))
                    {
                        break;
                    }
                    return new ShapeState(loader, defaultValue, string.Empty);
                case 't':
                    if (localName == StringDecoder2.GetString(1580663181))
                    {
                        return new PageSlotTree(loader, defaultValue, string.Empty);
                    }
                    if (localName == StringDecoder2.GetString(1580717654))
                    {
                        return new NullOperation(loader, defaultValue, string.Empty);
                    }
                    break;
                }
                break;
            // 15-character names use the first character. Each of the five letters leads to
            // exactly one candidate constant.
            case 15:
                switch (localName[0])
                {
                case 'b':
                    if (!(localName == StringDecoder2.GetString(1580672117)))
                    {
                        break;
                    }
                    return new ValueNode(loader, defaultValue, string.Empty);
                case 'l':
                    if (!(localName == StringDecoder2.GetString(1580719023)))
                    {
                        break;
                    }
                    return new ForwardingNode2(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580716761)))
                    {
                        break;
                    }
                    return new NoOpNode(loader, defaultValue, string.Empty);
                case 'f':
                    if (!(localName == StringDecoder2.GetString(1580695299)))
                    {
                        break;
                    }
                    return new FlowNode(loader, defaultValue, string.Empty);
                case 'i':
                    if (!(localName == StringDecoder2.GetString(1580655668)))
                    {
                        break;
                    }
                    return new PlaceholderCommand(loader, defaultValue, string.Empty);
                }
                break;
            // 14-character names switch on the second character (index 1), not the first.
            case 14:
                switch (localName[1])
                {
                case 'h':
                    if (!(localName == StringDecoder2.GetString(1580680071)))
                    {
                        break;
                    }
                    return new BlankNotifier(loader, defaultValue, string.Empty);
                case 'i':
                    if (!(localName == StringDecoder2.GetString(1580672034)))
                    {
                        break;
                    }
                    return new BindingTarget3(loader, defaultValue, string.Empty);
                case 'l':
                    if (!(localName == StringDecoder2.GetString(1580693705)))
                    {
                        break;
                    }
                    return new FontDefaultsLoader(loader, defaultValue, string.Empty);
                case 't':
                    if (!(localName == StringDecoder2.GetString(1580716182)))
                    {
                        break;
                    }
                    return new TagBlockHandler(loader, defaultValue, string.Empty);
                case 'o':
                    if (!(localName == StringDecoder2.GetString(1580679239)))
                    {
                        break;
                    }
                    return new EmptyContentNode(loader, defaultValue, string.Empty);
                }
                break;
            // 9-character names dispatch on the first character, with one candidate per letter.
            case 9:
                switch (localName[0])
                {
                case 'c':
                    if (!(localName == StringDecoder2.GetString(1580693753)))
                    {
                        break;
                    }
                    return new NoOpVisitor4(loader, defaultValue, string.Empty);
                case 'l':
                    if (!(localName == StringDecoder2.GetString(1580672018)))
                    {
                        break;
                    }
                    return new ExtendedNode(loader, defaultValue, string.Empty);
                case 't':
                    if (!(localName == StringDecoder2.GetString(1580666196)))
                    {
                        break;
                    }
                    return new SectionItem(loader, defaultValue, string.Empty);
                }
                break;
            // 12-character names switch on index 7. The 'o' branch holds three candidates checked
            // in sequence, so a 12-character name with 'o' at index 7 may cost three decodes and
            // comparisons before it is rejected.
            case 12:
                switch (localName[7])
                {
                case 'a':
                    if (!(localName == StringDecoder2.GetString(1580716221)))
                    {
                        break;
                    }
                    return new SpanNode(loader, defaultValue, string.Empty);
                case 'o':
                    if (localName == StringDecoder2.GetString(1580655855))
                    {
                        return new DefaultNode(loader, defaultValue, string.Empty);
                    }
                    if (localName == StringDecoder2.GetString(1580719780))
                    {
                        return new IndexedEntry4(loader, defaultValue, string.Empty);
                    }
                    if (localName == StringDecoder2.GetString(1580693594))
                    {
                        return new HeaderInfo(loader, defaultValue, string.Empty);
                    }
                    break;
                case 's':
                    if (!(localName == StringDecoder2.GetString(1580692144)))
                    {
                        break;
                    }
                    return new BoundsFactory(loader, defaultValue, string.Empty);
                case 't':
                    if (!(localName == StringDecoder2.GetString(1580633352)))
                    {
                        break;
                    }
                    return new LayoutBox6(loader, defaultValue, string.Empty);
                case 'w':
                    if (!(localName == StringDecoder2.GetString(1580655810)))
                    {
                        break;
                    }
                    return new RefreshCommand(loader, defaultValue, string.Empty);
                case 'e':
                    if (!(localName == StringDecoder2.GetString(1580663169)))
                    {
                        break;
                    }
                    return new NullHandler2(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580655864)))
                    {
                        break;
                    }
                    return new ExampleActivity(loader, defaultValue, string.Empty);
                case 'u':
                    if (!(localName == StringDecoder2.GetString(1580655749)))
                    {
                        break;
                    }
                    return new NoOpNode2(loader, defaultValue, string.Empty);
                }
                break;
            // 16-character names use index 5, which includes a '-' branch like the 13-character
            // case.
            case 16:
                switch (localName[5])
                {
                case '-':
                    if (!(localName == StringDecoder2.GetString(1580655766)))
                    {
                        break;
                    }
                    return new ItemNode(loader, defaultValue, string.Empty);
                case 'e':
                    if (!(localName == StringDecoder2.GetString(1580680145)))
                    {
                        break;
                    }
                    return new DefaultOperation(loader, defaultValue, string.Empty);
                case 'n':
                    if (!(localName == StringDecoder2.GetString(1580671076)))
                    {
                        break;
                    }
                    return new ImageScaler(loader, defaultValue, string.Empty);
                case 's':
                    if (!(localName == StringDecoder2.GetString(1580636765)))
                    {
                        break;
                    }
                    return new NullNode(loader, defaultValue, string.Empty);
                case 't':
                    if (!(localName == StringDecoder2.GetString(1580636778)))
                    {
                        break;
                    }
                    return new DefaultAction(loader, defaultValue, string.Empty);
                }
                break;
            // Four-character names dispatch on the first character, with one candidate each for
            // 'f' and 'r'.
            case 4:
                switch (localName[0])
                {
                case 'f':
                    if (!(localName == StringDecoder2.GetString(1580719499)))
                    {
                        break;
                    }
                    return new ChangeTracker3(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580665988)))
                    {
                        break;
                    }
                    return new BindingTarget2(loader, defaultValue, string.Empty);
                }
                break;
            // 8-character names switch on the fourth character (index 3).
            case 8:
                switch (localName[3])
                {
                case 'k':
                    if (!(localName == StringDecoder2.GetString(1580679606)))
                    {
                        break;
                    }
                    return new EmptyHandler(loader, defaultValue, string.Empty);
                case 't':
                    if (!(localName == StringDecoder2.GetString(1580671839)))
                    {
                        break;
                    }
                    return new FrameLayoutPass(loader, defaultValue, string.Empty);
                case 'w':
                    if (!(localName == StringDecoder2.GetString(1580694714)))
                    {
                        break;
                    }
                    return new DefaultState2(loader, defaultValue, string.Empty);
                }
                break;
            // 20-character names switch on index 5.
            case 20:
                switch (localName[5])
                {
                case 'a':
                    if (!(localName == StringDecoder2.GetString(1580655807)))
                    {
                        break;
                    }
                    return new ContentNode(loader, defaultValue, string.Empty);
                case 'n':
                    if (!(localName == StringDecoder2.GetString(1580671607)))
                    {
                        break;
                    }
                    return new DefaultTask2(loader, defaultValue, string.Empty);
                case 's':
                    if (!(localName == StringDecoder2.GetString(1580717016)))
                    {
                        break;
                    }
                    return new RuleHost(loader, defaultValue, string.Empty);
                }
                break;
            // Six-character names dispatch on the first character.
            case 6:
                switch (localName[0])
                {
                case 'i':
                    if (!(localName == StringDecoder2.GetString(1580698015)))
                    {
                        break;
                    }
                    return new FontStyleBinder(loader, defaultValue, string.Empty);
                case 'l':
                    if (!(localName == StringDecoder2.GetString(1580719473)))
                    {
                        break;
                    }
                    return new SegmentSubdivider(loader, defaultValue, string.Empty);
                case 'm':
                    if (!(localName == StringDecoder2.GetString(1580693716)))
                    {
                        break;
                    }
                    return new DocumentPart2(loader, defaultValue, string.Empty);
                }
                break;
            // 17-character names switch on the third character (index 2).
            case 17:
                switch (localName[2])
                {
                case 'b':
                    if (!(localName == StringDecoder2.GetString(1580695159)))
                    {
                        break;
                    }
                    return new NoOpViewNode(loader, defaultValue, string.Empty);
                case 'd':
                    if (!(localName == StringDecoder2.GetString(1580656488)))
                    {
                        break;
                    }
                    return new TextNode(loader, defaultValue, string.Empty);
                case 'o':
                    if (!(localName == StringDecoder2.GetString(1580656448)))
                    {
                        break;
                    }
                    return new DefaultCommand(loader, defaultValue, string.Empty);
                case 'y':
                    if (!(localName == StringDecoder2.GetString(1580719530)))
                    {
                        break;
                    }
                    return new ChildHost(loader, defaultValue, string.Empty);
                }
                break;
            // 18-character names dispatch on the first character, with candidates for 'm' and 's'
            // only.
            case 18:
                switch (localName[0])
                {
                case 'm':
                    if (!(localName == StringDecoder2.GetString(1580656406)))
                    {
                        break;
                    }
                    return new EmptyNode(loader, defaultValue, string.Empty);
                case 's':
                    if (!(localName == StringDecoder2.GetString(1580716155)))
                    {
                        break;
                    }
                    return new LayoutElement(loader, defaultValue, string.Empty);
                }
                break;
            // 11-character names dispatch on the first character, with candidates for 'p' and 'r'
            // only.
            case 11:
                switch (localName[0])
                {
                case 'p':
                    if (!(localName == StringDecoder2.GetString(1580671572)))
                    {
                        break;
                    }
                    return new TextStyleOperation(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580716094)))
                    {
                        break;
                    }
                    return new ElementNode9(loader, defaultValue, string.Empty);
                }
                break;
            // 21-character names switch on the fourth character (index 3).
            case 21:
                switch (localName[3])
                {
                case 'e':
                    if (!(localName == StringDecoder2.GetString(1580656441)))
                    {
                        break;
                    }
                    return new DelegatingNode(loader, defaultValue, string.Empty);
                case 'i':
                    if (!(localName == StringDecoder2.GetString(1580695337)))
                    {
                        break;
                    }
                    return new EmptyAction(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580656605)))
                    {
                        break;
                    }
                    return new PlaceholderOperation(loader, defaultValue, string.Empty);
                }
                break;
            // 35-character names dispatch on the first character.
            case 35:
                switch (localName[0])
                {
                case 'i':
                    if (!(localName == StringDecoder2.GetString(1580656609)))
                    {
                        break;
                    }
                    return new EmptyNotifier(loader, defaultValue, string.Empty);
                case 'r':
                    if (!(localName == StringDecoder2.GetString(1580716967)))
                    {
                        break;
                    }
                    return new LimitedRuleGroup(loader, defaultValue, string.Empty);
                }
                break;
            // 19-character names dispatch on the first character, with candidates for 'f' and 'i'
            // only.
            case 19:
                switch (localName[0])
                {
                case 'f':
                    if (!(localName == StringDecoder2.GetString(1580695383)))
                    {
                        break;
                    }
                    return new BoxNode(loader, defaultValue, string.Empty);
                case 'i':
                    if (!(localName == StringDecoder2.GetString(1580656539)))
                    {
                        break;
                    }
                    return new VoidNotifier(loader, defaultValue, string.Empty);
                }
                break;
            // 24-character names are routed by their nineteenth character (index 18), one of 'n',
            // 'p' or 's'. Those names presumably share a long common prefix, so an early position
            // could not separate them.
            case 24:
                switch (localName[18])
                {
                case 'n':
                    if (!(localName == StringDecoder2.GetString(1580656166)))
                    {
                        break;
                    }
                    return new PropertyNode(loader, defaultValue, string.Empty);
                case 'p':
                    if (!(localName == StringDecoder2.GetString(1580656224)))
                    {
                        break;
                    }
                    return new DefaultHandler(loader, defaultValue, string.Empty);
                case 's':
                    if (!(localName == StringDecoder2.GetString(1580656129)))
                    {
                        break;
                    }
                    return new DisplayNamedItem(loader, defaultValue, string.Empty);
                }
                break;
            // Lengths 33, 23, 32, 28, 7, 25, 22 and 34 each have a single candidate. No character
            // test is made, and the name goes straight to the full comparison.
            case 33:
                if (localName == StringDecoder2.GetString(1580716633))
                {
                    return new FieldNodeBase(loader, defaultValue, string.Empty);
                }
                break;
            case 23:
                if (!(localName == StringDecoder2.GetString(1580656496)))
                {
                    break;
                }
                return new DefaultElement(loader, defaultValue, string.Empty);
            case 32:
                if (!(localName == StringDecoder2.GetString(1580690066)))
                {
                    break;
                }
                return new AttemptLimiter(loader, defaultValue, string.Empty);
            case 28:
                if (!(localName == StringDecoder2.GetString(1580717053)))
                {
                    break;
                }
                return new SingleUseCommand(loader, defaultValue, string.Empty);
            case 7:
                if (!(localName == StringDecoder2.GetString(1580693739)))
                {
                    break;
                }
                return new FontSettingsControl(loader, defaultValue, string.Empty);
            case 25:
                if (!(localName == StringDecoder2.GetString(1580656573)))
                {
                    break;
                }
                return new DefaultState(loader, defaultValue, string.Empty);
            case 22:
                if (!(localName == StringDecoder2.GetString(1580656221)))
                {
                    break;
                }
                return new ReportSection4(loader, defaultValue, string.Empty);
            case 34:
                if (!(localName == StringDecoder2.GetString(1580656327)))
                {
                    break;
                }
                return new NullState(loader, defaultValue, string.Empty);
            }
        }
        // This is reached by a null name, by any length without a case (0 to 3, 26, 27, 29 to 31,
        // or 36 and above), and by any branch whose comparisons all fail. For a null name the
        // concatenation adds nothing after the prefix.
        ErrorLog.Write(StringDecoder2.GetString(1580656382) + localName);
        // Null is the only signal of an unknown name; nothing is thrown, so callers must check for
        // it.
        return null;
    }
}
