using System.Collections.Generic;

internal sealed partial class DomBindings : IEntryAcceptor
{
    /// <summary>
    /// Declares every script-visible type on the given host in one pass. Each Register call pairs a
    /// decoded key with either a prepared BindingHandlers method or an inline builder chain. Within
    /// a chain, constructors go through AddKiqItem, properties through AddNrqItem, functions
    /// through AddJgzItem, name-only or handler entries through AddPysItem, and numeric constants
    /// through AddNamedValue.
    /// </summary>
    public void Accept(Host host)
    {
        // All registrations share this single handlers instance, so any state it holds is common
        // to every bound type.
        BindingHandlers handlers = BindingHandlers.Instance;

        host.Register(StringDecoder2.GetString(1580459888), handlers.BindAttributes);
        host.Register(StringDecoder2.GetString(1580459778), handlers.BindAttributeProperties);
        // Blob constructors, properties and the call binding all come from prepared handlers; only
        // the type and its slot code are set here.
        host.Register(StringDecoder2.GetString(1580459799), builder => builder
            .SetType<BinaryBlob>(10)
            .AddKiqItem(handlers.BindBlobs)
            .AddNrqItem(handlers.BindBlobSize)
            .AddNrqItem(handlers.BindBlobType)
            .AddJgzItem(handlers.BindCreateBlobCall));
        // Adds no members of its own; everything visible to scripts comes from the parent given to
        // WithParent.
        host.Register(StringDecoder2.GetString(1580459816), builder => builder
            .SetType<CDataSectionNode>(10)
            .WithParent(MessageSchema.SchemaSlot085));
        host.Register(StringDecoder2.GetString(1580459829), handlers.BindCharacterData);
        host.Register(StringDecoder2.GetString(1580459969), handlers.BindStyleSheet);
        host.Register(StringDecoder2.GetString(1580459991), handlers.BindStyleRules);
        // Two constructor entries are declared. The inline one takes a string and a dictionary,
        // and both of its checks pass false for the last flag. It builds the event directly from
        // those two arguments.
        host.Register(StringDecoder2.GetString(1580460004), builder => builder
            .SetType<CustomEvent>(10)
            .WithParent(MessageSchema.SchemaSlot032)
            .AddKiqItem(handlers.BindParsedUrl)
            .AddKiqItem(ctor => ctor
                .Attach(MessageSchema.SchemaSlot015)
                .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .AddCheck(StringDecoder2.GetString(1580447766), MessageSchema.DictionaryColumn, false)
                .Bind<string, IDictionary<string, object>, CustomEvent>((type, init) => new CustomEvent(type, init)))
            .AddNrqItem(handlers.BindErrorDetail)
            .AddJgzItem(handlers.BindErrorCall));
        // This is the largest chain. It mixes prepared handlers with inline entries whose rule
        // lists spell out argument order, so a handler's parameter order must match the AddRule
        // order.
        host.Register(StringDecoder2.GetString(1580460022), builder => builder
            .SetType<DomDocument>(10)
            .WithParent(MessageSchema.SchemaSlot067)
            .AddNrqItem(handlers.BindImplementation)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580447883))
                .WithValueDatum(MessageSchema.SchemaSlot057)
                .WithGetter<DomDocument, LocationProxy>(handlers.GetLocation))
            .AddNrqItem(handlers.BindDocumentUri)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580447914))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomDocument, string>(document => document.Origin))
            .AddNrqItem(handlers.BindCharacterSet)
            .AddNrqItem(handlers.BindCharset)
            .AddNrqItem(handlers.BindInputEncoding)
            .AddNrqItem(handlers.BindContentType)
            .AddNrqItem(handlers.BindReadyState)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580443761))
                .WithValueDatum(MessageSchema.SchemaSlot019)
                .WithGetter<DomDocument, DocumentTypeNode>(handlers.GetDoctype))
            .AddNrqItem(handlers.BindDocumentElement)
            .AddNrqItem(handlers.BindXmlStandalone)
            .AddNrqItem(handlers.BindXmlVersion)
            .AddNrqItem(handlers.BindStrictErrorChecking)
            .AddNrqItem(handlers.BindDefaultView)
            .AddNrqItem(handlers.BindChildren)
            .AddNrqItem(handlers.BindFirstElementChild)
            .AddNrqItem(handlers.BindLastElementChild)
            .AddNrqItem(handlers.BindPreviousElementSibling)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580448675))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithGetter<DomDocument, Element6>(handlers.GetNextElementSibling))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580448330))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter<DomDocument, int>(document => document.ChildElementCount))
            .AddNrqItem(handlers.BindStyleSheets)
            .AddJgzItem(handlers.BindGetElementById)
            .AddJgzItem(handlers.BindGetElementByTagNameNs)
            .AddJgzItem(handlers.BindGetAttributes)
            .AddJgzItem(handlers.BindLookupAttribute)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580448393))
                .WithOption(MessageSchema.SchemaSlot008)
                .AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false)
                .WithHandler<DomDocument, string, CommentNode2>(handlers.GetAttributeNodeByName))
            .AddJgzItem(handlers.BindGetNamedItem)
            .AddJgzItem(handlers.BindGetNamedItemNs)
            .AddJgzItem(handlers.BindLookupNode)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580434811))
                .WithOption(MessageSchema.SchemaSlot002)
                .AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false)
                .WithHandler<DomDocument, string, string, DomAttribute>(handlers.LookupNodeNs))
            .AddJgzItem(handlers.BindSelectNodes)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580434727))
                .WithOption(MessageSchema.SchemaSlot019)
                .AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580434894), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580434911), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580434924), MessageSchema.StringColumn, false)
                .WithHandler<DomDocument, string, string, string, string, DocumentTypeNode>(handlers.EvaluateXPath))
            .AddJgzItem(handlers.BindFindChildren)
            .AddJgzItem(handlers.BindFindChildrenNs)
            .AddJgzItem(handlers.BindGetNodeList)
            .AddJgzItem(handlers.BindInsertBefore)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580434452))
                .WithOption(MessageSchema.SchemaSlot067)
                .AddRule(StringDecoder2.GetString(1580442238), MessageSchema.SchemaSlot067, false)
                .WithHandler<DomDocument, Node4, Node4>(handlers.CloneAttribute))
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580434468))
                .AddRule(StringDecoder2.GetString(1580434488), MessageSchema.StringArrayColumn, true)
                .WithHandler<DomDocument, string[]>(handlers.RemoveAttributes))
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580434636))
                .AddRule(StringDecoder2.GetString(1580434488), MessageSchema.StringArrayColumn, true)
                .WithHandler<DomDocument, string[]>(handlers.AddAttributes))
            .AddJgzItem(handlers.BindCreateElement)
            .AddJgzItem(handlers.BindCreateElementNs)
            .AddJgzItem(handlers.BindCreateElementNsWithFlags)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580434676))
                .WithOption(MessageSchema.SchemaSlot086)
                .AddRule(StringDecoder2.GetString(1580665988), MessageSchema.SchemaSlot067, false)
                .WithHandler<DomDocument, Node4, ITreeWalker>((document, root) => document.CreateTreeWalker(root)))
            .AddJgzItem(handlers.BindCreateIterator)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580434676))
                .WithOption(MessageSchema.SchemaSlot086)
                .AddRule(StringDecoder2.GetString(1580665988), MessageSchema.SchemaSlot067, false)
                .AddRule(StringDecoder2.GetString(1580434661), MessageSchema.LongColumn, false)
                .AddRule(StringDecoder2.GetString(1580726249), MessageSchema.SchemaSlot068, false)
                .WithHandler<DomDocument, Node4, long, INodeFilter, ITreeWalker>(handlers.CreateIterator))
            .AddJgzItem(handlers.BindCreateEvaluator)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580435274))
                .WithOption(MessageSchema.SchemaSlot104)
                .AddRule(StringDecoder2.GetString(1580435283), MessageSchema.SchemaSlot067, false)
                .WithHandler<DomDocument, Node4, INamespaceResolver>(handlers.CreateAttributeNode))
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580435324))
                .WithOption(MessageSchema.SayColumn)
                .AddRule(StringDecoder2.GetString(1580434602), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580435213), MessageSchema.SchemaSlot067, false)
                .AddRule(StringDecoder2.GetString(1580434613), MessageSchema.SchemaSlot104, false)
                .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.MnfColumn, false)
                .AddRule(StringDecoder2.GetString(1580435231), MessageSchema.ObjectColumn, false)
                .WithHandler<DomDocument, string, Node4, INamespaceResolver, ArgumentsInfo, object, IXPathResult>(handlers.InvokeMethod))
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580435218))
                .WithOption(MessageSchema.SchemaSlot032)
                .AddRule(StringDecoder2.GetString(1580435260), MessageSchema.StringColumn, false)
                .WithHandler<DomDocument, string, DomEvent>(handlers.GetFeatureNode))
            .AddJgzItem(handlers.BindGetElementByAlias)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580435432))
                .WithOption(MessageSchema.SchemaSlot070)
                .AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false)
                .WithHandler<DomDocument, string, NodeList4>(handlers.SelectElementSet))
            .AddJgzItem(handlers.BindSelectElement)
            .AddPysItem(handlers.ApplyFilterStep01)
            .AddPysItem(handlers.ApplyFilterStep02)
            .AddPysItem(handlers.ApplyFilterStep03)
            .AddPysItem(handlers.ApplyFilterStep04)
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435038)))
            .AddPysItem(handlers.ApplyFilterStep05)
            .AddPysItem(handlers.ApplyFilterStep06)
            .AddPysItem(handlers.ApplyFilterStep07)
            .AddPysItem(handlers.ApplyFilterStep08)
            .AddPysItem(handlers.ApplyFilterStep09)
            .AddPysItem(handlers.ApplyFilterStep10)
            .AddPysItem(handlers.ApplyFilterStep11)
            .AddPysItem(handlers.ApplyFilterStep12)
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435138)))
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580592362)))
            .AddPysItem(handlers.ApplyFilterStep13)
            .AddPysItem(handlers.ApplyFilterStep14)
            .AddPysItem(handlers.ApplyFilterStep15)
            .AddPysItem(handlers.ApplyFilterStep16)
            .AddPysItem(handlers.ApplyFilterStep17)
            .AddPysItem(handlers.ApplyFilterStep18)
            .AddPysItem(handlers.ApplyFilterStep19)
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433742)))
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433758)))
            .AddPysItem(handlers.ApplyFilterStep20)
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433785)))
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433672)))
            .AddPysItem(handlers.ApplyFilterStep21)
            .AddPysItem(handlers.ApplyFilterStep22)
            .AddPysItem(handlers.ApplyFilterStep23)
            .AddPysItem(handlers.ApplyFilterStep24)
            .AddPysItem(handlers.ApplyFilterStep25)
            .AddPysItem(handlers.ApplyFilterStep26)
            .AddPysItem(handlers.ApplyFilterStep27)
            .AddPysItem(handlers.ApplyFilterStep28)
            .AddPysItem(handlers.ApplyFilterStep29)
            .AddPysItem(handlers.ApplyFilterStep30)
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433793)))
            .AddPysItem(handlers.ApplyFilterStep31)
            .AddPysItem(handlers.ApplyFilterStep32)
            .AddPysItem(handlers.ApplyFilterStep33)
            .AddPysItem(handlers.ApplyFilterStep34)
            .AddPysItem(handlers.ApplyFilterStep35)
            .AddPysItem(handlers.ApplyFilterStep36)
            .AddPysItem(handlers.ApplyFilterStep37)
            .AddPysItem(handlers.ApplyFilterStep38)
            .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433501)))
            .AddPysItem(handlers.ApplyFilterStep39)
            .AddPysItem(handlers.ApplyFilterStep40)
            .AddPysItem(handlers.ApplyFilterStep41));
        host.Register(StringDecoder2.GetString(1580459911), handlers.BindElementNavigation);
        host.Register(StringDecoder2.GetString(1580459948), handlers.BindDocTypeNavigation);
        // The numeric constants run 1 through 25 and then jump to 51 and 52. Scripts compare
        // against these exact ushort values, so none may be renumbered or filled in.
        host.Register(StringDecoder2.GetString(1580459961), builder => builder
            .SetType<DomException>(10)
            .AddKiqItem(handlers.BindParseErrorFactory)
            .AddKiqItem(handlers.BindParseErrorFactoryWithCode)
            .AddNrqItem(handlers.BindParseErrorCode)
            .AddNrqItem(handlers.BindParseErrorReason)
            .AddNrqItem(handlers.BindParseErrorMessage)
            .AddNamedValue(StringDecoder2.GetString(1580433410), MessageSchema.UshortColumn, (ushort)1)
            .AddNamedValue(StringDecoder2.GetString(1580433449), MessageSchema.UshortColumn, (ushort)2)
            .AddNamedValue(StringDecoder2.GetString(1580433456), MessageSchema.UshortColumn, (ushort)3)
            .AddNamedValue(StringDecoder2.GetString(1580433620), MessageSchema.UshortColumn, (ushort)4)
            .AddNamedValue(StringDecoder2.GetString(1580433663), MessageSchema.UshortColumn, (ushort)5)
            .AddNamedValue(StringDecoder2.GetString(1580433539), MessageSchema.UshortColumn, (ushort)6)
            .AddNamedValue(StringDecoder2.GetString(1580433573), MessageSchema.UshortColumn, (ushort)7)
            .AddNamedValue(StringDecoder2.GetString(1580434247), MessageSchema.UshortColumn, (ushort)8)
            .AddNamedValue(StringDecoder2.GetString(1580434259), MessageSchema.UshortColumn, (ushort)9)
            .AddNamedValue(StringDecoder2.GetString(1580434299), MessageSchema.UshortColumn, (ushort)10)
            .AddNamedValue(StringDecoder2.GetString(1580434205), MessageSchema.UshortColumn, (ushort)11)
            .AddNamedValue(StringDecoder2.GetString(1580434213), MessageSchema.UshortColumn, (ushort)12)
            .AddNamedValue(StringDecoder2.GetString(1580434228), MessageSchema.UshortColumn, (ushort)13)
            .AddNamedValue(StringDecoder2.GetString(1580434389), MessageSchema.UshortColumn, (ushort)14)
            .AddNamedValue(StringDecoder2.GetString(1580434401), MessageSchema.UshortColumn, (ushort)15)
            .AddNamedValue(StringDecoder2.GetString(1580434312), MessageSchema.UshortColumn, (ushort)16)
            .AddNamedValue(StringDecoder2.GetString(1580434327), MessageSchema.UshortColumn, (ushort)17)
            .AddNamedValue(StringDecoder2.GetString(1580434367), MessageSchema.UshortColumn, (ushort)18)
            .AddNamedValue(StringDecoder2.GetString(1580433992), MessageSchema.UshortColumn, (ushort)19)
            .AddNamedValue(StringDecoder2.GetString(1580434010), MessageSchema.UshortColumn, (ushort)20)
            .AddNamedValue(StringDecoder2.GetString(1580434026), MessageSchema.UshortColumn, (ushort)21)
            .AddNamedValue(StringDecoder2.GetString(1580434035), MessageSchema.UshortColumn, (ushort)22)
            .AddNamedValue(StringDecoder2.GetString(1580433946), MessageSchema.UshortColumn, (ushort)23)
            .AddNamedValue(StringDecoder2.GetString(1580433956), MessageSchema.UshortColumn, (ushort)24)
            .AddNamedValue(StringDecoder2.GetString(1580434120), MessageSchema.UshortColumn, (ushort)25)
            .AddNamedValue(StringDecoder2.GetString(1580434135), MessageSchema.UshortColumn, (ushort)51)
            .AddNamedValue(StringDecoder2.GetString(1580434170), MessageSchema.UshortColumn, (ushort)52));
        // Two span properties use inline getters, and two more with prepared handlers follow. All
        // four read long values.
        host.Register(StringDecoder2.GetString(1580459594), builder => builder
            .SetType<DomLocator>(10)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580434059))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<DomLocator, long>(handlers.GetSpanStartValue))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580434074))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<DomLocator, long>(handlers.GetSpanEndValue))
            .AddNrqItem(handlers.BindSpanStartValue)
            .AddNrqItem(handlers.BindSpanEndValue)
            .AddNrqItem(handlers.BindTextRange)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580436818))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomLocator, string>(handlers.GetLabel)));
        host.Register(StringDecoder2.GetString(1580459605), handlers.RegisterQueries);
        host.Register(StringDecoder2.GetString(1580459622), handlers.RegisterElementQueries);
        host.Register(StringDecoder2.GetString(1580459636), builder => builder
            .SetType<EntityReference2>(10)
            .WithParent(MessageSchema.SchemaSlot067)
            .AddNrqItem(handlers.BindPublicId)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580434911))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<EntityReference2, string>(handlers.GetSystemId))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580437414))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<EntityReference2, string>(handlers.GetNotationName))
            .AddNrqItem(handlers.BindInputEncoding2)
            .AddNrqItem(handlers.BindXmlEncoding)
            .AddNrqItem(handlers.BindXmlVersion2)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580437085))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<EntityReference2, string>(handlers.GetNodeName)));
        // Like the CDATA entry, this type only inherits its members from the parent slot.
        host.Register(StringDecoder2.GetString(1580459531), builder => builder
            .SetType<EntityReferenceNode>(10)
            .WithParent(MessageSchema.SchemaSlot067));
        // The single constructor takes only an init dictionary, with its check flag false, and
        // builds the error from it. The column property reads a uint rather than the int or long
        // used elsewhere.
        host.Register(StringDecoder2.GetString(1580459537), builder => builder
            .SetType<ParseError2>(10)
            .WithParent(MessageSchema.SchemaSlot032)
            .AddKiqItem(ctor => ctor
                .Attach(MessageSchema.SchemaSlot031)
                .AddCheck(StringDecoder2.GetString(1580447766), MessageSchema.DictionaryColumn, false)
                .Bind<IDictionary<string, object>, ParseError2>(init => new ParseError2(init)))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580488351))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<ParseError2, string>(handlers.GetMessage))
            .AddNrqItem(handlers.BindFileName)
            .AddNrqItem(handlers.BindLineNumbers)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580437110))
                .WithValueDatum(MessageSchema.UintColumn)
                .WithGetter<ParseError2, uint>(handlers.GetColNo))
            .AddNrqItem(handlers.BindErrors));
        host.Register(StringDecoder2.GetString(1580459552), handlers.ConfigureEventPipeline);
        host.Register(StringDecoder2.GetString(1580459572), handlers.BindEventTargets);
        host.Register(StringDecoder2.GetString(1580459718), handlers.BindEntries);
        host.Register(StringDecoder2.GetString(1580459739), handlers.BindFloatArray);
        host.Register(StringDecoder2.GetString(1580459748), handlers.BindDoubleArray);
        host.Register(StringDecoder2.GetString(1580459761), handlers.BindRoutes);
        host.Register(StringDecoder2.GetString(1580459648), handlers.BindElements);
        host.Register(StringDecoder2.GetString(1580459695), handlers.BindScriptCalls);
        host.Register(StringDecoder2.GetString(1580459709), handlers.BindRecordFields);
        host.Register(StringDecoder2.GetString(1580459699), handlers.BindRecordSet);
        host.Register(StringDecoder2.GetString(1580458333), handlers.BuildMapping);
        host.Register(StringDecoder2.GetString(1580458343), handlers.BindRecordPipeline);
        host.Register(StringDecoder2.GetString(1580458355), handlers.BindPipelineWithChildren);
        host.Register(StringDecoder2.GetString(1580458267), handlers.BindNumericPipeline);
        host.Register(StringDecoder2.GetString(1580458281), handlers.BindLayout);
        host.Register(StringDecoder2.GetString(1580458299), handlers.BindMetrics);
        host.Register(StringDecoder2.GetString(1580458433), handlers.BindAdjustments);
        // The indexed property declares an int initial datum. Its getter therefore receives an int
        // index together with the collection and returns one entry.
        host.Register(StringDecoder2.GetString(1580458477), builder => builder
            .SetType<IFileCollection>(10)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(MessageSchema.LzyColumn)
                .WithInitialValueDatum(MessageSchema.IntColumn)
                .WithGetter<IFileCollection, int, IFileInfo2>(handlers.GetEntryAt))
            .AddNrqItem(handlers.BindEntryTotal));
        host.Register(StringDecoder2.GetString(1580458466), handlers.BindRecords);
        // The decoded name for the long-valued show-mask property is the same key used for the
        // long rule of the iterator factory on the document type. The same key is reused again on
        // the tree walker below.
        host.Register(StringDecoder2.GetString(1580458381), builder => builder
            .SetType<INodeIterator2>(10)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580437583))
                .WithValueDatum(MessageSchema.SchemaSlot067)
                .WithGetter<INodeIterator2, Node4>(iterator => iterator.ReferenceNode2))
            .AddNrqItem(handlers.BindIsReady)
            .AddNrqItem(handlers.BindToken2)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580434661))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<INodeIterator2, long>(iterator => iterator.WhatToShow2))
            .AddNrqItem(handlers.BindRecord)
            .AddJgzItem(handlers.BindCreatedToken)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580437515))
                .WithOption(MessageSchema.SchemaSlot067)
                .WithHandler<INodeIterator2, Node4>(iterator => iterator.PreviousNode()))
            .AddJgzItem(handlers.BindReset));
        host.Register(StringDecoder2.GetString(1580458398), handlers.BindCompositions);
        // The only member added here is the buffer-values property; the rest comes from the parent
        // slot.
        host.Register(StringDecoder2.GetString(1580458409), builder => builder
            .SetType<Int16Array>(10)
            .WithParent(MessageSchema.SchemaSlot087)
            .AddNrqItem(handlers.BindBufferValues));
        host.Register(StringDecoder2.GetString(1580458424), handlers.BindIntBuffers);
        host.Register(StringDecoder2.GetString(1580458059), handlers.BindSByteBuffers);
        host.Register(StringDecoder2.GetString(1580458075), handlers.ConfigureMappings);
        host.Register(StringDecoder2.GetString(1580458089), handlers.BindCountMapping);
        // The current-node property is the only member in this file bound with both a getter and a
        // setter. Scripts can therefore reposition the walker by assigning to it.
        host.Register(StringDecoder2.GetString(1580458100), builder => builder
            .SetType<ITreeWalker>(10)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580437730))
                .WithValueDatum(MessageSchema.SchemaSlot067)
                .WithAccessors<ITreeWalker, Node4>(handlers.ReadHandle, (walker, node) => walker.CurrentNode2 = node))
            .AddNrqItem(handlers.BindHandleSelector)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580434661))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<ITreeWalker, long>(handlers.ReadOffset))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580726249))
                .WithValueDatum(MessageSchema.SchemaSlot068)
                .WithGetter<ITreeWalker, INodeFilter>(handlers.ReadOwner))
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580437644))
                .WithOption(MessageSchema.SchemaSlot067)
                .WithHandler<ITreeWalker, Node4>(handlers.ReadSymbol))
            .AddJgzItem(handlers.BindSymbolLookup)
            .AddJgzItem(handlers.BindSymbolSelector)
            .AddJgzItem(handlers.BindSymbolAlias)
            .AddJgzItem(handlers.BindSymbolOwner)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580437515))
                .WithOption(MessageSchema.SchemaSlot067)
                .WithHandler<ITreeWalker, Node4>(walker => walker.PreviousNode()))
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580437626))
                .WithOption(MessageSchema.SchemaSlot067)
                .WithHandler<ITreeWalker, Node4>(handlers.ReadSymbolScope)));
        // The single-string writer takes one string rule and declares no option slot, unlike most
        // functions in this file.
        host.Register(StringDecoder2.GetString(1580457991), builder => builder
            .SetType<UrlSearchParams>(10)
            .AddJgzItem(handlers.BindPairWriter)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580438373))
                .AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false)
                .WithHandler<UrlSearchParams, string>(handlers.WriteSingle))
            .AddJgzItem(handlers.BindPairReader)
            .AddJgzItem(handlers.BindListReader)
            .AddJgzItem(handlers.BindFlagReader)
            .AddJgzItem(handlers.BindPairStore)
            .AddJgzItem(handlers.BindCommit));
        host.Register(StringDecoder2.GetString(1580458029), handlers.BindInputEvents);
        host.Register(StringDecoder2.GetString(1580458043), handlers.BindTextSource);
        host.Register(StringDecoder2.GetString(1580458177), handlers.BindMouseEvents);
        host.Register(StringDecoder2.GetString(1580458221), handlers.BindAnchorFields);
        // The listener function takes one listener argument and declares no option slot. A
        // separate AddPysItem entry at the end carries the media event handler.
        host.Register(StringDecoder2.GetString(1580458210), builder => builder
            .SetType<MediaQuery>(10)
            .WithParent(MessageSchema.SchemaSlot034)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580438140))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<MediaQuery, string>(query => query.Media))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580437378))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithGetter<MediaQuery, bool>(handlers.IsMatching))
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580438128))
                .AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false)
                .WithHandler<MediaQuery, IEventListener>(handlers.AddMediaListener))
            .AddJgzItem(handlers.BindMediaChange)
            .AddPysItem(handlers.ApplyMediaEvent));
        // Two constructors are declared. The inline one takes a type string and an init
        // dictionary, with both checks false. It delegates to CreateMouseEventWithInit instead of
        // calling a constructor directly.
        host.Register(StringDecoder2.GetString(1580458121), builder => builder
            .SetType<MouseEventData>(10)
            .WithParent(MessageSchema.SchemaSlot089)
            .AddKiqItem(handlers.BindMouseTarget)
            .AddKiqItem(ctor => ctor
                .Attach(MessageSchema.SchemaSlot059)
                .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .AddCheck(StringDecoder2.GetString(1580447766), MessageSchema.DictionaryColumn, false)
                .Bind<string, IDictionary<string, object>, MouseEventData>(handlers.CreateMouseEventWithInit))
            .AddNrqItem(handlers.BindScreenX)
            .AddNrqItem(handlers.BindScreenY)
            .AddNrqItem(handlers.BindClientX)
            .AddNrqItem(handlers.BindClientY)
            .AddNrqItem(handlers.BindCtrlKey)
            .AddNrqItem(handlers.BindShiftKey)
            .AddNrqItem(handlers.BindAltKey)
            .AddNrqItem(handlers.BindMetaKey)
            .AddNrqItem(handlers.BindButton)
            .AddNrqItem(handlers.BindButtons)
            .AddNrqItem(handlers.BindRelatedTarget));
        host.Register(StringDecoder2.GetString(1580458136), handlers.BindElementEvents);
        host.Register(StringDecoder2.GetString(1580458145), handlers.BindMutationChain);
        // The namespaced lookup and the remove-by-name function both call the map directly. Both
        // declare the same option slot as the document's namespaced lookup.
        host.Register(StringDecoder2.GetString(1580458828), builder => builder
            .SetType<AttributeNodeMap>(10)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580726757))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter<AttributeNodeMap, int>(handlers.GetLength))
            .AddNrqItem(handlers.BindStyleItem)
            .AddJgzItem(handlers.BindPropertyNames)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580440849))
                .WithOption(MessageSchema.SchemaSlot002)
                .AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false)
                .WithHandler<AttributeNodeMap, string, string, DomAttribute>((map, namespaceUri, localName) => map.GetNamedItemNS(namespaceUri, localName)))
            .AddJgzItem(handlers.BindMergeStyle)
            .AddJgzItem(handlers.BindRemoveStyle)
            .AddJgzItem(function => function
                .WithName(StringDecoder2.GetString(1580441065))
                .WithOption(MessageSchema.SchemaSlot002)
                .AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false)
                .WithHandler<AttributeNodeMap, string, DomAttribute>((map, name) => map.RemoveNamedItem(name)))
            .AddJgzItem(handlers.BindSetStyle));
        // Product-sub and online status read the stub's own properties directly. The other members
        // go through handlers.
        host.Register(StringDecoder2.GetString(1580458841), builder => builder
            .SetType<NavigatorStub>(10)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580440991))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<NavigatorStub, string>(handlers.GetAppCodeName))
            .AddNrqItem(handlers.BindAppName)
            .AddNrqItem(handlers.BindAppVersion)
            .AddNrqItem(handlers.BindPlatform)
            .AddNrqItem(handlers.BindProduct)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580440671))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<NavigatorStub, string>(handlers.GetUserAgent))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580440687))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<NavigatorStub, string>(navigator => navigator.ProductSub))
            .AddNrqItem(handlers.BindVendor)
            .AddNrqItem(handlers.BindVendorSub)
            .AddNrqItem(handlers.BindLanguage)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580440605))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithGetter<NavigatorStub, bool>(navigator => navigator.OnLine))
            .AddNrqItem(handlers.BindPlugins)
            .AddNrqItem(handlers.BindMimeTypes)
            .AddNrqItem(handlers.BindJavaEnabled)
            .AddJgzItem(handlers.BindStoreValue)
            .AddJgzItem(handlers.BindRemoveValue));
        host.Register(StringDecoder2.GetString(1580458857), handlers.BuildNodeQueries);
        host.Register(StringDecoder2.GetString(1580458850), handlers.BindElementChildren);
        // The public and system identifier names are the same decoded keys used as rule names by
        // the document's four-string function. The system identifier key is also used by the
        // entity reference type above.
        host.Register(StringDecoder2.GetString(1580458867), builder => builder
            .SetType<XmlDocumentType2>(10)
            .WithParent(MessageSchema.SchemaSlot067)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580434894))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<XmlDocumentType2, string>(handlers.GetPublicId))
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580434911))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<XmlDocumentType2, string>(handlers.GetSystemId)));
        host.Register(StringDecoder2.GetString(1580439606), handlers.BindProcessingTarget);
        host.Register(StringDecoder2.GetString(1580458752), handlers.BindModeSelector);
        // This entry uses type code 26 instead of the 10 used everywhere else. Its two constants
        // are enum members typed with their own schema slot rather than ushort values.
        host.Register(StringDecoder2.GetString(1580458771), builder => builder
            .SetType<ShadowRootMode>(26)
            .AddNamedValue(StringDecoder2.GetString(1580440014), MessageSchema.SchemaSlot077, ShadowRootMode.Open)
            .AddNamedValue(StringDecoder2.GetString(1580440003), MessageSchema.SchemaSlot077, ShadowRootMode.Closed));
        host.Register(StringDecoder2.GetString(1580483930), handlers.BindTextNodes);
        host.Register(StringDecoder2.GetString(1580458814), handlers.BindBufferViews);
        host.Register(StringDecoder2.GetString(1580458953), handlers.BindTypeSelectors);
        host.Register(StringDecoder2.GetString(1580458974), handlers.BindNamedBindings);
        host.Register(StringDecoder2.GetString(1580458988), handlers.BindUInt16Selector);
        host.Register(StringDecoder2.GetString(1580459006), handlers.BindUInt32Selector);
        host.Register(StringDecoder2.GetString(1580458888), handlers.BindByteSelector);
        host.Register(StringDecoder2.GetString(1580458907), handlers.BindSchemaReader);
        host.Register(StringDecoder2.GetString(1580458915), handlers.ConfigureUrlParts);
        // The Z delta is read as a double through its own getter. The X and Y deltas and the mode
        // come from prepared configuration handlers.
        host.Register(StringDecoder2.GetString(1580458933), builder => builder
            .SetType<WheelEvent>(10)
            .WithParent(MessageSchema.SchemaSlot059)
            .AddKiqItem(handlers.ConfigureFromString)
            .AddKiqItem(handlers.ConfigureFromStringWithOptions)
            .AddNrqItem(handlers.ConfigureDeltaX)
            .AddNrqItem(handlers.ConfigureDeltaY)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580440429))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<WheelEvent, double>(handlers.GetDeltaZ))
            .AddNrqItem(handlers.ConfigureDeltaMode));
        host.Register(StringDecoder2.GetString(1580458564), handlers.RegisterBindings);
        host.Register(StringDecoder2.GetString(1580458587), handlers.RegisterNodeInitializer);
        // Alongside the owner-element property, this type declares a single ushort constant with
        // the value 13.
        host.Register(StringDecoder2.GetString(1580458598), builder => builder
            .SetType<XmlNamespaceNode>(10)
            .WithParent(MessageSchema.SchemaSlot067)
            .AddNrqItem(handlers.BindOwnerElement2)
            .AddNamedValue(StringDecoder2.GetString(1580459304), MessageSchema.UshortColumn, (ushort)13));
        // The result-kind constants run contiguously from 0 to 9. Scripts compare the result type
        // against these values, so their order and numbers must stay fixed.
        host.Register(StringDecoder2.GetString(1580458509), builder => builder
            .SetType<XPathResultAdapter>(10)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580459207))
                .WithValueDatum(MessageSchema.MnfColumn)
                .WithGetter<XPathResultAdapter, ArgumentsInfo>(handlers.GetResultType))
            .AddNrqItem(handlers.BindNumberValue)
            .AddNrqItem(handlers.BindStringValue)
            .AddNrqItem(handlers.BindBooleanValue)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580459167))
                .WithValueDatum(MessageSchema.SchemaSlot067)
                .WithGetter<XPathResultAdapter, Node4>(handlers.GetSingleNodeValue))
            .AddNrqItem(handlers.BindInvalidIteratorState)
            .AddNrqItem(property => property
                .WithName(StringDecoder2.GetString(1580459854))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter<XPathResultAdapter, int>(handlers.GetSnapshotLength))
            .AddJgzItem(handlers.BindSingleNode)
            .AddJgzItem(handlers.BindSingleNodeAt)
            .AddNamedValue(StringDecoder2.GetString(1580459469), MessageSchema.UshortColumn, (ushort)0)
            .AddNamedValue(StringDecoder2.GetString(1580459458), MessageSchema.UshortColumn, (ushort)1)
            .AddNamedValue(StringDecoder2.GetString(1580459500), MessageSchema.UshortColumn, (ushort)2)
            .AddNamedValue(StringDecoder2.GetString(1580459518), MessageSchema.UshortColumn, (ushort)3)
            .AddNamedValue(StringDecoder2.GetString(1580459403), MessageSchema.UshortColumn, (ushort)4)
            .AddNamedValue(StringDecoder2.GetString(1580459428), MessageSchema.UshortColumn, (ushort)5)
            .AddNamedValue(StringDecoder2.GetString(1580459079), MessageSchema.UshortColumn, (ushort)6)
            .AddNamedValue(StringDecoder2.GetString(1580459104), MessageSchema.UshortColumn, (ushort)7)
            .AddNamedValue(StringDecoder2.GetString(1580459011), MessageSchema.UshortColumn, (ushort)8)
            .AddNamedValue(StringDecoder2.GetString(1580459041), MessageSchema.UshortColumn, (ushort)9));
    }
}
