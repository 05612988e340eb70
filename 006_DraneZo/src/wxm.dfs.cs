internal sealed partial class ElementBindings : IEntryAcceptor
{
    /// <summary>
    /// Each Register call pairs a key from StringDecoder2 with a configurator that describes one
    /// script-visible kind. Kinds that point to another through WithParent name that parent by a
    /// key, so the parent's key must stay in step with the kind registered under it.
    /// </summary>
    public void Accept(Host a)
    {
        // Some kinds are set up entirely by a BindingHandlers method rather than inline. What they
        // expose is defined in that method, not here.
        a.Register(
            StringDecoder2.GetString(1580460819)
            , BindingHandlers.Instance.ApplyRootRules
        );

        a.Register(
            StringDecoder2.GetString(1580460858)
            , BindingHandlers.Instance.BindLinkHandlers
        );

        // The applet kind exposes its Object property as a string that maps straight onto
        // element.Object. Vspace is an int that goes through GetVspace and SetVspace rather than a
        // field.
        a.Register(
            StringDecoder2.GetString(1580460994)
            , applet => applet
                .SetType<HtmlAppletElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindAlign)
                .AddNrqItem(BindingHandlers.Instance.BindAlt)
                .AddNrqItem(BindingHandlers.Instance.BindArchive)
                .AddNrqItem(BindingHandlers.Instance.BindCode)
                .AddNrqItem(BindingHandlers.Instance.BindCodeBase)
                .AddNrqItem(BindingHandlers.Instance.BindHeight)
                .AddNrqItem(BindingHandlers.Instance.BindHspace)
                .AddNrqItem(BindingHandlers.Instance.BindName2)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580443982))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlAppletElement, string>(
                        element => element.Object
                        , (element, value) => element.Object = value))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461473))
                    .WithValueDatum(MessageSchema.IntColumn)
                    .WithAccessors<HtmlAppletElement, int>(
                        BindingHandlers.Instance.GetVspace
                        , BindingHandlers.Instance.SetVspace))
                .AddNrqItem(BindingHandlers.Instance.BindWidth)
        );

        // The area kind mixes shared bind helpers with inline properties. NoHref is the one bool
        // property, typed with MessageSchema.BoolColumn. TabIndex is read from and written to the
        // element directly, while the other inline properties go through BindingHandlers getters
        // and setters.
        a.Register(
            StringDecoder2.GetString(1580461034)
            , area => area
                .SetType<AreaElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindRelList2)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461374))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<AreaElement, string>(
                        BindingHandlers.Instance.GetAccessKey
                        , BindingHandlers.Instance.SetAccessKey))
                .AddNrqItem(BindingHandlers.Instance.BindAreaAlt)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461518))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<AreaElement, string>(
                        BindingHandlers.Instance.GetCoords
                        , BindingHandlers.Instance.SetCoords))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580670134))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<AreaElement, string>(
                        BindingHandlers.Instance.GetHref
                        , BindingHandlers.Instance.SetHref))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461492))
                    .WithValueDatum(MessageSchema.BoolColumn)
                    .WithAccessors<AreaElement, bool>(
                        BindingHandlers.Instance.GetNoHref
                        , BindingHandlers.Instance.SetNoHref))
                .AddNrqItem(BindingHandlers.Instance.BindShape2)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461566))
                    .WithValueDatum(MessageSchema.IntColumn)
                    .WithAccessors<AreaElement, int>(
                        element => element.TabIndex
                        , (element, value) => element.TabIndex = value))
                .AddNrqItem(BindingHandlers.Instance.BindTarget)
        );

        a.Register(
            StringDecoder2.GetString(1580461040)
            , BindingHandlers.Instance.QueryAreas
        );

        a.Register(
            StringDecoder2.GetString(1580460953)
            , BindingHandlers.Instance.BindAreaLinks
        );

        a.Register(
            StringDecoder2.GetString(1580460967)
            , BindingHandlers.Instance.BindFonts
        );

        // The body kind's last property uses ReadVLink and WriteVLink as its accessors. The other
        // body properties come from shared bind helpers.
        a.Register(
            StringDecoder2.GetString(1580460617)
            , body => body
                .SetType<HtmlBodyElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindALink)
                .AddNrqItem(BindingHandlers.Instance.BindBackground)
                .AddNrqItem(BindingHandlers.Instance.BindBgColor)
                .AddNrqItem(BindingHandlers.Instance.BindLink)
                .AddNrqItem(BindingHandlers.Instance.BindText)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461165))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlBodyElement, string>(
                        BindingHandlers.Instance.ReadVLink
                        , BindingHandlers.Instance.WriteVLink))
        );

        // The line-break kind has one property, added by BindClear.
        a.Register(
            StringDecoder2.GetString(1580460631)
            , lineBreak => lineBreak
                .SetType<HtmlBreakElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindClear)
        );

        a.Register(
            StringDecoder2.GetString(1580460643)
            , BindingHandlers.Instance.BindFormElements
        );

        a.Register(
            StringDecoder2.GetString(1580460555)
            , BindingHandlers.Instance.BindImageSize
        );

        // The data-list kind exposes its options through BindOptions.
        a.Register(
            StringDecoder2.GetString(1580460563)
            , dataList => dataList
                .SetType<HtmlDataListElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindOptions)
        );

        // The directory kind has one compact flag.
        a.Register(
            StringDecoder2.GetString(1580460597)
            , directory => directory
                .SetType<DirectoryElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindCompact)
        );

        a.Register(
            StringDecoder2.GetString(1580460766)
            , BindingHandlers.Instance.BindListItems
        );

        a.Register(
            StringDecoder2.GetString(1580460773)
            , BindingHandlers.Instance.BindCompactRows
        );

        // The document kind is the one entry here whose parent is MessageSchema.SchemaSlot016
        // rather than SharedKeys.BaseElement, so it does not pick up the members the element kinds
        // inherit.
        a.Register(
            StringDecoder2.GetString(1580460786)
            , document => document
                .SetType<Document8>(10)
                .WithParent(MessageSchema.SchemaSlot016)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentTitle)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentReferrer)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentDomain)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentBody)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentImages)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentApplets)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentLinks)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461897))
                    .WithValueDatum(MessageSchema.SchemaSlot040)
                    .WithGetter<Document8, HtmlCollection>(BindingHandlers.Instance.GetDocumentForms))
                .AddNrqItem(BindingHandlers.Instance.BindDocumentForms)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentAnchors)
                .AddNrqItem(BindingHandlers.Instance.BindDocumentStyleSheets)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580461926))
                    .WithOption(MessageSchema.SchemaSlot012)
                    .AddRule(StringDecoder2.GetString(1580461839), MessageSchema.SchemaSlot028, false)
                    .AddRule(StringDecoder2.GetString(1580461825), MessageSchema.StringColumn, false)
                    .WithHandler<Document8, Element6, string, ICssStyleDeclaration>(
                        (owner, element, pseudoElement) => owner.GetComputedStyle(element, pseudoElement)))
        );

        // The base element kind has MessageSchema.SchemaSlot028 as its parent, not
        // SharedKeys.BaseElement. It carries the shared properties (id, title, lang, dir, class
        // name, style, offset sizes) and a long run of AddPysItem scopes. Some scopes only get a
        // name and others are filled in by a BindingHandlers method. The scopes are added in the
        // order written.
        a.Register(
            StringDecoder2.GetString(1580460703)
            , element => element
                .SetType<DomElement>(10)
                .WithParent(MessageSchema.SchemaSlot028)
                .AddNrqItem(BindingHandlers.Instance.BindElementId)
                .AddNrqItem(BindingHandlers.Instance.BindElementTitle)
                .AddNrqItem(BindingHandlers.Instance.BindElementLang)
                .AddNrqItem(BindingHandlers.Instance.BindElementDir)
                .AddNrqItem(BindingHandlers.Instance.BindElementClassName)
                .AddNrqItem(BindingHandlers.Instance.BindElementCustomAttribute)
                .AddNrqItem(BindingHandlers.Instance.BindElementStyle)
                .AddNrqItem(BindingHandlers.Instance.BindOffsetWidth)
                .AddNrqItem(BindingHandlers.Instance.BindOffsetHeight)
                .AddPysItem(BindingHandlers.Instance.ApplyOption01)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435360)))
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435381)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption02)
                .AddPysItem(BindingHandlers.Instance.ApplyOption03)
                .AddPysItem(BindingHandlers.Instance.ApplyOption04)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435064)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption05)
                .AddPysItem(BindingHandlers.Instance.ApplyOption06)
                .AddPysItem(BindingHandlers.Instance.ApplyOption07)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435000)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption08)
                .AddPysItem(BindingHandlers.Instance.ApplyOption09)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435138)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption10)
                .AddPysItem(BindingHandlers.Instance.ApplyOption11)
                .AddPysItem(BindingHandlers.Instance.ApplyOption12)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435194)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption13)
                .AddPysItem(BindingHandlers.Instance.ApplyOption14)
                .AddPysItem(BindingHandlers.Instance.ApplyOption15)
                .AddPysItem(BindingHandlers.Instance.ApplyOption16)
                .AddPysItem(BindingHandlers.Instance.ApplyOption17)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433758)))
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433774)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption18)
                .AddPysItem(BindingHandlers.Instance.ApplyOption19)
                .AddPysItem(BindingHandlers.Instance.ApplyOption20)
                .AddPysItem(BindingHandlers.Instance.ApplyOption21)
                .AddPysItem(BindingHandlers.Instance.ApplyOption22)
                .AddPysItem(BindingHandlers.Instance.ApplyOption23)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580658565)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption24)
                .AddPysItem(BindingHandlers.Instance.ApplyOption25)
                .AddPysItem(BindingHandlers.Instance.ApplyOption26)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433910)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption27)
                .AddPysItem(BindingHandlers.Instance.ApplyOption28)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580681050)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption29)
                .AddPysItem(BindingHandlers.Instance.ApplyOption30)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580487058)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption31)
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433849)))
                .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580486674)))
                .AddPysItem(BindingHandlers.Instance.ApplyOption32)
                .AddPysItem(BindingHandlers.Instance.ApplyOption33)
                .AddPysItem(BindingHandlers.Instance.BindFirstChild)
                .AddPysItem(BindingHandlers.Instance.BindSecondChild)
                .AddPysItem(BindingHandlers.Instance.BindThirdChild)
        );

        // The embed kind reuses the input bind helpers for value, name, title and alt.
        a.Register(
            StringDecoder2.GetString(1580460713)
            , embed => embed
                .SetType<HTMLEmbedElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindInputValue)
                .AddNrqItem(BindingHandlers.Instance.BindInputName)
                .AddNrqItem(BindingHandlers.Instance.BindInputTitle)
                .AddNrqItem(BindingHandlers.Instance.BindInputAlt)
        );

        a.Register(
            StringDecoder2.GetString(1580460726)
            , BindingHandlers.Instance.BindControlEvents
        );

        a.Register(
            StringDecoder2.GetString(1580463448)
            , BindingHandlers.Instance.BindFontEvents
        );

        a.Register(
            StringDecoder2.GetString(1580463462)
            , BindingHandlers.Instance.BindFormElementEvents
        );

        a.Register(
            StringDecoder2.GetString(1580463372)
            , BindingHandlers.Instance.BindFrameEvents
        );

        a.Register(
            StringDecoder2.GetString(1580463381)
            , BindingHandlers.Instance.BindFrameSetLayout
        );

        a.Register(
            StringDecoder2.GetString(1580463423)
            , BindingHandlers.Instance.BindHeadProfile
        );

        a.Register(
            StringDecoder2.GetString(1580463557)
            , BindingHandlers.Instance.BindParagraphs
        );

        a.Register(
            StringDecoder2.GetString(1580463596)
            , BindingHandlers.Instance.BindHorizontalRule
        );

        a.Register(
            StringDecoder2.GetString(1580463608)
            , BindingHandlers.Instance.BindHtmlVersion
        );

        a.Register(
            StringDecoder2.GetString(1580463494)
            , BindingHandlers.Instance.BindInlineFrame
        );

        a.Register(
            StringDecoder2.GetString(1580463534)
            , BindingHandlers.Instance.BindImages
        );

        a.Register(
            StringDecoder2.GetString(1580463543)
            , BindingHandlers.Instance.BindAllInputProperties
        );

        a.Register(
            StringDecoder2.GetString(1580463196)
            , BindingHandlers.Instance.BindPromptForms
        );

        a.Register(
            StringDecoder2.GetString(1580463207)
            , BindingHandlers.Instance.BindAccessKeys
        );

        a.Register(
            StringDecoder2.GetString(1580463116)
            , BindingHandlers.Instance.BindAlignments
        );

        a.Register(
            StringDecoder2.GetString(1580463124)
            , BindingHandlers.Instance.BindTypes
        );

        a.Register(
            StringDecoder2.GetString(1580463136)
            , BindingHandlers.Instance.BindLinks
        );

        // The map kind exposes its areas and its name attribute.
        a.Register(
            StringDecoder2.GetString(1580463310)
            , map => map
                .SetType<MapElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindAreas)
                .AddNrqItem(BindingHandlers.Instance.BindNameAttribute)
        );

        a.Register(
            StringDecoder2.GetString(1580463317)
            , BindingHandlers.Instance.RegisterFrameBindings
        );

        // The menu kind has one compact flag, added by MapCompactFlag.
        a.Register(
            StringDecoder2.GetString(1580463330)
            , menu => menu
                .SetType<CompactMenuElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.MapCompactFlag)
        );

        a.Register(
            StringDecoder2.GetString(1580463240)
            , BindingHandlers.Instance.RegisterMetaBindings
        );

        // The mod kind exposes a cite URL and a date-time property.
        a.Register(
            StringDecoder2.GetString(1580463254)
            , mod => mod
                .SetType<HtmlModElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.MapCiteUrl)
                .AddNrqItem(BindingHandlers.Instance.MapDateTime)
        );

        a.Register(
            StringDecoder2.GetString(1580463293)
            , BindingHandlers.Instance.RegisterObjectBindings
        );

        a.Register(
            StringDecoder2.GetString(1580463941)
            , BindingHandlers.Instance.BindOrderedLists
        );

        a.Register(
            StringDecoder2.GetString(1580463954)
            , BindingHandlers.Instance.BindOptionGroups
        );

        a.Register(
            StringDecoder2.GetString(1580463988)
            , BindingHandlers.Instance.BindOptions
        );

        // The paragraph kind has one align property, added by BindAlign3.
        a.Register(
            StringDecoder2.GetString(1580463900)
            , paragraph => paragraph
                .SetType<ParagraphElement2>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindAlign3)
        );

        // The param kind's last property is a string whose reads and writes both go through
        // GetColumnValueType and SetColumnValueType.
        a.Register(
            StringDecoder2.GetString(1580463905)
            , param => param
                .SetType<HtmlParamElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindNamedName)
                .AddNrqItem(BindingHandlers.Instance.BindColumnType)
                .AddNrqItem(BindingHandlers.Instance.BindColumnValue)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580460506))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlParamElement, string>(
                        BindingHandlers.Instance.GetColumnValueType
                        , BindingHandlers.Instance.SetColumnValueType))
        );

        a.Register(
            StringDecoder2.GetString(1580464078)
            , BindingHandlers.Instance.BindFrameWidths
        );

        a.Register(
            StringDecoder2.GetString(1580464085)
            , BindingHandlers.Instance.BindCitations
        );

        a.Register(
            StringDecoder2.GetString(1580464098)
            , BindingHandlers.Instance.BindScripts
        );

        a.Register(
            StringDecoder2.GetString(1580464010)
            , BindingHandlers.Instance.BindSelects
        );

        // The style kind's disabled flag is a bool that goes through GetStyleDisabled and
        // SetStyleDisabled. Media and type come from shared helpers.
        a.Register(
            StringDecoder2.GetString(1580464018)
            , style => style
                .SetType<StyleElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580461153))
                    .WithValueDatum(MessageSchema.BoolColumn)
                    .WithAccessors<StyleElement, bool>(
                        BindingHandlers.Instance.GetStyleDisabled
                        , BindingHandlers.Instance.SetStyleDisabled))
                .AddNrqItem(BindingHandlers.Instance.BindStyleMedia)
                .AddNrqItem(BindingHandlers.Instance.BindStyleType)
        );

        // The caption kind exposes a single string align property through GetCaptionAlign and
        // SetCaptionAlign.
        a.Register(
            StringDecoder2.GetString(1580464059)
            , caption => caption
                .SetType<TableCaptionElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580689161))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<TableCaptionElement, string>(
                        BindingHandlers.Instance.GetCaptionAlign
                        , BindingHandlers.Instance.SetCaptionAlign))
        );

        a.Register(
            StringDecoder2.GetString(1580463705)
            , BindingHandlers.Instance.BindTableCells
        );

        a.Register(
            StringDecoder2.GetString(1580463714)
            , BindingHandlers.Instance.BindColumns
        );

        // The table kind exposes both properties and functions. The caption and rows entries are
        // getter-only through WithGetter, so scripts cannot assign to them. The border is read
        // straight from element.Border but written through SetTableBorder, so writes can differ
        // from a plain field store.
        a.Register(
            StringDecoder2.GetString(1580463620)
            , table => table
                .SetType<HtmlTableElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580446265))
                    .WithValueDatum(SharedKeys.TableCaption)
                    .WithGetter<HtmlTableElement, TableCaptionElement>(BindingHandlers.Instance.GetTableCaption))
                .AddNrqItem(BindingHandlers.Instance.BindTableHead)
                .AddNrqItem(BindingHandlers.Instance.BindTableFoot)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580449770))
                    .WithValueDatum(MessageSchema.SchemaSlot040)
                    .WithGetter<HtmlTableElement, HtmlCollection>(BindingHandlers.Instance.GetTableRows))
                .AddNrqItem(BindingHandlers.Instance.BindTableBodies)
                .AddNrqItem(BindingHandlers.Instance.BindTableAlign)
                .AddNrqItem(BindingHandlers.Instance.BindTableBgColor)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580693832))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlTableElement, string>(
                        element => element.Border
                        , BindingHandlers.Instance.SetTableBorder))
                .AddNrqItem(BindingHandlers.Instance.BindTableCellPadding)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580460060))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlTableElement, string>(
                        BindingHandlers.Instance.GetTableCellSpacing
                        , BindingHandlers.Instance.SetTableCellSpacing))
                .AddNrqItem(BindingHandlers.Instance.BindTableFrame)
                .AddNrqItem(BindingHandlers.Instance.BindTableRules)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580448812))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlTableElement, string>(
                        BindingHandlers.Instance.GetTableSummary
                        , (element, value) => element.Summary = value))
                .AddNrqItem(BindingHandlers.Instance.BindTableWidth)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580460086))
                    .WithOption(MessageSchema.SchemaSlot028)
                    .WithHandler<HtmlTableElement, Element6>(element => element.CreateTHead()))
                .AddJgzItem(BindingHandlers.Instance.BindResetTable)
                .AddJgzItem(BindingHandlers.Instance.BindTableFirstCells)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580460284))
                    .WithHandler<HtmlTableElement>(BindingHandlers.Instance.ResetTableFirstCells))
                .AddJgzItem(BindingHandlers.Instance.BindTableFootCells)
                .AddJgzItem(BindingHandlers.Instance.BindResetTableFoot)
                .AddJgzItem(BindingHandlers.Instance.BindRowCell)
                .AddJgzItem(BindingHandlers.Instance.BindRowCellSet)
        );

        // The row kind uses the same name key for its align property as the caption kind does, so
        // the same script-side name reads through GetRowAlign here and GetCaptionAlign there. The
        // ChOff setter writes the field directly, while the getter goes through GetRowChOff.
        a.Register(
            StringDecoder2.GetString(1580463661)
            , row => row
                .SetType<TableRowElement>(10)
                .WithParent(SharedKeys.BaseElement)
                .AddNrqItem(BindingHandlers.Instance.BindRowIndex)
                .AddNrqItem(BindingHandlers.Instance.BindSectionRowIndex)
                .AddNrqItem(BindingHandlers.Instance.BindRowCells)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580689161))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<TableRowElement, string>(
                        BindingHandlers.Instance.GetRowAlign
                        , BindingHandlers.Instance.SetRowAlign))
                .AddNrqItem(BindingHandlers.Instance.BindRowBgColor)
                .AddNrqItem(BindingHandlers.Instance.BindRowCh)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580460476))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<TableRowElement, string>(
                        BindingHandlers.Instance.GetRowChOff
                        , (element, value) => element.ChOff = value))
                .AddNrqItem(BindingHandlers.Instance.BindVerticalAlign)
                .AddJgzItem(BindingHandlers.Instance.BindCellValues)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580460800))
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                    .WithHandler<TableRowElement, int>(BindingHandlers.Instance.SetCellIndex))
        );

        a.Register(
            StringDecoder2.GetString(1580463671)
            , BindingHandlers.Instance.BindCellAlignment
        );

        a.Register(
            StringDecoder2.GetString(1580463829)
            , BindingHandlers.Instance.BindFormControls
        );

        // The title kind adds no members of its own, so scripts see only what
        // SharedKeys.BaseElement supplies.
        a.Register(
            StringDecoder2.GetString(1580463871)
            , title => title
                .SetType<TitleElement>(10)
                .WithParent(SharedKeys.BaseElement)
        );

        a.Register(
            StringDecoder2.GetString(1580463748)
            , BindingHandlers.Instance.BindCompact
        );

        a.Register(
            StringDecoder2.GetString(1580463789)
            , BindingHandlers.Instance.ConfigureSelector
        );

        // The video kind is the only one here that hangs under SharedKeys.Key37 instead of
        // SharedKeys.BaseElement. It inherits whatever that kind exposes before its own two items
        // are added.
        a.Register(
            StringDecoder2.GetString(1580463796)
            , video => video
                .SetType<VideoElement>(10)
                .WithParent(SharedKeys.Key37)
                .AddNrqItem(BindingHandlers.Instance.BindHreo)
                .AddNrqItem(BindingHandlers.Instance.BindHrep)
        );

        a.Register(
            StringDecoder2.GetString(1580462429)
            , BindingHandlers.Instance.ConfigureChain
        );
    }
}
