/*
 * Loads a style sheet's attributes and nested sections from a token source into a StyleSheet.
 * OnProcess reads the ID, both names, and the line, fill and text style references as attributes.
 * OnEnd creates one handler per section and reads tokens under the owner element. It offers each
 * token name to every handler in turn. For three specific names it also runs the characters,
 * paragraphs or tabs reader. RegisterRecords adds most handlers' options to this section's
 * registry, plus four named entries that point at methods of this object.
 */
using System.Reflection;
using System.Drawing;
using Aspose.Diagram;

internal sealed class StyleSheetWriter : SectionElement
{
    private StyleSheet styleSheet;
    private Diagram diagram;
    /// <summary>
    /// The base section is built on the style sheet's own element under the given parent.
    /// </summary>
    public StyleSheetWriter(Diagram diagram, StyleSheet styleSheet, DisposableBase parent) : base(styleSheet.GetElement(), parent)
    {
        this.diagram = diagram;
        this.styleSheet = styleSheet;
    }

    protected override void OnEnd()
    {
        TokenReader token;
        string name;
        // Handlers are created once per OnEnd and reused for every token, so any state they keep
        // lasts across the whole section.
        StyleWriter2 styleWriter = new StyleWriter2(styleSheet.StyleProp, source);
        LinePropertySync lineSync = new LinePropertySync(styleSheet.Line, source);
        FillSection fillSection = new FillSection(styleSheet.Fill, GetSource());
        ThreeDFormatBinder threeDBinder = new ThreeDFormatBinder(styleSheet.GetThreeDFormat(), GetSource());
        LineGradientBinder lineGradient = new LineGradientBinder(styleSheet.Line, GetSource());
        GradientFillHandler fillGradient = new GradientFillHandler(styleSheet.Fill, GetSource());
        GroupSection groupSection = new GroupSection(styleSheet.Group, GetSource());
        EventBinding eventBinding = new EventBinding(styleSheet.Event, GetSource());
        HelpCommandHandler helpHandler = new HelpCommandHandler(styleSheet.Help, GetSource());
        LayoutCellWriter layoutWriter = new LayoutCellWriter(styleSheet.Layout, GetSource());
        TextBlockWriter3 textBlockWriter = new TextBlockWriter3(styleSheet.TextBlock, GetSource());
        ThemePropsWriter themeWriter = new ThemePropsWriter(styleSheet.GetThemeProps(), GetSource());
        MiscPropertyMap miscMap = new MiscPropertyMap(styleSheet.Misc, GetSource());
        ImageEffectsHandler2 imageHandler = new ImageEffectsHandler2(styleSheet.Image, GetSource());
        ProtectionWriter protectionWriter = new ProtectionWriter(styleSheet.Protection, GetSource());
        RulerGridBinder rulerGrid = new RulerGridBinder(styleSheet.RulerGrid, GetSource());
        PageLayoutProperties pageLayout = new PageLayoutProperties(styleSheet.PageLayout, GetSource());
        PrintPropsSerializer printProps = new PrintPropsSerializer(styleSheet.GetPrintProps(), GetSource());
        token = new TokenReader();
        // The token object is reused on each read, and its name starts empty.
        token.SetName(string.Empty);
        // Loops until the source reports no further token for the owner's element name.
        while (source.ReadNextToken(token, GetOwner().GetElementName()))
        {
            // Nothing stops a name from reaching later handlers, so a name accepted by two
            // handlers is applied by both.
            styleWriter.Dispatch(token.GetName());
            lineSync.SetLineProperty(token.GetName());
            fillSection.ApplyProperty(token.GetName());
            lineGradient.ApplyGradientProperty(token.GetName());
            fillGradient.SetGradientProperty(token.GetName());
            groupSection.ApplyProperty(token.GetName());
            eventBinding.DispatchEvent(token.GetName());
            helpHandler.HandleCommand(token.GetName());
            layoutWriter.ApplyCell(token.GetName());
            threeDBinder.Bind(token.GetName());
            textBlockWriter.ApplyProperty(token.GetName());
            themeWriter.DispatchName(token.GetName());
            miscMap.SetProperty(token.GetName());
            imageHandler.ApplyEffectByName(token.GetName());
            protectionWriter.ApplyProtectionSetting(token.GetName());
            rulerGrid.ApplyRulerSetting(token.GetName());
            pageLayout.ApplyNamedProperty(token.GetName());
            printProps.ApplyPrintSetting(token.GetName());
            // A null name skips the three nested readers. They run only on an exact match.
            if ((name = token.GetName()) != null)
            {
                if (name == StringTable.GetString2(-231390516))
                {
                    WriteCharacters();
                }
                else if (name == StringTable.GetString2(-231390500))
                {
                    WriteParagraphs();
                }
                else if (name == StringTable.GetString2(-231412864))
                {
                    WriteTabs();
                }
            }
        }
    }

    protected void RegisterRecords()
    {
        // These are fresh handler instances, separate from those OnEnd creates.
        // ThreeDFormatBinder, ThemePropsWriter and PrintPropsSerializer options are not
        // registered.
        GetOptions().RegisterAll(new StyleWriter2(styleSheet.StyleProp, source).GetOptions());
        GetOptions().RegisterAll(new LinePropertySync(styleSheet.Line, source).GetOptions());
        GetOptions().RegisterAll(new FillSection(styleSheet.Fill, source).GetOptions());
        GetOptions().RegisterAll(new LineGradientBinder(styleSheet.Line, GetSource()).GetOptions());
        GetOptions().RegisterAll(new GradientFillHandler(styleSheet.Fill, GetSource()).GetOptions());
        GetOptions().RegisterAll(new EventBinding(styleSheet.Event, source).GetOptions());
        GetOptions().RegisterAll(new TextBlockWriter3(styleSheet.TextBlock, source).GetOptions());
        GetOptions().RegisterAll(new ProtectionWriter(styleSheet.Protection, source).GetOptions());
        GetOptions().RegisterAll(new HelpCommandHandler(styleSheet.Help, source).GetOptions());
        GetOptions().RegisterAll(new MiscPropertyMap(styleSheet.Misc, source).GetOptions());
        GetOptions().RegisterAll(new RulerGridBinder(styleSheet.RulerGrid, source).GetOptions());
        GetOptions().RegisterAll(new ImageEffectsHandler2(styleSheet.Image, source).GetOptions());
        GetOptions().RegisterAll(new GroupSection(styleSheet.Group, source).GetOptions());
        GetOptions().RegisterAll(new LayoutCellWriter(styleSheet.Layout, source).GetOptions());
        GetOptions().RegisterAll(new PageLayoutProperties(styleSheet.PageLayout, source).GetOptions());
        // Each entry maps a table name to one MethodInvoker that names a method of this object.
        // Three of the names are the same strings OnEnd matches for characters, paragraphs and
        // tabs.
        HandlerRegistry defaultsRegistry = GetOptions();
        string defaultsName = StringTable.GetString2(-231394720);
        MethodInvoker[] defaultsHandlers = new MethodInvoker[1];
        defaultsHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231279632));
        defaultsRegistry.Register(defaultsName, defaultsHandlers);
        HandlerRegistry charsRegistry = GetOptions();
        string charsName = StringTable.GetString2(-231390516);
        MethodInvoker[] charsHandlers = new MethodInvoker[1];
        charsHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231277302));
        charsRegistry.Register(charsName, charsHandlers);
        HandlerRegistry parasRegistry = GetOptions();
        string parasName = StringTable.GetString2(-231390500);
        MethodInvoker[] parasHandlers = new MethodInvoker[1];
        parasHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231277115));
        parasRegistry.Register(parasName, parasHandlers);
        HandlerRegistry tabsRegistry = GetOptions();
        string tabsName = StringTable.GetString2(-231412864);
        MethodInvoker[] tabsHandlers = new MethodInvoker[1];
        tabsHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231276923));
        tabsRegistry.Register(tabsName, tabsHandlers);
    }

    protected override void OnProcess()
    {
        // Each attribute read gets its name together with the field's current value.
        styleSheet.ID = GetSource().ReadAttribute(StringTable.GetString2(-231419230), styleSheet.ID);
        styleSheet.Name = GetSource().ReadAttribute(StringTable.GetString2(-231419173), styleSheet.Name);
        styleSheet.NameU = GetSource().ReadAttribute(StringTable.GetString2(-231419218), styleSheet.NameU);
        styleSheet.SetLineStyleRef(GetSource().ReadAttribute(StringTable.GetString2(-231424804), styleSheet.GetLineStyleRef()));
        styleSheet.SetFillStyleRef(GetSource().ReadAttribute(StringTable.GetString2(-231424852), styleSheet.GetFillStyleRef()));
        styleSheet.SetTextStyleRef(GetSource().ReadAttribute(StringTable.GetString2(-231424836), styleSheet.GetTextStyleRef()));
    }

    public void WriteDefaults()
    {
        // Builds a fresh PrintPropsSerializer over the shared source and runs it at once.
        new PrintPropsSerializer(styleSheet.GetPrintProps(), source).Run();
    }

    public void WriteCharacters()
    {
        // Each nested reader is created once, bound to the style sheet's element and the target
        // collection, and run against the shared source.
        new CharRecordReader(styleSheet.GetElement(), diagram, styleSheet.Chars, source).Run();
    }

    public void WriteParagraphs()
    {
        new ParagraphsReader(styleSheet.GetElement(), styleSheet.Paras, diagram, source).Run();
    }

    public void WriteTabs()
    {
        new TabsReader(styleSheet.GetElement(), styleSheet.TabsCollection, source).Run();
    }
}
