/*
 * Builds a laid-out form document from XML streams keyed by XfaTag, then draws it page by page.
 * BuildXfaDocument drives everything in this order: config fonts, template, optional saved form
 * state merged over the template, cross-item state copying, datasets, a first script pass, binding
 * data values and base64 images to items, page layout, and a second script pass. The nested
 * NodeProcessor types run the scripts. They all share one ScriptContext2, and ProcessTree hands
 * each branch its own copy of an accumulated StringBuilder prefix. ExecuteLayoutStages is called
 * later with the LayoutResult to render the pages. EvaluatorCache holds regex evaluator delegates
 * that are created once and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Drawing;
using System.Threading;
using System.IO;

using DraneZo;
using DraneZo.Text;

/// <summary>
/// The only instance state is the ScriptBlockProcessor; every other helper works purely on its
/// arguments or on the static EvaluatorCache.
/// </summary>
internal sealed class XfaFormBuilder
{
    /// <summary>
    /// ProcessTree runs this at every node before descending into its children, on top of whichever
    /// processor RunProcessors is currently applying. Script blocks are therefore registered and
    /// executed again on each traversal.
    /// </summary>
    private ScriptBlockProcessor scriptBlockProcessor;

    public XfaFormBuilder()
    {
        scriptBlockProcessor = new ScriptBlockProcessor();
    }

    /// <summary>
    /// Creates a fresh context and registers a fixed set of binding objects, one call each, in the
    /// order listed. The caller owns the returned context, and BuildXfaDocument later registers
    /// further ScriptInclude entries into that same context.
    /// </summary>
    public static ScriptContext2 CreateDefaultProcessors()
    {
        ScriptContext2 context = new ScriptContext2();
        context.Register(new ObjectTypeDefinition());
        context.Register(new ObjectMemberBinder());
        context.Register(new CollectionFunctionEvaluator());
        context.Register(new FieldKindRegistry());
        context.Register(new PclAttributeWriter());
        context.Register(new MemberFunctionEvaluator());
        context.Register(new TypeBinding2());
        context.Register(new MemberAccessor());
        context.Register(new FieldAccessorBinder());
        context.Register(new PcpBinding());
        context.Register(new ValueFunctionResolver());
        context.Register(new NumericFunctionBinding());
        context.Register(new FieldOperatorParser());
        context.Register(new AccessorMethodBinding());
        context.Register(new FunctionTypeBinding2());
        context.Register(new FontBindingDescriptor());
        context.Register(new MappingRegistry());
        context.Register(new RmfRegistration());
        context.Register(new LksMemberRegistry());
        context.Register(new FkgTypeRegistry());
        context.Register(new WidgetDescriptor());
        context.Register(new SampleRegistrarCache());
        context.Register(new ExtendedMappingRegistry());
        context.Register(new OeqBinding());
        context.Register(new NxcRegistration());
        context.Register(new PgwBinding());
        context.Register(new ItemInfoD());
        context.Register(new ImageBindingDescriptor());
        context.Register(new PgeBinding());
        context.Register(new FormTypeBinding());
        context.Register(new DateTypeRegistry());
        context.Register(new OhnBinding());
        context.Register(new IhBindings());
        context.Register(new MakFunctionHandler());
        context.Register(new OujBinding());
        context.Register(new StreamBindingDescriptor());
        context.Register(new WxhMemberRegistry());
        context.Register(new YqBinding());
        context.Register(new RecordTypeBinding());
        context.Register(new ChartTypeRegistry());
        context.Register(new WorkbookTypeBinding());
        context.Register(new KqkBindings());
        context.Register(new RcgBindings());
        context.Register(new ItemInfoC());
        context.Register(new FormulaFunctions());
        context.Register(new StringTypeBinding());
        context.Register(new AabBinding());
        context.Register(new FnlRegistration());
        context.Register(new SampleFallbackRegistrar());
        context.Register(new ActionBindings2());
        context.Register(new LookupTypeRegistry());
        context.Register(new ItemInfoB());
        context.Register(new OerBinding());
        context.Register(new TextTypeRegistry());
        context.Register(new CbqMembers());
        context.Register(new OqvBinding());
        context.Register(new TypeMetadataBinder());
        context.Register(new ElementBinding());
        context.Register(new LsuRegistration());
        context.Register(new CrpBindings());
        context.Register(new RmgMemberRegistry());
        context.Register(new AacBinding());
        context.Register(new ImageTypeRegistry());
        context.Register(new ObjectTypeRegistry());
        context.Register(new CvtBinding());
        context.Register(new FggMembers());
        context.Register(new AnnotationTypeBinding());
        context.Register(new ItemInfoA());
        context.Register(new PiyBinding());
        context.Register(new FunctionTypeBinding());
        context.Register(new TypedArrayBinding());
        context.Register(new GgwClassMap());
        context.Register(new YoBinding());
        context.Register(new PreviewBindings());
        context.Register(new HkdBinding());
        context.Register(new TypeBindingDescriptor2());
        context.Register(new RecordBindingDescriptor());
        context.Register(new OiaRegistration());
        context.Register(new DoyMembers());
        context.Register(new DefaultBinding());
        context.Register(new ErrorBinding());
        context.Register(new DataTypeBinding());
        context.Register(new ItemBindingDescriptor());
        context.Register(new PropertyAccessBinding());
        context.Register(new WxiClassMap());
        context.Register(new BinaryTypeBinding());
        context.Register(new AbchRegistration());
        context.Register(new SbrBinding());
        context.Register(new YpBinding());
        context.Register(new DocumentBinding());
        context.Register(new OipBinding());
        context.Register(new RegistrationBinding());
        context.Register(new ShapeTypeRegistry());
        context.Register(new FormOperatorSet());
        context.Register(new ConstructorBinding());
        context.Register(new TypeBindingDescriptor());
        context.Register(new FieldTypeDescriptor());
        context.Register(new JozClassMap());
        context.Register(new SymbolTypeProvider());
        context.Register(new SdkBinding());
        context.Register(new VgaTypeBinding());
        context.Register(new GwoMembers());
        context.Register(new YihFunctionSet());
        return context;
    }

    /// <summary>
    /// Applies three literal replacements one after another; each later replacement sees the output
    /// of the earlier ones, so reordering them can change the result. Every script body passes
    /// through here before it is executed or preprocessed.
    /// </summary>
    private static string NormalizeScriptText(string text)
    {
        return text.Replace(StringDecoder2.GetString(1580669167), StringDecoder2.GetString(1580707030)).Replace(StringDecoder2.GetString(1580669155), StringDecoder2.GetString(1580706448)).Replace(StringDecoder2.GetString(1580669172), StringDecoder2.GetString(1580706472));
    }

    /// <summary>
    /// Evaluator used by RemoveComments. A match that starts with the first prefix but not the
    /// second is deleted. A match starting with the second prefix becomes Environment.NewLine, even
    /// if it also starts with the first. Any other match is returned unchanged, so those parts of
    /// the pattern survive untouched.
    /// </summary>
    public static string ReplaceMatchWithLineBreak(Match m)
    {
        if (m.Value.StartsWith(StringDecoder2.GetString(1581078541)) && !m.Value.StartsWith(StringDecoder2.GetString(1580385071)))
        {
            return string.Empty;
        }
        if (m.Value.StartsWith(StringDecoder2.GetString(1580385071)))
        {
            return Environment.NewLine;
        }
        return m.Value;
    }

    /// <summary>
    /// Builds one pattern from four pieces with the same separator piece between each pair. It runs
    /// with RegexOptions.Singleline, so '.' in the pattern also matches line breaks and a match can
    /// span several lines.
    /// </summary>
    private static string RemoveComments(string input)
    {
        string pattern = StringDecoder2.GetString(1579562679) + StringDecoder2.GetString(1580589739) + StringDecoder2.GetString(1579561281) + StringDecoder2.GetString(1580589739) + StringDecoder2.GetString(1579561298) + StringDecoder2.GetString(1580589739) + StringDecoder2.GetString(1579561334);
        // The delegate is created on first use and then stored in EvaluatorCache. The null check
        // is not synchronized, so concurrent first calls may each build an equivalent delegate,
        // and the last write wins.
        MatchEvaluator evaluator = EvaluatorCache.ScriptEvaluator;
        if (evaluator == null)
        {
            evaluator = new MatchEvaluator(ReplaceMatchWithLineBreak);
            EvaluatorCache.ScriptEvaluator = evaluator;
        }
        return RegexManager.ReplaceMatchesWithEvaluator(input, pattern, evaluator, RegexOptions.Singleline);
    }

    /// <summary>
    /// Evaluator that replaces the whole match with the first capture of one named group, so only
    /// that captured text remains in the output.
    /// </summary>
    public static string ExtractGroupValue(Match m)
    {
        string value = m.Groups[StringDecoder2.GetString(1580384037)].Captures[0].Value;
        return value;
    }

    /// <summary>
    /// Uses the same expression twice. The first pass, with IgnoreCase and IgnorePatternWhitespace,
    /// stores the first capture of the named group as a key in fields, mapped to a new TextHolder;
    /// a repeated name replaces the earlier holder. The second pass, with Singleline, rewrites the
    /// text so each match is reduced to that captured value via ExtractGroupValue.
    /// </summary>
    private static string RegisterFieldDeclarations(string text, Dictionary<string, TextHolder> fields)
    {
        string expression = StringDecoder2.GetString(1579561216);
        foreach (Match match in RegexManager.FindMatches(text, expression, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace))
        {
            if (!match.Success)
            {
                continue;
            }
            // Only the first capture is used as the key, even if the group captured more than once
            // in this match.
            CaptureCollection captures = match.Groups[StringDecoder2.GetString(1580384037)].Captures;
            fields[captures[0].Value] = new TextHolder();
        }
        // Cached the same way as the evaluator in RemoveComments, but in its own slot, because it
        // performs a different replacement.
        MatchEvaluator evaluator = EvaluatorCache.DataEvaluator;
        if (evaluator == null)
        {
            evaluator = new MatchEvaluator(ExtractGroupValue);
            EvaluatorCache.DataEvaluator = evaluator;
        }
        return RegexManager.ReplaceMatchesWithEvaluator(text, expression, evaluator, RegexOptions.Singleline);
    }

    /// <summary>
    /// Walks the text one character at a time while tracking brace depth. Text at depth zero is
    /// buffered, then flushed through RegisterFieldDeclarations whenever a '{' arrives and once
    /// more at the end. Text inside braces is copied unchanged. For "X{Y}Z": X is processed at the
    /// '{', then "{Y}" is copied verbatim, then Z is processed at the end. Only top-level text is
    /// scanned for declarations.
    /// </summary>
    private static string ProcessFieldDeclarations(string text, Dictionary<string, TextHolder> fields)
    {
        StringBuilder stringBuilder = new StringBuilder();
        StringBuilder stringBuilder2 = new StringBuilder();
        int num = 0;
        foreach (char c in text)
        {
            // After the flush, control falls through to the depth check with the depth already
            // incremented, so the '{' itself goes straight to the output. At a nested '{' the
            // buffer is empty, and the flush only processes an empty string.
            if (c == '{')
            {
                stringBuilder.Append(RegisterFieldDeclarations(stringBuilder2.ToString(), fields));
                // Clearing Length and then Capacity empties the buffer and releases its storage;
                // Capacity may be set to zero only because Length is already zero.
                stringBuilder2.Length = 0;
                stringBuilder2.Capacity = 0;
                num++;
            }
            else if (c == '}')
            {
                // A stray '}' with no opener drives the depth below zero. The text after it then
                // counts as top level, because the test below is "greater than zero".
                num--;
                stringBuilder.Append(c);
                continue;
            }
            if (num > 0)
            {
                stringBuilder.Append(c);
            }
            else
            {
                stringBuilder2.Append(c);
            }
        }
        // Final flush, so trailing top-level text after the last closing brace is also processed.
        stringBuilder.Append(RegisterFieldDeclarations(stringBuilder2.ToString(), fields));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Formats the node path into an inner template, wraps that in an outer template, and adds a
    /// fixed suffix. It produces exactly the same text as NodeProcessor.AppendNodeHeader.
    /// </summary>
    protected static void AppendNodeHeader(ElementBase8 node, StringBuilder stringBuilder)
    {
        string arg = string.Format(StringDecoder2.GetString(1579562748), node.GetPath());
        stringBuilder.AppendFormat(StringDecoder2.GetString(1579562627), arg).Append(StringDecoder2.GetString(1580246873));
    }

    /// <summary>
    /// Each processor gets its own full traversal of the tree, in array order. So for all nodes,
    /// Initialize scripts finish before any default script runs, and those finish before any Ready
    /// script. Every traversal starts from the same initially empty prefix builder.
    /// </summary>
    private void RunProcessors(Container2 doc, ScriptContext2 context, NodeProcessor[] processors)
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (NodeProcessor processor in processors)
        {
            this.ProcessTree(doc.GetChildren(), context, stringBuilder, processor, doc.GetDataRoot());
        }
    }

    /// <summary>
    /// At each level, the processor first runs on every sibling. Then, for each sibling, the
    /// accumulated prefix is copied, the script block processor appends that sibling's header and
    /// script text to the copy, and the recursion into the sibling's children receives the copy. A
    /// branch's prefix therefore holds only its ancestors' contributions, never its siblings'.
    /// </summary>
    private void ProcessTree(ItemCollection24 root, ScriptContext2 context, StringBuilder stringBuilder, NodeProcessor processor, XmlTextElement2 variables)
    {
        for (int i = 0; i < root.GetItems().Count; i++)
        {
            processor.ProcessNode(root.GetItems()[i], context, stringBuilder, variables);
        }
        foreach (ElementBase8 textNode in root.GetItems())
        {
            // Without this copy, text appended for one sibling would leak into the prefixes of the
            // siblings that follow it.
            StringBuilder stringBuilder2 = new StringBuilder(stringBuilder.ToString());
            this.scriptBlockProcessor.ProcessNode(textNode, context, stringBuilder2, variables);
            this.ProcessTree(textNode.GetChildren(), context, stringBuilder2, processor, variables);
        }
    }

    /// <summary>
    /// Picks the candidate at the same position that node holds among its siblings, falling back to
    /// the last candidate when there are fewer. Example: node index 3 with two candidates gives
    /// candidates[1]; no candidates gives null.
    /// </summary>
    private ElementBase8 FindMatchingNode(ElementBase8 node, List<ElementBase8> nodes)
    {
        List<ElementBase8> list = this.FindMatchingNodes(node, nodes);
        if (list.Count == 0)
        {
            return null;
        }
        if (list.Count <= node.IndexAmongSiblings())
        {
            return list[list.Count - 1];
        }
        return list[node.IndexAmongSiblings()];
    }

    /// <summary>
    /// A candidate matches by GetName4 when node has a non-empty GetName4, and otherwise by
    /// GetName. When both are SelectionInfo, the values under one fixed attribute key must also
    /// compare equal. The list keeps the order of nodes, which FindMatchingNode relies on for its
    /// positional pick.
    /// </summary>
    private List<ElementBase8> FindMatchingNodes(ElementBase8 node, List<ElementBase8> nodes)
    {
        ElementBase8 candidate = null;
        List<ElementBase8> list = new List<ElementBase8>();
        foreach (ElementBase8 item in nodes)
        {
            candidate = item;
            if (!string.IsNullOrEmpty(node.GetName4()) && node.GetName4() == candidate.GetName4() || string.IsNullOrEmpty(node.GetName4()) && candidate.GetName() == node.GetName())
            {
                SelectionInfo candidateSelection = candidate as SelectionInfo;
                SelectionInfo nodeSelection = node as SelectionInfo;
                if (candidateSelection == null || nodeSelection == null || candidateSelection.GetItems()[StringDecoder2.GetString(1580455080)].GetValue() == nodeSelection.GetItems()[StringDecoder2.GetString(1580455080)].GetValue())
                {
                    list.Add(candidate);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Pre-order walk storing every node with a non-empty GetName5. A later node with the same name
    /// overwrites an earlier one. Every named node must be a ConfigNode, or the cast throws.
    /// </summary>
    private void CollectNames(ElementBase8 node, Dictionary<string, ConfigNode> nameMap)
    {
        if (!string.IsNullOrEmpty(node.GetName5()))
        {
            nameMap[node.GetName5()] = (ConfigNode)node;
        }
        foreach (ElementBase8 child in node.GetChildren().GetItems())
        {
            ElementBase8 childNode = child;
            this.CollectNames(childNode, nameMap);
        }
    }

    /// <summary>
    /// Looks up a child by a fixed id and returns it only if its scope attribute is present and
    /// equal to type; a missing child, a missing attribute or a different scope all give null.
    /// </summary>
    private DataRefNode FindDataRef(ElementBase8 node, EnumNameParser.BindingScope type)
    {
        DataRefNode dataRef = node.GetChildren().FindById(StringDecoder2.GetString(1580232925)) as DataRefNode;
        if (dataRef == null)
        {
            return null;
        }
        if (dataRef.GetItems().TryGetValue(StringDecoder2.GetString(1581031278), out AttributeRule rule) && (EnumNameParser.BindingScope)rule.GetValue() == type)
        {
            return dataRef;
        }
        return null;
    }

    /// <summary>
    /// Overlays the matching part of source onto target, recursively. BuildXfaDocument calls it
    /// with a template subtree as source and the saved form state as target. When the target has
    /// one specific tag, it only forwards the call to its children. Otherwise the target is paired
    /// with one child of source through FindMatchingNode, and nothing happens if no child matches.
    /// </summary>
    private void MergeNodes(ConfigNode source, ConfigNode target, bool overrideBindNames)
    {
        int num;
        if (target.GetTagName() == StringDecoder2.GetString(1580490032))
        {
            foreach (ElementBase8 child in target.GetChildren().GetItems())
            {
                ElementBase8 childNode = child;
                this.MergeNodes(source, childNode as ConfigNode, overrideBindNames);
            }
            return;
        }
        ConfigNode match = this.FindMatchingNode(target, source.GetChildren().GetItems()) as ConfigNode;
        if (match == null)
        {
            return;
        }
        // For this target type the children are replaced wholesale. The match's children are
        // moved, not cloned, into target and re-parented there.
        if (target is PropertyKindDescriptor)
        {
            target.GetChildren().GetItems().Clear();
            foreach (ConfigNode matchChild in match.GetChildren().GetItems())
            {
                target.GetChildren().Add(matchChild);
                matchChild.SetParent(target);
            }
            return;
        }
        // An attribute is taken from the match when its raw value differs and either the target's
        // value is a default or overrideBindNames is false. With overrideBindNames true, only
        // default-valued target attributes are replaced; explicitly set ones are kept.
        foreach (string key in match.GetItems().Keys)
        {
            AttributeRule rule = match.GetItems()[key];
            if (!rule.GetRawValue().Equals(target.GetItems()[key].GetRawValue()) && (target.GetItems()[key].IsDefault() || !overrideBindNames))
            {
                target.GetItems()[key] = rule;
            }
        }
        if (string.IsNullOrEmpty(target.GetName5()))
        {
            target.SetName3(match.GetName5());
        }
        // The first copy keeps the original children for the recursive merge at the end. The
        // second is a work list: an entry is set to null once it has been placed, so leftovers can
        // be found afterwards.
        List<ElementBase8> list = new List<ElementBase8>(target.GetChildren().GetItems());
        List<ElementBase8> list2 = new List<ElementBase8>(target.GetChildren().GetItems());
        target.GetChildren().GetItems().Clear();
        // Rebuilds target's child list in the order of the match's children. Every existing child
        // with the same effective name (GetName4, or GetName when that is empty) is moved in at
        // that point. A source child with no counterpart is cloned in instead.
        foreach (ConfigNode sourceChild in match.GetChildren().GetItems())
        {
            string sourceName = string.IsNullOrEmpty(sourceChild.GetName4()) ? sourceChild.GetName() : sourceChild.GetName4();
            bool flag = false;
            for (int i = 0; i < list2.Count; i++)
            {
                // Source children carrying SchemaDescriptor.GetName11 as their tag never pair with
                // existing children, so they are always added as fresh clones.
                if (sourceChild.GetTagName() != SchemaDescriptor.GetName11() && list2[i] != null)
                {
                    ElementBase8 existing = list2[i];
                    string existingName = string.IsNullOrEmpty(existing.GetName4()) ? existing.GetName() : existing.GetName4();
                    if (sourceName.Equals(existingName))
                    {
                        // After one same-named child has been placed, a further one is held back
                        // by ending the scan. This happens only when the match sits earlier among
                        // its siblings than that child, and the count of the match's children that
                        // match it is above the child's index and below 8. A held-back child stays
                        // in the work list for a later source child or the leftover pass.
                        if (flag && match.IndexAmongSiblings() < existing.IndexAmongSiblings())
                        {
                            num = this.FindMatchingNodes(existing, match.GetChildren().GetItems()).Count;
                            if (num > existing.IndexAmongSiblings() && num < 8)
                            {
                                break;
                            }
                        }
                        target.GetChildren().Add(existing);
                        list2[i] = null;
                        flag = true;
                    }
                }
            }
            if (!flag)
            {
                // The clone's cached path is cleared because the clone now lives at a different
                // position in the tree.
                ConfigNode copy = (ConfigNode)sourceChild.Clone();
                copy.ClearCachedPath();
                target.GetChildren().Add(copy);
                copy.SetParent(target);
            }
        }
        // Existing children that no source child claimed are kept and appended after all matched
        // ones, in their original relative order.
        for (int j = 0; j < list2.Count; j++)
        {
            if (list2[j] != null)
            {
                target.GetChildren().Add(list2[j]);
            }
        }
        // Recurses into every original child against the match. Under one specific tag, override
        // behaviour is switched off for the whole subtree.
        foreach (ElementBase8 child in list)
        {
            this.MergeNodes(match, child as ConfigNode, target.GetTagName() != StringDecoder2.GetString(1580917295) && overrideBindNames);
        }
    }

    /// <summary>
    /// Returns null when the tag is absent or its stream is null. Otherwise it loads the stream
    /// into a SafeXmlDocument, and XmlNode.Normalize merges adjacent text nodes. The stream is not
    /// disposed here.
    /// </summary>
    private XmlDocument LoadXml(Dictionary<XfaTag, Stream> streams, XfaTag tag)
    {
        if (streams.TryGetValue(tag, out Stream stream) && stream != null)
        {
            SafeXmlDocument document = new SafeXmlDocument();
            document.Load(stream);
            document.Normalize();
            return document;
        }
        return null;
    }

    /// <summary>
    /// The template stream is required, since its document is used without a null check; config,
    /// form and datasets are optional. The returned LayoutResult wraps the final document and holds
    /// its pages once LayoutPageAreas has run.
    /// </summary>
    internal LayoutResult BuildXfaDocument(Dictionary<XfaTag, Stream> streams, DraneZo.XfaConverter.XfaParserOptions options, ScriptContext2 context, FontRegistry2 fontRegistry)
    {
        string text;
        XmlDocument xmlDocument = this.LoadXml(streams, XfaTag.Config);
        FontResolver3 fontResolver = null;
        // With a config stream present, a FontResolver3 is loaded from one selected config node
        // and installed as the registry's fallback before any template content is loaded.
        if (xmlDocument != null)
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlNamespaceManager.AddNamespace(StringDecoder2.GetString(1581113897), xmlDocument.DocumentElement.NamespaceURI);
            XmlContext configContext = new XmlContext(xmlNamespaceManager, context, options.UriResolver, options.BasePath);
            fontResolver = new FontResolver3();
            fontResolver.Load(configContext, xmlDocument.DocumentElement.SelectSingleNode(StringDecoder2.GetString(1581116749), xmlNamespaceManager));
            fontRegistry.SetFallbackResolver(fontResolver);
        }
        XmlDocument xmlDocument2 = this.LoadXml(streams, XfaTag.Template);
        XmlNamespaceManager xmlNamespaceManager2 = new XmlNamespaceManager(xmlDocument2.NameTable);
        string namespaceURI = xmlDocument2.DocumentElement.NamespaceURI;
        xmlNamespaceManager2.AddNamespace(StringDecoder2.GetString(1581079465), namespaceURI);
        ConfigurationItem formState = null;
        XmlDocument xmlDocument3 = this.LoadXml(streams, XfaTag.Form);
        // Saved form state is read only when options.Signed is set, the form stream exists and the
        // selected node has non-empty text; otherwise formState stays null and the template is
        // used as is.
        if (xmlDocument3 != null && options.Signed)
        {
            xmlNamespaceManager2.AddNamespace(StringDecoder2.GetString(1580647320), StringDecoder2.GetString(1581114054));
            XmlNode xmlNode = xmlDocument3.DocumentElement.SelectSingleNode(StringDecoder2.GetString(1581116766), xmlNamespaceManager2);
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                formState = new ConfigurationItem();
                XmlContext formContext = new XmlContext(xmlNamespaceManager2, context, options.UriResolver, options.BasePath);
                formState.Load(formContext, xmlNode);
            }
        }
        XmlContext templateContext = new XmlContext(xmlNamespaceManager2, context, options.UriResolver, options.BasePath);
        Container2 template = new Container2();
        template.Load(templateContext, xmlDocument2);
        Container2 document;
        // The merged document is rooted at the form state: the template subtree under a fixed name
        // is merged into it with overrides on, and the state's names then fill the document's name
        // map.
        if (formState != null)
        {
            document = new Container2(formState);
            this.MergeNodes(template.FindChild(StringDecoder2.GetString(1580375793)), formState, true);
            this.CollectNames(formState, document.GetNameMap());
        }
        else
        {
            document = template;
        }
        document.SetFontRegistry(fontRegistry);
        LayoutResult layoutResult = new LayoutResult(document);
        // Registers the document in the script context under a fixed name, so every script
        // executed through context afterwards can reach it under that name.
        context.Register(new ScriptInclude(StringDecoder2.GetString(1581113938), document));
        // Every item collected while loading the template that carries either of two attributes
        // has its value turned into a path. The second TryGetValue runs only when the first fails,
        // so rule comes from whichever attribute was found. If the path resolves to a node with
        // the same GetName as the item, the item copies that node's state.
        foreach (ConfigNode item in templateContext.GetItemList())
        {
            if (item.GetItems().TryGetValue(StringDecoder2.GetString(1580917849), out AttributeRule rule) || item.GetItems().TryGetValue(StringDecoder2.GetString(1580374556), out rule))
            {
                text = rule.GetValue().ToString();
                // When a marker is present, several pieces are stripped from the text and one is
                // substituted, and only then are the prefix checks applied.
                if (text.Contains(StringDecoder2.GetString(1579561434)))
                {
                    text = text.Replace(StringDecoder2.GetString(1580704169), string.Empty).Replace(StringDecoder2.GetString(1580704161), string.Empty).Replace(StringDecoder2.GetString(1579561434), string.Empty).Replace(StringDecoder2.GetString(1580704052), StringDecoder2.GetString(1580709539)).Replace(StringDecoder2.GetString(1580711834), string.Empty);
                }
                // Text with one particular prefix is skipped entirely. Text with neither of two
                // other prefixes gets a prefix added before SelectFirst resolves it against the
                // document.
                if (!text.StartsWith(StringDecoder2.GetString(1580711850)))
                {
                    if (!text.StartsWith(StringDecoder2.GetString(1580704052)) && !text.StartsWith(StringDecoder2.GetString(1579562877)))
                    {
                        text = StringDecoder2.GetString(1580709539) + text;
                    }
                    ConfigNode target = document.SelectFirst(text) as ConfigNode;
                    if (target != null && target.GetName() == item.GetName())
                    {
                        item.CopyStateFrom(target);
                    }
                }
            }
        }
        // Datasets are loaded before the first script pass and before data binding, so both see
        // the data tree.
        XmlDocument xmlDocument4 = this.LoadXml(streams, XfaTag.Datasets);
        if (xmlDocument4 != null)
        {
            this.LoadDatasets(xmlDocument4, document);
        }
        // First script pass: for every node, Initialize events, then default scripts, then Ready
        // events, each as a full traversal.
        this.RunProcessors(document, context, new NodeProcessor[]
        {
            new EventScriptProcessor(EnumNameParser.ScriptEventKind.Initialize),
            new DefaultScriptProcessor(),
            new EventScriptProcessor(EnumNameParser.ScriptEventKind.Ready)
        });
        // Two parallel lists filled by CollectDataRefs: the item at each index is bound using the
        // path at the same index.
        List<ReportItem> list = new List<ReportItem>();
        List<string> list2 = new List<string>();
        this.CollectDataRefs(document, list, list2, string.Empty);
        for (int i = 0; i < list.Count; i++)
        {
            ItemCollection24 matches = document.GetDataRoot().Query(list2[i]);
            ReportItem reportItem = list[i];
            XmlTextElement2 value = null;
            // A single match is used directly. Several matches are considered only when the item's
            // sibling index is below the match count; otherwise value stays null and the item is
            // left unchanged.
            if (matches.GetCount() == 1)
            {
                value = (matches.GetItems()[0] as XmlTextElement2);
            }
            else if (matches.GetCount() > 0 && reportItem.IndexAmongSiblings() < matches.GetCount())
            {
                // Chooses the candidate whose index path, read from the node upward, agrees with
                // the item's path for the most leading entries. The comparison is strict, so ties
                // keep the earliest candidate. Example: reference [2,0,1] against candidates
                // [0,0,1] and [2,0,3] scores 0 and 2, so the second is chosen.
                List<int> referenceIndexes = new List<int>();
                this.CollectIndexes(reportItem, referenceIndexes);
                int bestScore = -1;
                int bestIndex = 0;
                for (int m = 0; m < matches.GetCount(); m++)
                {
                    List<int> candidateIndexes = new List<int>();
                    this.CollectIndexes(matches.GetItems()[m], candidateIndexes);
                    int score = this.GetMatchDepth(referenceIndexes, candidateIndexes);
                    if (score > bestScore)
                    {
                        bestIndex = m;
                        bestScore = score;
                    }
                }
                value = (matches.GetItems()[bestIndex] as XmlTextElement2);
            }
            // Copies never receive data. After text is set, display settings are enabled on each
            // enclosing drawing element up the parent chain.
            if (value != null && value.GetText() != null && !reportItem.IsCopy())
            {
                reportItem.SetText(value.GetText());
                this.EnableParentSettings(reportItem.GetParent() as ConfigNode);
            }
        }
        // Items with an image style get their image from data looked up by GetName4; the boolean
        // result is not used here.
        List<ReportItem> list5 = this.CollectStyledItems(document);
        this.ApplyImageData(document.GetDataRoot(), ref list5);
        // The form root comes from a fixed selector and must be a DrawingElement, or the cast
        // throws.
        DrawingElement form = (DrawingElement)document.SelectFirst(StringDecoder2.GetString(1579561455));
        this.LayoutPageAreas(form, layoutResult, options.PageSize);
        // The result is marked as laid out before the second script pass runs, so scripts in that
        // pass run after pagination has completed.
        layoutResult.SetLaidOut(true);
        this.RunProcessors(document, context, new NodeProcessor[]
        {
            new EventScriptProcessor(EnumNameParser.ScriptEventKind.Initialize),
            new DefaultScriptProcessor(),
            new EventScriptProcessor(EnumNameParser.ScriptEventKind.Ready)
        });
        return layoutResult;
    }

    /// <summary>
    /// Appends the node's sibling index, then its parent's, and so on up to the root, nearest
    /// first. Example: the third child of a first child gives [2,0,…] followed by the indexes of
    /// the higher ancestors.
    /// </summary>
    private void CollectIndexes(ElementBase8 node, List<int> indexes)
    {
        if (node == null)
        {
            return;
        }
        indexes.Add(node.IndexAmongSiblings());
        this.CollectIndexes(node.GetParent(), indexes);
    }

    /// <summary>
    /// Returns how many leading entries of the two index paths agree, counted from the node upward.
    /// A path that fully matches the reference returns the full reference length.
    /// </summary>
    private int GetMatchDepth(List<int> refIndexes, List<int> newIndexes)
    {
        // Example: reference [1,4,0] against [1,4] returns 2, because the shorter path runs out
        // first; against [1,5,0] it also returns 2.
        for (int i = 0; i < refIndexes.Count; i++)
        {
            if (i >= newIndexes.Count)
            {
                return i;
            }
            if (refIndexes[i] != newIndexes[i])
            {
                return i;
            }
        }
        return refIndexes.Count;
    }

    /// <summary>
    /// Descends through a fixed set of container tags, accumulating a binding path from data
    /// references. At leaf items it records the item together with its full path. bindName is a
    /// string passed by value, so additions made in one branch never reach its siblings. Copies,
    /// nodes without a tag and any other tags are not visited.
    /// </summary>
    private void CollectDataRefs(ContainerNode2 contentNode, List<ReportItem> removedDataRefs, List<string> actualNames, string bindName)
    {
        if (contentNode == null || contentNode.IsCopy())
        {
            return;
        }
        bool flag = false;
        DataRefNode dataRef = this.FindDataRef(contentNode, EnumNameParser.BindingScope.DataRef);
        if (dataRef != null && dataRef.GetItems().TryGetValue(StringDecoder2.GetString(1580688899), out AttributeRule rule))
        {
            flag = true;
            string text = rule.GetValue().ToString();
            // The reference is rewritten to start with one separator. With one prefix (compared
            // ignoring case) the first seven characters are replaced. With another prefix the
            // first character is replaced. Otherwise the separator is simply prepended.
            if (text.StartsWith(StringDecoder2.GetString(1579562524), StringComparison.InvariantCultureIgnoreCase))
            {
                text = StringDecoder2.GetString(1580704052) + text.Substring(7);
            }
            else if (text.StartsWith(StringDecoder2.GetString(1581031280)))
            {
                text = StringDecoder2.GetString(1580704052) + text.Substring(1);
            }
            else
            {
                text = StringDecoder2.GetString(1580704052) + text;
            }
            bindName += text;
        }
        string tagName = contentNode.GetTagName();
        if (tagName == null)
        {
            return;
        }
        if (tagName == StringDecoder2.GetString(1581164947))
        {
            // A leaf with no data reference on itself or on any ancestor has an empty path and is
            // not bound.
            if (string.IsNullOrEmpty(bindName))
            {
                return;
            }
            removedDataRefs.Add(contentNode as ReportItem);
            // A leaf under a referenced ancestor but without its own reference gets a segment
            // built from its name (GetName4, or a prefixed GetName) and its sibling index.
            if (!flag)
            {
                string text2;
                if (!string.IsNullOrEmpty(contentNode.GetName4()))
                {
                    text2 = contentNode.GetName4();
                }
                else
                {
                    text2 = StringDecoder2.GetString(1580711850) + contentNode.GetName();
                }
                bindName += string.Format(StringDecoder2.GetString(1579561463), text2, contentNode.IndexAmongSiblings());
            }
            actualNames.Add(bindName);
            return;
        }
        if (tagName == StringDecoder2.GetString(1580485409) || tagName == StringDecoder2.GetString(1580917171) || tagName == StringDecoder2.GetString(1581142827) || tagName == StringDecoder2.GetString(1580917873) || tagName == StringDecoder2.GetString(1581113938) || tagName == StringDecoder2.GetString(1581164967) || tagName == StringDecoder2.GetString(1580922360) || tagName == StringDecoder2.GetString(1580375793) || tagName == StringDecoder2.GetString(1580917295))
        {
            foreach (ElementBase8 child in contentNode.GetChildren().GetItems())
            {
                this.CollectDataRefs(child as ContainerNode2, removedDataRefs, actualNames, bindName);
            }
        }
    }

    /// <summary>
    /// Walks from node up through its parents. On each DrawingElement whose settings child has a
    /// timeout of zero, it enables those settings. The walk passes through ConfigNodes that are not
    /// drawing elements and stops at the first parent that is not a ConfigNode.
    /// </summary>
    private void EnableParentSettings(ConfigNode node)
    {
        if (node == null)
        {
            return;
        }
        DrawingElement drawingElement = node as DrawingElement;
        if (drawingElement != null)
        {
            SettingsStore4 settings = drawingElement.FindByTag(SettingsStore4.GetName13()) as SettingsStore4;
            if (settings != null && settings.GetTimeout() == 0)
            {
                settings.SetEnabled(true);
            }
        }
        this.EnableParentSettings(node.GetParent() as ConfigNode);
    }

    /// <summary>
    /// Same traversal shape and container tag set as CollectDataRefs. It collects leaf items that
    /// have an image style, and the results from child branches are concatenated in tree order.
    /// </summary>
    private List<ReportItem> CollectStyledItems(ContainerNode2 node)
    {
        List<ReportItem> list = new List<ReportItem>();
        if (node == null || node.IsCopy())
        {
            return list;
        }
        string text = node.GetTagName();
        if (text == null)
        {
            return list;
        }
        if (text == StringDecoder2.GetString(1581164947))
        {
            if (node is ReportItem reportItem && reportItem.FindStyle() != null)
            {
                list.Add(reportItem);
            }
            return list;
        }
        if (text == StringDecoder2.GetString(1580485409) || text == StringDecoder2.GetString(1580917171) || text == StringDecoder2.GetString(1581142827) || text == StringDecoder2.GetString(1580917873) || text == StringDecoder2.GetString(1581113938) || text == StringDecoder2.GetString(1581164967) || text == StringDecoder2.GetString(1580922360) || text == StringDecoder2.GetString(1580375793) || text == StringDecoder2.GetString(1580917295))
        {
            foreach (ElementBase8 child in node.GetChildren().GetItems())
            {
                list.AddRange(this.CollectStyledItems(child as ContainerNode2));
            }
        }
        return list;
    }

    /// <summary>
    /// For each item with an image style, the data tree's children are searched by the item's
    /// GetName4. The first result's non-empty text is decoded from base64 into the image. Returns
    /// true if at least one image received data.
    /// </summary>
    private bool ApplyImageData(XmlTextElement2 variables, ref List<ReportItem> removedDataRefs)
    {
        bool result = false;
        foreach (ReportItem reportItem in removedDataRefs)
        {
            ImageElement6 image = reportItem.FindStyle();
            if (image != null)
            {
                ItemCollection24 matches = TreeNode3.SelectMatches(variables.GetChildren(), reportItem.GetName4(), false, true, 0, true, null);
                if (matches.GetCount() >= 1)
                {
                    XmlTextElement2 element = matches.GetAt(0) as XmlTextElement2;
                    if (element != null && !string.IsNullOrEmpty(element.GetText()))
                    {
                        image.SetDataFromBase64(element.GetText());
                        result = true;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Draws each page in LayoutResult order: it begins a block sized for that page, draws the
    /// page, then resets the writer before the next one. Pages and page sizes must line up by
    /// index.
    /// </summary>
    internal void ExecuteLayoutStages(ContentWriter7 draw, LayoutResult content, ScriptContext2 context)
    {
        for (int i = 0; i < content.GetPages().Count; i++)
        {
            draw.BeginBlock(content.GetPageSizes()[i]);
            content.GetPages()[i].Draw(draw, content.GetPageSizes()[i]);
            draw.Reset();
        }
    }

    /// <summary>
    /// Pre-order walk that resolves only StyleRule3 nodes when lookInOnlySubforms is true, and only
    /// the other nodes when it is false. Every child must be an XmlElementNode2, or the cast
    /// throws.
    /// </summary>
    private void ResolveTemplates(XmlElementNode2 template, Container2 document, bool lookInOnlySubforms, bool recursiveSearch)
    {
        if ((lookInOnlySubforms && template is StyleRule3) || (!lookInOnlySubforms && !(template is StyleRule3)))
        {
            template.Resolve(document, null, recursiveSearch);
        }
        foreach (ElementBase8 child in template.GetChildren().GetItems())
        {
            ElementBase8 childNode = child;
            this.ResolveTemplates((XmlElementNode2)childNode, document, lookInOnlySubforms, recursiveSearch);
        }
    }

    /// <summary>
    /// Binds a prefix to the data root's namespace and selects nodes with a fixed XPath; only the
    /// first result is used. That node is read into the document's data root and also loaded into a
    /// fresh tree placed under a synthetic root, so the loaded nodes have a parent chain.
    /// </summary>
    internal void LoadDatasets(XmlDocument xmlData, Container2 result)
    {
        XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlData.NameTable);
        string namespaceURI = xmlData.DocumentElement.NamespaceURI;
        xmlNamespaceManager.AddNamespace(StringDecoder2.GetString(1580441636), namespaceURI);
        XmlNodeList nodeList = xmlData.DocumentElement.SelectNodes(StringDecoder2.GetString(1579561351), xmlNamespaceManager);
        result.GetDataRoot().ReadXmlNode(nodeList[0]);
        XmlElementNode2 root = new XmlElementNode2(StringDecoder2.GetString(1581113938));
        XmlElementNode2 data = new XmlElementNode2(StringDecoder2.GetString(1580375793));
        root.GetChildren().Add(data);
        data.SetParent(root);
        data.Load(nodeList[0]);
        // Three resolve passes in a fixed order: non-StyleRule3 nodes without recursive search,
        // then StyleRule3 nodes without it, then StyleRule3 nodes again with it.
        this.ResolveTemplates(data, result, false, false);
        this.ResolveTemplates(data, result, true, false);
        this.ResolveTemplates(data, result, true, true);
    }

    /// <summary>
    /// Reads a template name from the page's CloneableNode child and returns the first page area
    /// whose GetName4 equals it. It returns null when the child, the name or a matching area is
    /// missing.
    /// </summary>
    private ActionDescriptor FindPageTemplate(DrawingElement page, ItemCollection24 template)
    {
        ActionDescriptor result = null;
        CloneableNode node = page.FindChild(CloneableNode.GetTypeLabel()) as CloneableNode;
        if (node != null)
        {
            string text = node.FindItem(StringDecoder2.GetString(1580434782)).GetValue() as string;
            if (text != null)
            {
                ActionDescriptor found = null;
                foreach (ActionDescriptor candidate in template.GetItems())
                {
                    if (candidate.GetName4() == text)
                    {
                        found = candidate;
                        break;
                    }
                }
                if (found != null)
                {
                    result = found;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Flattens and lays out the form, then fills pages area by area. For each page area, pages are
    /// added until the remaining content (formLayout) becomes null, ShouldSkipPageArea says stop,
    /// the repeat count reaches zero, or a parity rule ends the area. Once content is exhausted,
    /// later page areas are not visited.
    /// </summary>
    internal void LayoutPageAreas(DrawingElement form, LayoutResult rt, SizeF pageSize)
    {
        LayoutContainer2 formLayout = NodeFlattener.FlattenNodes(form, true);
        formLayout.ApplyLayout();
        int num = 0;
        List<DrawingElement> list = new List<DrawingElement>();
        // The form's drawing-element children act as a page list, consulted in order to find each
        // new page's template through its CloneableNode.
        foreach (ElementBase8 child in form.GetChildren().GetItems())
        {
            DrawingElement page = child as DrawingElement;
            if (page != null)
            {
                list.Add(page);
            }
        }
        RunTracker tracker = new RunTracker(form.FindChild(StringDecoder2.GetString(1580922360)) as PropertyKindDescriptor);
        formLayout.Visit(tracker);
        ItemCollection24 pageAreas = form.Query(StringDecoder2.GetString(1579561365));
        foreach (ActionDescriptor pageArea in pageAreas.GetItems())
        {
            // A negative repeat count never reaches zero by decrementing, so in practice that area
            // repeats until one of the other exits is taken.
            int num2 = this.GetRepeatCount(pageArea, pageAreas);
            SizeF sizeF = this.GetPageSize(pageArea, pageSize);
            int i = 0;
            while (num2 != 0 && formLayout != null)
            {
                ActionDescriptor pageTemplate = null;
                if (list.Count > 0)
                {
                    // The page-list index is clamped to the last entry, so extra pages keep
                    // reusing the final page's template. If that page names no known area but has
                    // a CloneableNode, the previous page's template is tried.
                    if (num >= list.Count)
                    {
                        num = list.Count - 1;
                    }
                    pageTemplate = this.FindPageTemplate(list[num], pageAreas);
                    if (pageTemplate == null && num > 0 && list[num].FindChild(CloneableNode.GetTypeLabel()) != null)
                    {
                        pageTemplate = this.FindPageTemplate(list[num - 1], pageAreas);
                    }
                }
                if (this.ShouldSkipPageArea(formLayout, form, pageArea))
                {
                    break;
                }
                ActionDescriptor current = pageArea;
                // The first page of an area uses the area itself. Each later page uses a clone, of
                // the looked-up template if there is one, otherwise of the area, added under the
                // area's parent.
                if (i > 0)
                {
                    if (pageTemplate == null)
                    {
                        current = (ActionDescriptor)pageArea.Clone();
                    }
                    else
                    {
                        current = (ActionDescriptor)pageTemplate.Clone();
                    }
                    pageArea.GetParent().GetChildren().Add(current);
                }
                StackLayoutBox box = (StackLayoutBox)NodeFlattener.FlattenNodes(current, false);
                // ArrangeChildren takes formLayout by reference and advances it past the content
                // placed on this page; a null result means all content has been placed.
                box.ArrangeChildren(ref formLayout, current);
                rt.AddPage(box, current, sizeF);
                num2--;
                i++;
                num++;
                // An Odd area stops after producing a page that leaves an odd page count, and an
                // Even area after an even count. Example: Odd with one page already laid out gives
                // count 1, so the area stops.
                if (pageArea.GetSettings() != EnumNameParser.PageParity.Any && ((pageArea.GetSettings() == EnumNameParser.PageParity.Odd && XfaFormBuilder.IsOdd(rt.GetPageCount())) || (pageArea.GetSettings() == EnumNameParser.PageParity.Even && !XfaFormBuilder.IsOdd(rt.GetPageCount()))))
                {
                    break;
                }
            }
            if (formLayout == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Starts at -1, meaning no limit, and takes the area's own settings limit when present. When
    /// the area is the only one and its parent is a PropertyKindDescriptor, the limit is multiplied
    /// by the parent's. Example: 2 × 3 = 6. If only the parent has a limit of 3, the result is -1 ×
    /// 3 = -3. A parent without settings resets the count to -1.
    /// </summary>
    private int GetRepeatCount(ActionDescriptor itemTemplate, ItemCollection24 template)
    {
        int num = -1;
        if (itemTemplate.FindChild(SettingsStore4.GetName13()) is SettingsStore4 settings)
        {
            num = settings.GetLimit();
        }
        if (itemTemplate.GetParent() is PropertyKindDescriptor parent && template.GetItems().Count == 1)
        {
            if (parent.FindChild(SettingsStore4.GetName13()) is SettingsStore4 parentSettings)
            {
                num *= parentSettings.GetLimit();
            }
            else
            {
                num = -1;
            }
        }
        return num;
    }

    /// <summary>
    /// Returns true to end filling of the current area. The settings come from the current layout
    /// position; when there are none and that position is the form itself, the settings of its
    /// first visible child are used if that child is a container. Enabling settings here changes
    /// state that later calls observe.
    /// </summary>
    private bool ShouldSkipPageArea(LayoutContainer2 formLayout, DrawingElement form, ActionDescriptor field)
    {
        SettingsEntry settings = formLayout.GetAreaSettings();
        if (settings == null && formLayout.GetElement().Equals(form))
        {
            foreach (LayoutBox9 box in formLayout.children)
            {
                LayoutBox9 child = box;
                if (box.IsHidden())
                {
                    continue;
                }
                LayoutContainer2 container = child as LayoutContainer2;
                if (container == null)
                {
                    break;
                }
                settings = container.GetAreaSettings();
                break;
            }
        }
        if (settings == null)
        {
            return false;
        }
        // Leading and trailing spaces are trimmed first, then '#' characters. Example: " #x "
        // becomes "#x" and then "x". A derived path is also resolved to an area for comparison.
        string text = settings.GetDescription().Trim(new char[]
        {
            ' '
        }).Trim(new char[]
        {
            '#'
        });
        string text2 = text.Replace(StringDecoder2.GetString(1579562902), StringDecoder2.GetString(1580709539)).Replace(StringDecoder2.GetString(1580704161), string.Empty);
        ActionDescriptor target = form.SelectFirst(text2) as ActionDescriptor;
        // For this mode the area is skipped unless the description is empty or names this area by
        // GetName5, by GetName4 or through the resolved path; a matching area has its settings
        // enabled.
        if (settings.GetDefaultValue() == EnumNameParser.PageRegion.PageArea)
        {
            if (!string.IsNullOrEmpty(text) && field.GetName5() != text && field.GetName4() != text && target != field)
            {
                return true;
            }
            settings.SetEnabled(true);
        }
        else if (settings.GetContainer() == EnumNameParser.PageRegion.PageArea)
        {
            if (field.GetName5() != text)
            {
                if (!settings.IsEnabled())
                {
                    return true;
                }
            }
            else
            {
                settings.SetEnabled(true);
                return true;
            }
        }
        else
        {
            settings.SetEnabled(true);
        }
        return false;
    }

    /// <summary>
    /// Returns the caller's size unless the area has a ParameterSet2. Portrait maps the second
    /// value to height and the first to width; Landscape swaps them. Zeros keep the incoming
    /// dimension, and other orientations keep both. Example: 612 and 792 give 612×792 in Portrait
    /// and 792×612 in Landscape.
    /// </summary>
    private SizeF GetPageSize(ActionDescriptor field, SizeF pageSize)
    {
        ParameterSet2 parameters = field.FindChild(ParameterSet2.BuildName()) as ParameterSet2;
        if (parameters == null)
        {
            return pageSize;
        }
        EnumNameParser.PageOrientation orientation;
        if ((orientation = parameters.ReadKind()) != EnumNameParser.PageOrientation.Portrait)
        {
            if (orientation == EnumNameParser.PageOrientation.Landscape)
            {
                if (parameters.ReadFloatTwo() != 0f)
                {
                    pageSize.Width = parameters.ReadFloatTwo();
                }
                if (parameters.ReadFloatOne() != 0f)
                {
                    pageSize.Height = parameters.ReadFloatOne();
                }
            }
        }
        else
        {
            if (parameters.ReadFloatTwo() != 0f)
            {
                pageSize.Height = parameters.ReadFloatTwo();
            }
            if (parameters.ReadFloatOne() != 0f)
            {
                pageSize.Width = parameters.ReadFloatOne();
            }
        }
        return pageSize;
    }

    /// <summary>
    /// Uses a non-zero remainder, so negative odd numbers also count as odd (-3 % 2 is -1).
    /// </summary>
    private static bool IsOdd(int n)
    {
        return n % 2 != 0;
    }

    /// <summary>
    /// Runs at every node during each traversal. It first appends the node header to the branch
    /// prefix. Then, for each queried entry whose fixed attribute equals a fixed value, it either
    /// handles the entry as a standalone script block or appends the entry's text to the prefix
    /// that the node's descendants inherit.
    /// </summary>
    internal sealed class ScriptBlockProcessor : NodeProcessor
    {
        public override void ProcessNode(ElementBase8 node, ScriptContext2 context, StringBuilder stringBuilder, XmlTextElement2 variables)
        {
            XfaFormBuilder.NodeProcessor.AppendNodeHeader(node, stringBuilder);
            foreach (ElementBase8 item in node.Query(StringDecoder2.GetString(1579562643)).GetItems())
            {
                CatalogEntry entry = item as CatalogEntry;
                if (entry == null)
                {
                    continue;
                }
                string text = entry.GetItems()[StringDecoder2.GetString(1580448143)].GetValue() as string;
                if (text == null || text != StringDecoder2.GetString(1580243848))
                {
                    continue;
                }
                // Standalone blocks need a NameListProvider parent, display text and a non-empty
                // GetName4. Their text is normalized, stripped by RemoveComments, and scanned for
                // top-level declarations that go into a freshly set item dictionary.
                if (entry.GetParent() is NameListProvider && entry.GetDisplayName() != null && !string.IsNullOrEmpty(entry.GetName4()))
                {
                    entry.SetItems(new Dictionary<string, TextHolder>());
                    string text2 = XfaFormBuilder.ProcessFieldDeclarations(XfaFormBuilder.RemoveComments(XfaFormBuilder.NormalizeScriptText(entry.GetDisplayName())), entry.GetItems3());
                    text2 = text2.Replace(StringDecoder2.GetString(1579562524), StringDecoder2.GetString(1579562541));
                    // Registered under the entry's GetName4 before execution, so the include is
                    // available even if running the block fails.
                    context.Register(new ScriptInclude(entry.GetName4(), entry, text2));
                    StringBuilder stringBuilder2 = new StringBuilder();
                    XfaFormBuilder.NodeProcessor.AppendNodeHeader(entry, stringBuilder2);
                    stringBuilder2.Append(text2).Append('}');
                    // Execution failures are passed to CommonHelpers.IgnoreException and not
                    // rethrown, so the traversal continues with the next entry.
                    try
                    {
                        context.Execute(stringBuilder2.ToString());
                    }
                    catch (Exception arg)
                    {
                        CommonHelpers.IgnoreException(arg);
                    }
                }
                else
                {
                    stringBuilder.Append(entry.GetDisplayName());
                }
            }
        }
    }

    /// <summary>
    /// Base for the per-node script steps used by RunProcessors and ProcessTree. ProcessNode
    /// receives the shared context, the branch prefix and the data root used for variable lookups.
    /// </summary>
    internal abstract class NodeProcessor
    {
        public abstract void ProcessNode(ElementBase8 node, ScriptContext2 context, StringBuilder stringBuilder, XmlTextElement2 variables);

        /// <summary>
        /// Every caller appends a script body and then a single '}' after this header, so the
        /// header and that closing brace must be kept in step.
        /// </summary>
        protected static void AppendNodeHeader(ElementBase8 node, StringBuilder stringBuilder)
        {
            string arg = string.Format(StringDecoder2.GetString(1579562748), node.GetPath());
            stringBuilder.AppendFormat(StringDecoder2.GetString(1579562627), arg).Append(StringDecoder2.GetString(1580246873));
        }
    }

    /// <summary>
    /// Executes the script entries whose parent's event attribute equals the kind given at
    /// construction. RunProcessors creates one instance for Initialize and one for Ready.
    /// </summary>
    internal sealed class EventScriptProcessor : NodeProcessor
    {
        private EnumNameParser.ScriptEventKind eventKind;

        internal EventScriptProcessor(EnumNameParser.ScriptEventKind state)
        {
            this.eventKind = state;
        }

        /// <summary>
        /// Each queried entry is handled inside its own try. A failure while reading one entry's
        /// attributes is ignored and only that entry is skipped. Execution errors are caught
        /// separately. The header is built from node, not from the entry.
        /// </summary>
        public override void ProcessNode(ElementBase8 node, ScriptContext2 context, StringBuilder stringBuilder, XmlTextElement2 variables)
        {
            foreach (ElementBase8 item in node.Query(StringDecoder2.GetString(1579562612)).GetItems())
            {
                CatalogEntry entry = item as CatalogEntry;
                try
                {
                    if (entry != null && entry.GetDisplayName() != null)
                    {
                        string text = entry.GetItems()[StringDecoder2.GetString(1580448143)].GetValue() as string;
                        if (text != null && text == StringDecoder2.GetString(1580243848) && entry.GetParent().GetItems()[StringDecoder2.GetString(1580919071)].GetValue() is EnumNameParser.ScriptEventKind && (EnumNameParser.ScriptEventKind)entry.GetParent().GetItems()[StringDecoder2.GetString(1580919071)].GetValue() == this.eventKind)
                        {
                            StringBuilder stringBuilder2 = new StringBuilder();
                            XfaFormBuilder.NodeProcessor.AppendNodeHeader(node, stringBuilder2);
                            stringBuilder2.Append(XfaFormBuilder.NormalizeScriptText(entry.GetDisplayName()));
                            stringBuilder2.Append('}');
                            try
                            {
                                stringBuilder2 = stringBuilder2.Replace(StringDecoder2.GetString(1579562524), StringDecoder2.GetString(1579562541));
                                // When the script contains a marker, the current thread's UI
                                // culture is replaced with a fixed culture. The change stays on
                                // the thread after this call returns.
                                if (stringBuilder2.ToString().Contains(StringDecoder2.GetString(1579562558)))
                                {
                                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(StringDecoder2.GetString(1580696624));
                                }
                                this.InlineVariableValues(stringBuilder2, variables);
                                context.Execute(stringBuilder2.ToString());
                            }
                            catch (Exception arg)
                            {
                                CommonHelpers.IgnoreException(arg);
                            }
                        }
                    }
                }
                catch (Exception arg2)
                {
                    CommonHelpers.IgnoreException(arg2);
                }
            }
        }

        /// <summary>
        /// Returns at once unless the script contains a fixed expression. Otherwise it builds a
        /// pattern from fixed pieces and applies it to a snapshot of the script. Each match, minus
        /// its first eight and last six characters, names a node in the variables tree. Non-empty
        /// text from that node replaces every occurrence of the match, wrapped in a fixed
        /// delimiter.
        /// </summary>
        private void InlineVariableValues(StringBuilder text, XmlTextElement2 variables)
        {
            string stringBuilder = text.ToString();
            string expression = StringDecoder2.GetString(1579562697);
            string value = StringDecoder2.GetString(1579562718);
            if (!stringBuilder.Contains(expression))
            {
                return;
            }
            StringBuilder stringBuilder2 = new StringBuilder(StringDecoder2.GetString(1580497234));
            stringBuilder2.Append(expression);
            stringBuilder2.Append(StringDecoder2.GetString(1579562733));
            stringBuilder2.Append(value);
            stringBuilder2.Append(StringDecoder2.GetString(1580497234));
            stringBuilder2.Replace(StringDecoder2.GetString(1580704052), StringDecoder2.GetString(1580465928));
            // Matches are computed once over the snapshot, so replacements made in the builder do
            // not affect which matches are visited.
            foreach (Match m in RegexManager.CreateRegex(stringBuilder2.ToString()).Matches(stringBuilder))
            {
                XmlTextElement2 element = null;
                // Keeps the characters from index eight up to six before the end; a match of
                // length 20 yields six characters, and every match must be at least 14 characters
                // long.
                string containerName = m.Value.Substring(8, m.Value.Length - 14);
                element = (variables.SelectFirst(containerName) as XmlTextElement2);
                if (element != null)
                {
                    string elementText = element.GetText();
                    if (!string.IsNullOrEmpty(elementText))
                    {
                        text.Replace(m.Value, StringDecoder2.GetString(1580700880) + elementText + StringDecoder2.GetString(1580700880));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Executes only the first entry the fixed selector finds on a node. Entries whose fixed
    /// attribute differs from the fixed value get three substitutions before normalization; entries
    /// with that value run after normalization alone.
    /// </summary>
    internal sealed class DefaultScriptProcessor : NodeProcessor
    {
        public override void ProcessNode(ElementBase8 node, ScriptContext2 context, StringBuilder stringBuilder, XmlTextElement2 variables)
        {
            CatalogEntry entry = node.SelectFirst(StringDecoder2.GetString(1579562937)) as CatalogEntry;
            if (entry != null && entry.GetDisplayName() != null)
            {
                StringBuilder stringBuilder2 = new StringBuilder();
                XfaFormBuilder.NodeProcessor.AppendNodeHeader(node, stringBuilder2);
                string text = entry.GetItems()[StringDecoder2.GetString(1580448143)].GetValue() as string;
                string text2 = entry.GetDisplayName();
                if (text == null || text != StringDecoder2.GetString(1580243848))
                {
                    text2 = text2.Replace(StringDecoder2.GetString(1581031280), StringDecoder2.GetString(1579562560)).Replace(StringDecoder2.GetString(1579562580), StringDecoder2.GetString(1579562606)).Replace(StringDecoder2.GetString(1580383666), StringDecoder2.GetString(1579562606));
                }
                stringBuilder2.Append(XfaFormBuilder.NormalizeScriptText(text2));
                stringBuilder2.Append('}');
                try
                {
                    context.Execute(stringBuilder2.ToString());
                }
                catch (Exception arg)
                {
                    CommonHelpers.IgnoreException(arg);
                }
            }
        }
    }

    /// <summary>
    /// Static slots for the two evaluator delegates, filled on first use and shared by every
    /// XfaFormBuilder and thread.
    /// </summary>
    private static class EvaluatorCache
    {
        public static MatchEvaluator ScriptEvaluator;

        public static MatchEvaluator DataEvaluator;
    }
}
