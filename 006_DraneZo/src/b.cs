/*
 * RuleIndex groups font-face rules by family name. Rebuild clears the index and refills it from
 * the rule source that the creation context supplies. Each face gets its weight, style and stretch
 * normalized, then merges into an existing StyleRule with the same trio or starts a new one.
 * BuildSources turns a face's src list into source readers and skips URLs that fail with one
 * specific error code. NullHandler ignores both resource hooks, and ScopeState pairs a scope kind
 * with an optional node and a reader over an embedded resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal sealed class RuleIndex
{
    /// <summary>
    /// Keys use OrdinalIgnoreCase, so family names that differ only in letter case share one list.
    /// </summary>
    private readonly Dictionary<string, List<StyleRule>>
        rulesByFamily;

    internal RuleIndex()
    {
        rulesByFamily = new Dictionary<string, List<StyleRule>>(
            StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns null, not an empty sequence, for an unknown family. Otherwise ConvertAll builds a
    /// new list, so callers cannot change the index's own list.
    /// </summary>
    internal IEnumerable<ITextRenderer> GetRules(string
        family)
    {
        if (!rulesByFamily.TryGetValue(family,
            out var rules))
            return null;

        return rules.ConvertAll<ITextRenderer>(rule
            => rule);
    }

    internal void Rebuild(IDocumentStyles
            styles, CreationContext
            context)
    {
        // Clearing first means the index reflects only the styles passed to the latest call.
        rulesByFamily.Clear();
        foreach (ICssFontFaceRule fontFace in
                 ((IDomNodeFactory)context.GetRuleSource()).SelectAll(styles))
        {
            CssStyleDeclaration
                declaration = (CssStyleDeclaration)fontFace.Style;

            // A face is skipped unless its font-family value is a list of exactly one item.
            CssValue value = FirstOfList(declaration.GetValue(ValueKind3.FontFamily));
            if (value == null)
                continue;

            string family = ((PrimitiveValue)value).GetStringValue();

            // A face without src is skipped before any family list is created, so it leaves no
            // empty entry.
            CssValue sources = declaration.GetValue(ValueKind3.Src);
            if (sources == null)
                continue;

            value = NormalizeWeight(declaration.GetValue(ValueKind3.FontWeight));
            FontFamily2 weight = KeywordParser.ParseWeight(value);

            value = NormalizeStyle(declaration.GetValue(ValueKind3.FontStyle));
            Brush2 style = ImageTypeMapper.MapKind(value);

            value = NormalizeStretch(declaration.GetValue(ValueKind3.FontStretch));
            Category2 stretch = ColorTypeMapper.ToColorKind(value);

            StyleRule rule = null;
            // Faces with the same family, style, weight and stretch share one rule. For example,
            // two blocks for the same family, both normal and 400, add their sources to the same
            // StyleRule in order.
            if (!rulesByFamily.TryGetValue(family,
                out var familyRules))
            {
                familyRules = new List<StyleRule>();
                rulesByFamily.Add(family,
                    familyRules);
            }
            else
            {
                foreach (StyleRule candidate in familyRules)
                {
                    if (candidate.GetStyle() == style && candidate.GetWeight() == weight &&
                        candidate.GetStretch() == stretch)
                    {
                        rule = candidate;
                        break;
                    }
                }
            }

            if (rule == null)
            {
                rule = new StyleRule(stretch, style, weight, context);
                familyRules.Add(rule);
            }

            rule.AddSources(BuildSources((ValueList)sources, fontFace), null);
        }
    }

    private List<ResourceReaderBase> BuildSources(ValueList
            values,
        ICssFontFaceRule fontFace)
    {
        List<ResourceReaderBase> sources = new List<ResourceReaderBase>();

        foreach (CssValue value in values)
        {
            switch (value.CSSValueType)
            {
                // A function value contributes the CSS text of its first argument.
                case 1:
                    sources.Add(new StringValue(((FunctionCall)value).GetArguments()[0].CSSText));
                    continue;

                // A list value holds a URL string first. It is resolved against the stylesheet's
                // href, or against the owner document's base URI when href is null.
                case 2:
                    ValueList entry = (ValueList)value;
                    Hyperlink2 link;
                    try
                    {
                        link = new Hyperlink2(((ImageData3)entry[0]).GetStringValue(),
                            fontFace.ParentStyleSheet2.GetHref() ?? fontFace.ParentStyleSheet2.OwnerNode.OwnerDocument.BaseURI);
                    }
                    catch (InvalidUrlException urlError)
                    {
                        // Only this looked-up code is swallowed, and only this source is dropped.
                        // Any other code propagates and stops the whole Rebuild.
                        if (urlError.GetCode() != StringTable5.Lookup(-844955908))
                            throw;

                        continue;
                    }
                    catch (CodedException codedError)
                    {
                        if (codedError.Code != StringTable5.Lookup(-844955908))
                            throw;

                        continue;
                    }

                    CssValue[] arguments = null;
                    // The optional second item is a function whose arguments travel with the link;
                    // with a single item the arguments stay null.
                    if (entry.Length == 2)
                        arguments = ((FunctionCall)entry[1]).GetArguments();

                    sources.Add(new FunctionResolver(link, arguments));
                    continue;
                // Values of any other type are dropped without error.
                default:
                    continue;
            }
        }

        return sources;
    }

    private CssValue FirstOfList(CssValue value)
    {
        ValueList list = value as ValueList;
        if (list == null || list.Length != 1)
            return null;

        return list[0];
    }

    private CssValue NormalizeStretch(CssValue value)
    {
        if (value == null)
            return Registry6.Defaults.Normal;

        return value;
    }

    private CssValue NormalizeStyle(CssValue value)
    {
        if (value == null)
            return Registry6.Defaults.Normal;

        return value;
    }

    /// <summary>
    /// Comparisons are by reference against the shared defaults. A missing weight, normal, lighter
    /// and bolder all become 400, bold becomes 700, and anything else passes through to
    /// ParseWeight.
    /// </summary>
    private CssValue NormalizeWeight(CssValue value)
    {
        if (value == null || value == Registry6.Defaults.Normal ||
            value == Registry6.Defaults.Lighter || value == Registry6.Defaults.Bolder)
            return Registry6.Defaults.Weight400;

        if (value == Registry6.Defaults.Bold)
            return Registry6.Defaults.Weight700;

        return value;
    }
}

/// <summary>
/// Both hooks are empty, so this handler never sets a resolved value.
/// </summary>
internal sealed class NullHandler : ResourceBase
{
    public NullHandler(string value, ActionBase3 owner)
    {
        RawValue = value;
        Owner = owner;
    }

    public override void OnInitialize(ActionBase3 action) { }
    public override void OnResolve() { }
}

/// <summary>
/// Holds a scope kind and an optional node, both fixed at construction.
/// </summary>
internal sealed class ScopeState
{
    private readonly ScopeKind3 kind;
    private readonly ResourceReader node;
    private readonly IStreamOpener reader;

    private ScopeState(ScopeKind3 kind,
        ResourceReader
            node)
    {
        this.kind = kind;
        this.node = node;
        // Every instance opens its own embedded resource stream and hands it to a new
        // EmbeddedFileProvider, including the kinds that have no node.
        Stream stream =
            PlatformHelper.OpenEmbeddedResourceIn(
                StringTable5.Lookup(-843633322), StringTable5.Lookup(-843645640)
                , ExecutingAssembly);
        reader = new EmbeddedFileProvider(stream,
            StringTable5.Lookup(-844733149));
    }

    internal static readonly Assembly ExecutingAssembly =
        Assembly.GetExecutingAssembly();

    internal ScopeKind3 GetSource()
    {
        return kind;
    }

    internal ConstantBase GetKind()
    {
        return kind.GetConstant();
    }

    internal ResourceReader GetNode()
    {
        return node;
    }

    internal IStreamOpener GetReader()
    {
        return reader;
    }

    internal static ScopeState CreateDefault()
    {
        return new ScopeState(ScopeKind3.Default, null);
    }

    internal static ScopeState CreateAuto()
    {
        return new ScopeState(ScopeKind3.Auto, null);
    }

    internal static ScopeState CreateFromNode(ResourceReader node)
    {
        return new ScopeState(ScopeKind3.Node, node);
    }

    public static ScopeState CreateRoot()
    {
        return new ScopeState(ScopeKind3.Root, null);
    }

    public static ScopeState CreateCurrent()
    {
        // Wraps a root reader in the Reader kind, unlike CreateRoot, which uses the Root kind with
        // no node.
        return Create(ResourceReader.CreateRoot());
    }

    internal static ScopeState CreateParent(ResourceReader node)
    {
        return new ScopeState(ScopeKind3.Parent, node);
    }

    /// <summary>
    /// A null node is replaced with ResourceReader.CreateEmbedded(), so callers may pass null here.
    /// </summary>
    public static ScopeState Create(ResourceReader node)
    {
        return new ScopeState(ScopeKind3.Reader, node ?? ResourceReader.CreateEmbedded());
    }
}
