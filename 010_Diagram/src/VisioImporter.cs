/*
 * Imports diagram content into the owner's pages, working alongside a DiagramLoader whose fields
 * it reads and updates: group depth and limit, source and base paths, stream map and
 * relationships. It keeps a text run buffer and a position counter that starts at -1 and becomes 0
 * once non-blank text appears. It also keeps per-index maximum sizes and style tables shared with
 * a StyleResolver. Image nodes either register an external stream as a new page, or place a
 * picture shape on the current page, creating a first page with ID 1 if none exists. ResolveTarget
 * rewrites target strings using the loader's stream map and relationships.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Aspose.Diagram;

internal sealed class VisioImporter
{
    private readonly string defaultKey = StringTable.GetString2(-231468078);

    private readonly PageCollection pages;

    private string defaultValue = StringTable.GetString2(-231468128);

    private readonly DiagramLoadOptions loadOptions;

    private Page currentPage;

    private Aspose.Diagram.Diagram diagram;

    /// <summary>
    /// Same instance is handed to the StyleResolver at construction; SetStyleTable replaces it here
    /// and in the resolver together.
    /// </summary>
    private Hashtable styleTable;

    private Hashtable nameTable;

    /// <summary>
    /// Written by LoadImageShape from its first matched attribute, as well as through SetRawText.
    /// </summary>
    private string rawText = string.Empty;

    private readonly Hashtable idTable;

    internal readonly Hashtable lookupTable;

    private Style pendingStyle;

    internal Style currentStyle;

    private Style lastStyle;

    internal readonly ArrayList pendingShapes;

    private readonly Hashtable shapeTable;

    private int shapeCount;

    internal readonly TextRunBuffer parseState;

    /// <summary>
    /// Stays -1 until the text buffer holds non-blank content; several handlers return early or
    /// skip work while it is negative.
    /// </summary>
    internal int position;

    /// <summary>
    /// Key into maxSizes; starts at -1 and is moved forward by ApplyPendingOffset.
    /// </summary>
    private int lastIndex;

    private int columnIndex;

    private int spanDepth;

    /// <summary>
    /// When above 1, ParseStyle records no sizes; ApplyPendingOffset folds it into lastIndex once
    /// spanDepth is 0.
    /// </summary>
    private int spanCount;

    /// <summary>
    /// 0, 1 or 2, set by ParseStyle from the first lookup key.
    /// </summary>
    private int fontWeight;

    private bool busy;

    private bool pendingBreak;

    private bool dirty;

    internal int nestingLevel;

    private bool hasText;

    /// <summary>
    /// Maps a lastIndex value to the largest non-negative point size ParseStyle has seen for lookup
    /// keys 11 and 12.
    /// </summary>
    private readonly Hashtable maxSizes;

    private bool skipping;

    private readonly DiagramLoader loader;

    private readonly StyleResolver styleResolver;

    private Hashtable extraTable;

    private List<PendingItem> pendingItems;

    private Style savedStyle;

    private bool styleLocked;

    internal bool suppressed;

    internal bool isReady;

    private bool textClosed;

    private static readonly char[] separatorChars = new char[3] { ' ', '\n', '\r' };

    /// <summary>
    /// Pages and load options are captured once; later SetCurrentPage or SetDiagram calls change
    /// diagram but not pages.
    /// </summary>
    internal VisioImporter(Aspose.Diagram.Diagram owner, DiagramLoader documentLoader)
    {
        diagram = owner;
        pages = owner.Pages;
        loadOptions = documentLoader.options;
        // -1 marks that no text has been seen yet; Advance moves it to 0.
        position = -1;
        lastIndex = -1;
        columnIndex = 0;
        busy = false;
        dirty = false;
        spanDepth = 0;
        spanCount = 0;
        styleTable = new Hashtable();
        nameTable = new Hashtable();
        idTable = new Hashtable();
        lookupTable = new Hashtable();
        pendingShapes = new ArrayList();
        shapeTable = new Hashtable();
        parseState = new TextRunBuffer();
        maxSizes = new Hashtable();
        loader = documentLoader;
        // The resolver receives these exact table instances, so entries added here are visible to
        // it until a setter swaps a table.
        styleResolver = new StyleResolver(owner, styleTable, nameTable);
        extraTable = new Hashtable();
        pendingItems = new List<PendingItem>();
    }

    internal bool IsSkipping()
    {
        return skipping;
    }

    internal void SetSkipping(bool value)
    {
        skipping = value;
    }

    internal string GetRawText()
    {
        return rawText;
    }

    internal void SetRawText(string value)
    {
        rawText = value;
    }

    internal int GetPosition()
    {
        return position;
    }

    internal void SetPosition(int value)
    {
        position = value;
    }

    internal int GetLastIndex()
    {
        return lastIndex;
    }

    internal void SetLastIndex(int value)
    {
        lastIndex = value;
    }

    /// <summary>
    /// Keeps loader.groupLimit as a running maximum of groupDepth, then drops the current style.
    /// </summary>
    internal void ResetStyleAndUpdateMax()
    {
        if (loader.groupDepth > loader.groupLimit)
        {
            loader.groupLimit = loader.groupDepth;
        }

        currentStyle = null;
    }

    /// <summary>
    /// Joins the first prefixLength words with the table separator. Then, for each remaining word,
    /// it adds either the word alone (prefix 0) or the prefix, separator and word. For example,
    /// words a, b, c with prefix 1 add a joined to b, then a joined to c.
    /// </summary>
    private void AppendCombinations(string[] words, int prefixLength, List<string> result)
    {
        string text = string.Empty;
        for (int num = 0; num < prefixLength; num++)
        {
            if (num == 0)
            {
                text += words[num];
            }
            else
            {
                text = text + StringTable.GetString2(-231416409) + words[num];
            }
        }

        for (int num2 = prefixLength; num2 < words.Length; num2++)
        {
            if (prefixLength == 0)
            {
                result.Add(words[num2]);
            }
            else
            {
                result.Add(text + StringTable.GetString2(-231416409) + words[num2]);
            }
        }
    }

    /// <summary>
    /// Splits on single spaces and returns every word, followed by the first word joined with each
    /// later word. For example, "x y z" gives x, y, z, then x joined to y and x joined to z, in
    /// that order. Consecutive spaces produce empty words, and these are included.
    /// </summary>
    internal string[] SplitWords(string value)
    {
        string[] array = value.Split(' ');
        List<string> list = new List<string>();
        AppendCombinations(array, 0, list);
        AppendCombinations(array, 1, list);
        array = new string[list.Count];
        for (int num = 0; num < list.Count; num++)
        {
            array[num] = list[num];
        }

        return array;
    }

    internal void HandleEmptyShape(DocumentNode2 node)
    {
    }

    internal bool CanEnter()
    {
        return false;
    }

    /// <summary>
    /// Only the first call that finds a non-blank buffer moves position from -1 to 0; later calls
    /// never increment it here.
    /// </summary>
    internal void Advance()
    {
        if (position == -1 && !parseState.IsBlank())
        {
            position++;
        }

        PrepareNext();
        CommitPending();
    }

    internal void PrepareNext()
    {
    }

    private bool ShouldAdvance()
    {
        if (position < 0)
        {
            return false;
        }

        return GetCurrentPage() == null && false;
    }

    internal void OnShapeEnd(DocumentNode2 node)
    {
    }

    /// <summary>
    /// Acts only while position is non-negative. When groupDepth equals groupIndex + 1 the position
    /// may advance; otherwise groupDepth is decremented, so a mismatch unwinds one level per call.
    /// </summary>
    internal void AdjustForShape(DocumentNode2 node)
    {
        bool canEnter = CanEnter();
        if (!canEnter && position >= 0)
        {
            if (loader.groupDepth == loader.groupIndex + 1)
            {
                if ((loader.groupLimit == 0 || loader.groupDepth > 1) && ShouldAdvance())
                {
                    // Advance when no page is pending, or when more than one is pending.
                    if (!loader.HasPendingPage() || (loader.HasPendingPage() && loader.pendingCount > 1))
                    {
                        position++;
                    }
                }
            }
            else
            {
                loader.groupDepth--;
            }
        }
    }

    internal void OnTextBlock(DocumentNode2 node)
    {
    }

    /// <summary>
    /// Returns early before any text was seen, or when the node has no style, its style is not the
    /// default one, or there are no properties.
    /// </summary>
    internal void ApplyTextProperties(DocumentNode2 node, List<PropertyEntry> properties)
    {
        if (position < 0)
        {
            return;
        }

        StyleDefinition style = styleResolver.GetStyleFor(node);
        if (style == null || !style.IsDefault || properties == null)
        {
            return;
        }

        foreach (PropertyEntry item in properties)
        {
            if (item.ppo() == StringTable.GetString2(-231468107) && !string.IsNullOrEmpty(item.ppp()))
            {
                item.ppp().ToLower();
            }
        }
    }

    private void ApplyShapeProperties(List<PropertyEntry> properties, DocumentNode2 node, bool inherited)
    {
    }

    /// <summary>
    /// Lazily creates the node's style extension and a four-slot margin array, then stores the
    /// parsed value at index side. side must be 0–3, or the array index throws.
    /// </summary>
    private void SetMargin(int side, string value, DocumentNode2 node)
    {
        if (node.extension == null)
        {
            node.extension = new StyleDefinition(node);
        }

        if (node.extension.Margins == null)
        {
            node.extension.Margins = new double[4];
        }

        node.extension.Margins[side] = DiagramHelpers2.ParseUnitValue(-1000.0, value, -1);
    }

    internal void OnGroupEnd(DocumentNode2 node)
    {
    }

    /// <summary>
    /// Only when the value both starts and ends with the table marker does it remove every
    /// occurrence of the marker, including any inside the value.
    /// </summary>
    private string StripQuotes(string value)
    {
        if (value.StartsWith(StringTable.GetString2(-231416130)) && value.EndsWith(StringTable.GetString2(-231416130)))
        {
            return value.Replace(StringTable.GetString2(-231416130), string.Empty);
        }

        return value;
    }

    private int FindShapeIndex(DocumentNode2 node, string key)
    {
        _ = node.name;
        if (!loader.InTextBlock())
        {
            return -1;
        }

        return -1;
    }

    internal void OnSheetEnd(DocumentNode2 node)
    {
    }

    /// <summary>
    /// A style counts as complex when it has more than two semicolon-separated parts. It also
    /// counts when any part longer than two characters after trimming has a lowercased name before
    /// the colon that matches neither of two table keys. Null is not complex. For example,
    /// "a:1;b:2" has two parts, so it is complex unless both a and b are allowed names.
    /// </summary>
    private bool HasComplexStyle(string style)
    {
        if (style == null)
        {
            return false;
        }

        string[] array = style.Split(';');
        if (array.Length > 2)
        {
            return true;
        }

        string[] array2 = null;
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].Trim().Length > 2)
            {
                array2 = array[i].Split(':');
                if (!array2[0].ToLower().Equals(StringTable.GetString2(-231430631)) && !array2[0].ToLower().Equals(StringTable.GetString2(-231430419)))
                {
                    return true;
                }
            }
        }

        return false;
    }

    internal void ClearPendingStyle()
    {
        pendingStyle = null;
    }

    internal void OnNamedShape(DocumentNode2 node, string name)
    {
    }

    private void HandleStyleName(string name)
    {
    }

    /// <summary>
    /// Parses key/value pairs and dispatches on each lowercased key through a shared 39-entry
    /// lookup; keys missing from it are ignored. It updates fontWeight and maxSizes on this
    /// instance, writes at most one property to definition, and returns target as passed in.
    /// </summary>
    private Style ParseStyle(string style, Style target, StyleDefinition definition, bool skipSizes)
    {
        KeyValueParser parser = new KeyValueParser();
        parser.SetSource(style);
        List<PropertyEntry> list = parser.ParseAll();
        string firstValue = null;
        string secondValue = null;
        string explicitValue = null;
        string styleList = null;
        string thirdGroup = string.Empty;
        string firstGroup = string.Empty;
        string secondGroup = string.Empty;
        string fourthGroup = string.Empty;
        string key;
        foreach (PropertyEntry item in list)
        {
            if ((key = item.ppo().ToLower()) == null)
            {
                continue;
            }

            // Built on first use and kept in LookupTables.absm for every later call and instance.
            if (LookupTables.absm == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(39);
                dictionary.Add(StringTable.GetString2(-231468149), 0);
                dictionary.Add(StringTable.GetString2(-231468140), 1);
                dictionary.Add(StringTable.GetString2(-231468443), 2);
                dictionary.Add(StringTable.GetString2(-231468427), 3);
                dictionary.Add(StringTable.GetString2(-231468473), 4);
                dictionary.Add(StringTable.GetString2(-231449836), 5);
                dictionary.Add(StringTable.GetString2(-231449753), 6);
                dictionary.Add(StringTable.GetString2(-231468463), 7);
                dictionary.Add(StringTable.GetString2(-231468483), 8);
                dictionary.Add(StringTable.GetString2(-231468536), 9);
                dictionary.Add(StringTable.GetString2(-231468308), 10);
                dictionary.Add(StringTable.GetString2(-231430631), 11);
                dictionary.Add(StringTable.GetString2(-231468293), 12);
                dictionary.Add(StringTable.GetString2(-231468341), 13);
                dictionary.Add(StringTable.GetString2(-231468371), 14);
                dictionary.Add(StringTable.GetString2(-231468361), 15);
                dictionary.Add(StringTable.GetString2(-231468391), 16);
                dictionary.Add(StringTable.GetString2(-231468703), 17);
                dictionary.Add(StringTable.GetString2(-231468727), 18);
                dictionary.Add(StringTable.GetString2(-231468719), 19);
                dictionary.Add(StringTable.GetString2(-231468744), 20);
                dictionary.Add(StringTable.GetString2(-231468793), 21);
                dictionary.Add(StringTable.GetString2(-231468562), 22);
                dictionary.Add(StringTable.GetString2(-231468553), 23);
                dictionary.Add(StringTable.GetString2(-231468584), 24);
                dictionary.Add(StringTable.GetString2(-231468639), 25);
                dictionary.Add(StringTable.GetString2(-231468622), 26);
                dictionary.Add(StringTable.GetString2(-231468643), 27);
                dictionary.Add(StringTable.GetString2(-231468951), 28);
                dictionary.Add(StringTable.GetString2(-231468933), 29);
                dictionary.Add(StringTable.GetString2(-231468989), 30);
                dictionary.Add(StringTable.GetString2(-231468207), 31);
                dictionary.Add(StringTable.GetString2(-231469015), 32);
                dictionary.Add(StringTable.GetString2(-231469004), 33);
                dictionary.Add(StringTable.GetString2(-231469049), 34);
                dictionary.Add(StringTable.GetString2(-231469038), 35);
                dictionary.Add(StringTable.GetString2(-231467893), 36);
                dictionary.Add(StringTable.GetString2(-231468808), 37);
                dictionary.Add(StringTable.GetString2(-231468855), 38);
                LookupTables.absm = dictionary;
            }

            if (!LookupTables.absm.TryGetValue(key, out var value))
            {
                continue;
            }

            switch (value)
            {
                default:
                    continue;
                case 38:
                    continue;
                // Two table values map to weights 1 and 2; any other value resets the weight to 0.
                case 0:
                    if (item.ppp().Equals(StringTable.GetString2(-231468884)))
                    {
                        fontWeight = 1;
                    }
                    else if (item.ppp().Equals(StringTable.GetString2(-231468894)))
                    {
                        fontWeight = 2;
                    }
                    else
                    {
                        fontWeight = 0;
                    }

                    continue;
                // Keeps the value unless it equals the table sentinel; case 10 does the same for
                // the second value.
                case 1:
                    if (!(item.ppp() != StringTable.GetString2(-231468920)))
                    {
                        continue;
                    }

                    firstValue = item.ppp();
                    continue;
                case 3:
                    explicitValue = item.ppp();
                    continue;
                case 4:
                    item.ppp().ToLower();
                    continue;
                case 5:
                    item.ppp().ToLower();
                    continue;
                case 7:
                    item.ppp().ToLower();
                    continue;
                case 8:
                    item.ppp().ToLower();
                    continue;
                case 10:
                    if (!(item.ppp() != StringTable.GetString2(-231468920)))
                    {
                        continue;
                    }

                    secondValue = item.ppp();
                    continue;
                // Converts to points and truncates to int. A negative result, skipSizes or a
                // spanCount above 1 skip the entry. Otherwise maxSizes[lastIndex] keeps the
                // largest value: with a stored 12, a new 10 is ignored and a new 14 replaces it.
                case 11:
                case 12:
                    {
                        int num = (int)DiagramHelpers2.ParseLengthInPoints(-1024.0, item.ppp(), -1);
                        if (num < 0 || skipSizes)
                        {
                            continue;
                        }

                        object obj = maxSizes[lastIndex];
                        if (spanCount > 1)
                        {
                            continue;
                        }

                        if (obj == null)
                        {
                            maxSizes.Add(lastIndex, num);
                        }
                        else if ((int)obj < num)
                        {
                            maxSizes[lastIndex] = num;
                        }

                        continue;
                    }
                // Each of the four groups concatenates the trimmed values of its three keys, with
                // a table suffix after each value.
                case 13:
                case 14:
                case 15:
                    firstGroup = firstGroup + item.ppp().Trim() + StringTable.GetString2(-231421870);
                    continue;
                case 16:
                case 17:
                case 18:
                    secondGroup = secondGroup + item.ppp().Trim() + StringTable.GetString2(-231421870);
                    continue;
                case 19:
                case 20:
                case 21:
                    thirdGroup = thirdGroup + item.ppp().Trim() + StringTable.GetString2(-231421870);
                    continue;
                case 22:
                case 23:
                case 24:
                    fourthGroup = fourthGroup + item.ppp().Trim() + StringTable.GetString2(-231421870);
                    continue;
                case 32:
                    item.ppp();
                    continue;
                case 33:
                    item.ppp();
                    continue;
                case 34:
                    styleList = item.ppp().Trim();
                    styleList = DiagramHelpers2.SplitStyleList(styleList);
                    continue;
                case 37:
                    break;
            }

            item.ppp().Trim().ToLower();
        }

        // Only when no case-3 value was given does the first value, or else the second, have its
        // function body extracted. A non-null body is stored on definition under a table key, so
        // definition must be non-null here.
        if (firstValue != null || secondValue != null)
        {
            if (explicitValue == null)
            {
                string chosen = ((firstValue == null) ? secondValue : firstValue);
                string body = StyleResolver.ExtractFunctionBody(chosen);
                if (body != null)
                {
                    definition.SetProperty(StringTable.GetString2(-231468925), body);
                }
            }
        }

        return target;
    }

    internal void OnSheetStart()
    {
    }

    internal void OnPageStart(DocumentNode2 node)
    {
    }

    internal void OnPageEnd()
    {
    }

    /// <summary>
    /// Collects three attributes from the node; the first one also becomes the raw text. A target
    /// that IsNotDelimited accepts is turned into an insert path and folder under the loader's
    /// sourcePath or baseDirectory. The stream provider is then asked for a stream; when one comes
    /// back, a new page is added and the stream is registered against it.
    /// </summary>
    internal void LoadImageShape(DocumentNode2 node)
    {
        string target = null;
        string colorText = null;
        string kind = null;
        foreach (PropertyEntry item in node.attributes)
        {
            string text4;
            if ((text4 = item.ppo()) == null)
            {
                continue;
            }

            if (text4 == StringTable.GetString2(-231424251))
            {
                SetRawText(target = item.ppp());
                continue;
            }

            if (text4 == StringTable.GetString2(-231423706))
            {
                colorText = item.ppp();
                continue;
            }

            if (text4 == StringTable.GetString2(-231439739))
            {
                kind = item.ppp();
            }
        }

        if (target != null)
        {
            string pathToInsertFrom = string.Empty;
            string pageName = string.Empty;
            if (DiagramHelpers2.IsNotDelimited(target))
            {
                new NameHolder(target);
                string text5 = string.Empty;
                // The folder is everything before the last '/', or before the last '\\' when there
                // is no '/'; it stays empty when the target has neither.
                if (target.IndexOf('/') != -1 || target.IndexOf('\\') != -1)
                {
                    text5 = target.Substring(0, (target.LastIndexOf('/') == -1) ? target.LastIndexOf('\\') : target.LastIndexOf('/'));
                }

                if (loader.sourcePath != null)
                {
                    if (text5.Length == 0)
                    {
                        // With no folder in the target, the folder name is the source file name
                        // without its extension, plus a table suffix. For "C:/docs/plan.vsd", the
                        // last '/' is at 7 and the next '.' is at 12, so length is 12-7-1 = 4,
                        // giving "plan". Dots in directory names are ignored because the search
                        // starts after the slash.
                        int num = ((loader.sourcePath.LastIndexOf('/') == -1) ? loader.sourcePath.LastIndexOf('\\') : loader.sourcePath.LastIndexOf('/'));
                        int length = ((loader.sourcePath.IndexOf('.', num + 1) == -1) ? loader.sourcePath.Length : loader.sourcePath.IndexOf('.', num + 1)) - num - 1;
                        text5 = loader.sourcePath.Substring(num + 1, length) + StringTable.GetString2(-231469206);
                        pathToInsertFrom = System.IO.Path.GetDirectoryName(loader.sourcePath) + StringTable.GetString2(-231419428) + text5 + StringTable.GetString2(-231419428) + PathUtil.iht(target);
                    }
                    else
                    {
                        pathToInsertFrom = System.IO.Path.GetDirectoryName(loader.sourcePath) + StringTable.GetString2(-231419428) + PathUtil.iht(target);
                    }

                    // loader.min receives the folder path with a trailing separator in both
                    // branches above.
                    loader.min = System.IO.Path.GetDirectoryName(loader.sourcePath) + StringTable.GetString2(-231419428) + text5 + StringTable.GetString2(-231419428);
                }

                // A base directory overrides both the insert path and loader.min computed from
                // sourcePath.
                if (loader.baseDirectory != null)
                {
                    pathToInsertFrom = loader.baseDirectory + StringTable.GetString2(-231419428) + PathUtil.iht(target);
                    loader.min = loader.baseDirectory + text5 + StringTable.GetString2(-231419428);
                }

                StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
                streamProviderOptions.aftt = target;
                // A leading table marker is stripped only from the provider's copy of the target,
                // not from target itself.
                if (target.StartsWith(StringTable.GetString2(-231469185)))
                {
                    streamProviderOptions.aftt = streamProviderOptions.aftt.Substring(1);
                }

                streamProviderOptions.aftu = pathToInsertFrom;
                loader.GetStreamProvider().InitStream(streamProviderOptions);
                Stream stream = streamProviderOptions.aftw();
                // The page name drops the first character of the reader's string; a null or empty
                // string leaves the name empty.
                string text6 = loader.reader.xbk(true);
                if (text6 != null && text6.Length > 0)
                {
                    pageName = text6.Substring(1);
                }

                if (stream != null)
                {
                    Page page = new Page(diagram.Pages.aeoy());
                    page.Name = pageName;
                    page.NameU = pageName;
                    // ID is the page count before adding plus one.
                    page.ID = diagram.Pages.Count + 1;
                    diagram.Pages.Add(page);
                    // The key joins the page name and target with a backspace character, which
                    // ResolveTarget later splits on to recover the page name.
                    loader.streamsByPart.Add(pageName + '\b' + target, stream);
                }
            }
        }

        if (colorText != null && position > 0 && lastIndex > 0 && loader.InGroup() && kind != StringTable.GetString2(-231469200))
        {
            colorText.IndexOf(':');
        }

        _ = node.description;
        // hasText is set only here and cleared in EndParse.
        if (!parseState.IsEmpty())
        {
            hasText = true;
        }
    }

    /// <summary>
    /// The counter never drops below zero: an exit at level 0 is ignored.
    /// </summary>
    internal void AdjustNesting(bool enter)
    {
        if (enter)
        {
            nestingLevel++;
        }
        else if (nestingLevel > 0)
        {
            nestingLevel--;
        }
    }

    /// <summary>
    /// Two table values are returned unchanged. Otherwise the rewrites below apply in order, and
    /// the first one that returns decides the result.
    /// </summary>
    internal string ResolveTarget(string target)
    {
        if (target == StringTable.GetString2(-231469246) || target == StringTable.GetString2(-231446444))
        {
            return target;
        }

        // Only when the marker appears after the first character are four table substitutions
        // applied, in sequence.
        if (target.IndexOf(StringTable.GetString2(-231469227)) > 0)
        {
            target = target.Replace(StringTable.GetString2(-231469266), StringTable.GetString2(-231419428)).Replace(StringTable.GetString2(-231469278), StringTable.GetString2(-231449745)).Replace(StringTable.GetString2(-231469258), StringTable.GetString2(-231430862)).Replace(StringTable.GetString2(-231469302), StringTable.GetString2(-231469282));
        }

        // Drops the first three characters whenever the table marker occurs anywhere.
        if (target.IndexOf(StringTable.GetString2(-231469290)) > -1)
        {
            return target.Substring(3);
        }

        string[] array;
        string text = target.ToLower();
        // For a given prefix with a '#', keeps only the text after the last '/'. text still holds
        // the lowercased original, so the prefix tests below see the unshortened form.
        if (text.StartsWith(StringTable.GetString2(-231467852)) && target.IndexOf('#') > -1)
        {
            int num = target.LastIndexOf('/');
            if (num != -1)
            {
                target = target.Substring(num + 1);
            }
        }

        if (text.StartsWith(StringTable.GetString2(-231469080)) || text.StartsWith(StringTable.GetString2(-231469058)) || text.StartsWith(StringTable.GetString2(-231469107)))
        {
            return target;
        }

        // A target without '/' that ends a registered stream key resolves to that key's page name
        // plus a table suffix; the first match in enumeration order wins.
        if (loader.streamsByPart != null && loader.streamsByPart.Count > 0 && target.IndexOf('/') == -1)
        {
            foreach (string key in loader.streamsByPart.Keys)
            {
                if (key.EndsWith(target))
                {
                    return key.Split('\b')[0] + StringTable.GetString2(-231469120);
                }
            }
        }

        if (target.IndexOf('#') > -1)
        {
            if (target.StartsWith(StringTable.GetString2(-231446444)) || target.StartsWith(StringTable.GetString2(-231469094)))
            {
                // Splits at '!'. When the part before it equals a table value, the result is the
                // table prefix plus the part after the first '!'.
                string[] array2 = target.Split('!');
                if (array2.Length < 2)
                {
                    return target;
                }

                if (array2[0] == StringTable.GetString2(-231469138))
                {
                    return StringTable.GetString2(-231446444) + array2[1];
                }

                return target;
            }

            string[] array3 = target.Split('#');
            if (array3.Length < 2)
            {
                return target;
            }

            // A non-empty relationship entry for the text after the first '#' takes precedence.
            if (loader.relationships[array3[1]] != null && (string)loader.relationships[array3[1]] != string.Empty)
            {
                return (string)loader.relationships[array3[1]];
            }

            // Without any '!', the fragment is returned behind the table prefix.
            if (target.IndexOf('!') == -1 && array3[1].IndexOf('!') == -1)
            {
                return StringTable.GetString2(-231446444) + array3[1];
            }

            // These checks only choose between returning the target unchanged and falling through
            // to the suffix below. The stem before the first '.' must contain 't', and the
            // fragment must contain '!'.
            string[] array4 = array3[0].Split('.');
            array = array4[0].Split('t');
            if (array.Length < 2)
            {
                return target;
            }

            array = array3[1].Split('!');
            if (array.Length < 2)
            {
                return target;
            }
        }

        // Default result: the target with a table suffix appended.
        return target + StringTable.GetString2(-231469120);
    }

    internal void OnImagePath(string path)
    {
    }

    /// <summary>
    /// Places a picture shape from the node's source attribute on the current page, reading it from
    /// embedded base64 data, a rooted file path, or a path under the loader's base directory.
    /// </summary>
    internal void AddImageShape(DocumentNode2 node, DocumentNode2 styleNode)
    {
        if (GetCurrentPage() == null)
        {
            // After SetCurrentPage, GetRootDiagram returns the diagram tied to the new page, and
            // the page is added to that diagram's pages.
            SetCurrentPage(new Page(GetRootDiagram().Pages.aeoy()));
            GetCurrentPage().ID = 1;
            GetRootDiagram().Pages.Add(GetCurrentPage());
        }

        StyleDefinition style = styleResolver.GetStyleFor(styleNode);
        // -100000 is what ParseLengthInPoints receives when the style supplies no value.
        int num = -100000;
        int num2 = -100000;
        if (style != null)
        {
            if (style.Alignment != null)
            {
                num = (int)DiagramHelpers2.ParseLengthInPoints(-100000.0, style.Alignment, -1);
            }

            if (style.Color != null)
            {
                num2 = (int)DiagramHelpers2.ParseLengthInPoints(-100000.0, style.Color, -1);
            }
        }

        string text = node.group;
        string text2 = node.formula;
        if (text != null)
        {
            DiagramHelpers2.ParseLengthInPoints(num, text, -1);
        }

        if (text2 != null)
        {
            DiagramHelpers2.ParseLengthInPoints(num2, text2, -1);
        }

        string text3 = null;
        string text4 = null;
        PendingItem pendingItem = null;
        foreach (PropertyEntry item in node.attributes)
        {
            string text5;
            if ((text5 = item.ppo()) == null)
            {
                continue;
            }

            if (text5 == StringTable.GetString2(-231469149))
            {
                text3 = item.ppp();
            }
            else if (text5 == StringTable.GetString2(-231469134))
            {
                text4 = item.ppp();
            }
            else if (text5 == StringTable.GetString2(-231423706))
            {
                item.ppp();
            }
        }

        // No source attribute, or one starting with a table prefix, means nothing is added.
        if (text4 == null || text4.StartsWith(StringTable.GetString2(-231469180)))
        {
            return;
        }

        // Backslashes become '/' only for sources with the given prefix that contain one.
        if (text4.StartsWith(StringTable.GetString2(-231467852)) && text4.IndexOf('\\') > -1)
        {
            text4 = text4.Replace('\\', '/');
        }

        pendingItem = null;
        // Images are placed only when the first attribute is absent and the node's zbm does not
        // yield a ptm result.
        if (text3 == null)
        {
            if (node.zbm != null)
            {
                if (pendingItem == null)
                {
                    pendingItem = new PendingItem();
                }

                pendingItem.ptl(node.zbm, -100000);
            }

            if (pendingItem != null && pendingItem.ptm() != null)
            {
                return;
            }

            if (DiagramHelpers2.IsFormulaText(text4))
            {
                // Decodes the text after the first comma; without a comma, IndexOf gives -1 and
                // the whole string is decoded. Invalid base64 throws FormatException.
                byte[] buffer = Convert.FromBase64String(text4.Substring(text4.IndexOf(',') + 1));
                MemoryStream memoryStream = new MemoryStream(buffer);
                try
                {
                    ShapeBounds bounds = ImageFormatDetector.GetImageInfo(buffer);
                    // Placed at the origin with the scaled size divided by 72, so a scaled 144 by
                    // 72 becomes 2 by 1.
                    GetCurrentPage().AddShape(0.0, 0.0, bounds.GetScaledWidth() / 72.0, bounds.GetScaledHeight() / 72.0, memoryStream);
                }
                finally
                {
                    ((IDisposable)memoryStream).Dispose();
                }
            }
            else if (System.IO.Path.IsPathRooted(text4))
            {
                // A rooted path that does not exist adds nothing.
                if (!System.IO.File.Exists(text4))
                {
                    return;
                }

                byte[] rootedImageData = FileReader.ovg(text4);
                ShapeBounds rootedBounds = ImageFormatDetector.GetImageInfo(rootedImageData);
                using (MemoryStream rootedImageStream = new MemoryStream(rootedImageData))
                {
                    GetCurrentPage().AddShape(0.0, 0.0, rootedBounds.GetScaledWidth() / 72.0, rootedBounds.GetScaledHeight() / 72.0, rootedImageStream);
                }
            }
            else
            {
                // The base directory is normalized to '/' and given a trailing separator unless it
                // already ends in one of two table values. With no base directory, the source is
                // used as given.
                string text6 = loader.GetBaseDirectory();
                if (text6 != null)
                {
                    text6 = text6.Replace('\\', '/');
                }

                if (text6 != null && !text6.EndsWith(StringTable.GetString2(-231419428)) && !text6.EndsWith(StringTable.GetString2(-231469155)))
                {
                    text6 += StringTable.GetString2(-231419428);
                }

                if (text6 == null)
                {
                    text6 = string.Empty;
                }

                string text7 = text6 + text4;
                // A missing file adds nothing.
                if (System.IO.File.Exists(text7))
                {
                    byte[] imageStreamData = FileReader.ovg(text7);
                    ShapeBounds imageBounds = ImageFormatDetector.GetImageInfo(imageStreamData);
                    using (MemoryStream encodedImageStream = new MemoryStream(imageStreamData))
                    {
                        GetCurrentPage().AddShape(0.0, 0.0, imageBounds.GetScaledWidth() / 72.0, imageBounds.GetScaledHeight() / 72.0, encodedImageStream);
                    }
                }
            }
        }
    }

    internal void OnMasterShape(DocumentNode2 node)
    {
        _ = node.zbm;
    }

    /// <summary>
    /// Parses the style into pairs, then calls loader.HeaderWritten after the loop whatever the
    /// pairs contain.
    /// </summary>
    private void ApplyInlineStyle(string style, Style target, DocumentNode2 node)
    {
        KeyValueParser parser = new KeyValueParser();
        parser.SetSource(style);
        List<PropertyEntry> list = parser.ParseAll();
        foreach (PropertyEntry item in list)
        {
            string text;
            if ((text = item.ppo().ToLower()) == null)
            {
                continue;
            }

            if (text == StringTable.GetString2(-231469163))
            {
                item.ppp().ToLower();
                continue;
            }

            if (text == StringTable.GetString2(-231468808) || text == StringTable.GetString2(-231469038) || text == StringTable.GetString2(-231449836))
            {
            }
        }

        loader.HeaderWritten();
    }

    internal void OnStringShape(DocumentNode2 node, string text)
    {
        _ = node.zbm;
    }

    internal void OnGroupStart()
    {
    }

    internal void OnTextEnd()
    {
    }

    /// <summary>
    /// AppendNewline runs on every call; the flag is stored only when it returns true.
    /// </summary>
    internal void SetSuppressed(bool value)
    {
        if (parseState.AppendNewline())
        {
            suppressed = value;
        }
    }

    internal void ResetFlags()
    {
        isReady = false;
        lastStyle = null;
    }

    internal void OnBlockStart()
    {
    }

    private void FlushBlock()
    {
    }

    internal void MarkTextEnd()
    {
        parseState.ClearBuffer();
    }

    internal bool HasMore()
    {
        return !parseState.IsEmpty();
    }

    /// <summary>
    /// Removes leading whitespace from each line while keeping the '\n' separators; trailing
    /// whitespace stays. For example, " a\n  b " becomes "a\nb ". Split returns at least one
    /// element, so the final append works even for empty input.
    /// </summary>
    private string TrimLineStarts(string text)
    {
        string[] array = text.Split('\n');
        int num = array.Length;
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < num - 1; i++)
        {
            stringBuilder.Append(array[i].TrimStart());
            stringBuilder.Append('\n');
        }

        stringBuilder.Append(array[num - 1].TrimStart());
        return stringBuilder.ToString();
    }

    internal void OnText(string text)
    {
    }

    internal void OnTextBreak()
    {
    }

    internal void OnRowEnd()
    {
    }

    internal bool IsFinished()
    {
        return parseState.IsWellFormed();
    }

    internal void CommitPending()
    {
    }

    internal void SetDirty(bool value)
    {
        dirty = value;
    }

    internal void SetTitle(StringBuilder title)
    {
        string value = title.ToString();
        DocumentProperties documentProps = diagram.DocumentProps;
        // Any exception raised while setting the title is caught and ignored.
        try
        {
            documentProps.Title = value;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Once spans are closed (spanDepth 0), advances lastIndex by spanCount - 1 and clears the
    /// count. For example, lastIndex 4 with spanCount 3 becomes 6, while a spanCount of 1 leaves it
    /// at 4.
    /// </summary>
    internal void ApplyPendingOffset()
    {
        if (spanCount > 0 && spanDepth == 0)
        {
            lastIndex = lastIndex + spanCount - 1;
            spanCount = 0;
        }
    }

    private void ResetOffset()
    {
    }

    /// <summary>
    /// Resets the text buffer and hasText together, so HasMore and later text checks start from
    /// empty.
    /// </summary>
    internal void EndParse()
    {
        parseState.Reset();
        hasText = false;
    }

    internal int GetState()
    {
        return parseState.GetParagraphCount();
    }

    internal void ClearShapes()
    {
        pendingShapes.Clear();
    }

    internal bool IsBusy()
    {
        return busy;
    }

    internal void SetBusy(bool value)
    {
        busy = value;
    }

    internal void OnSheetName(string name)
    {
    }

    internal Page GetCurrentPage()
    {
        return currentPage;
    }

    /// <summary>
    /// Also replaces diagram with the page's aeou() result, or null for a null page; GetDiagram and
    /// GetRootDiagram both return that field.
    /// </summary>
    internal void SetCurrentPage(Page page)
    {
        currentPage = page;
        diagram = ((currentPage == null) ? null : currentPage.aeou());
    }

    internal Aspose.Diagram.Diagram GetDiagram()
    {
        return diagram;
    }

    internal void SetDiagram(Aspose.Diagram.Diagram value)
    {
        diagram = value;
    }

    internal PageCollection GetPages()
    {
        return pages;
    }

    internal Aspose.Diagram.Diagram GetRootDiagram()
    {
        return diagram;
    }

    internal Hashtable GetIdTable()
    {
        return idTable;
    }

    internal Hashtable GetStyleTable()
    {
        return styleTable;
    }

    /// <summary>
    /// The pairing is crossed: this table becomes the resolver's nameIndexes, while SetNameTable
    /// feeds its styleMap.
    /// </summary>
    internal void SetStyleTable(Hashtable table)
    {
        styleTable = table;
        styleResolver.nameIndexes = table;
    }

    internal Hashtable GetNameTable()
    {
        return nameTable;
    }

    internal void SetNameTable(Hashtable table)
    {
        nameTable = table;
        styleResolver.styleMap = table;
    }

    internal int GetFontWeight()
    {
        return fontWeight;
    }

    internal void SetFontWeight(int value)
    {
        fontWeight = value;
    }

    internal void OnShapeBegin(DocumentNode2 node)
    {
    }

    internal void OnIndex(int index)
    {
    }

    internal void OnFinish()
    {
    }
}
