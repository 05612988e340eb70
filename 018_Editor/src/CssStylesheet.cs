/*
 * Holds a parsed style sheet in three parts: an optional encoding that represents the charset
 * rule, a list of other rules, and a collection of style blocks keyed by their selector. The
 * ICollection methods sort each incoming Element2 by type into one of these parts, and Count,
 * CopyTo, enumeration and serialization all walk them in the same order: charset, then rules, then
 * blocks. No CharsetRule object is stored; one is built from the encoding each time it is read
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.HtmlCss.Resources.Textual;

/// <summary>
/// Represents a style sheet: an optional charset, a list of rules and a collection of style blocks.
/// </summary>
internal sealed class CssStylesheet : IStringSerializable, ICollection<Element2>
{
    /// <summary>
    /// Must be non-blank, which the constructor checks; it is used in error messages and as the
    /// name of the CssText result.
    /// </summary>
    private readonly string sourceName;

    /// <summary>
    /// Null means the sheet has no charset rule; Count, CopyTo, Contains and SerializeTo all test
    /// it before counting or writing one.
    /// </summary>
    private Encoding encoding;

    private readonly List<CssItem> rules;
    /// <summary>
    /// Keyed by each block's selector source, so two blocks with the same selector cannot both be
    /// stored.
    /// </summary>
    private readonly OrderedItemCollection blocks;

    /// <summary>
    /// Initializes a new instance of the <see cref="CssStylesheet"/> class.
    /// </summary>
    /// <param name="sourceName">Name of the style sheet source.</param>
    public CssStylesheet(string sourceName)
    {
        if (StringHelpers.IsBlank(sourceName))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069056255)), StringResolver.Resolve(-1069056218));
        }

        this.sourceName = sourceName;

        blocks = new OrderedItemCollection();
        rules = new List<CssItem>();
    }

    /// <summary>
    /// Gets the name of the style sheet source.
    /// </summary>
    public string GetSourceName()
    {
        return sourceName;
    }

    /// <summary>
    /// Gets the collection of the style blocks.
    /// </summary>
    public OrderedItemCollection GetBlocks()
    {
        return blocks;
    }

    /// <summary>
    /// Gets the list of the rules.
    /// </summary>
    public List<CssItem> GetRules()
    {
        return rules;
    }

    /// <summary>
    /// Gets the encoding of the style sheet.
    /// </summary>
    public Encoding GetEncoding()
    {
        return encoding;
    }

    /// <summary>
    /// Sets the encoding of the style sheet.
    /// </summary>
    /// <param name="encoding">Text encoding.</param>
    public void SetEncoding(Encoding encoding)
    {
        this.encoding = encoding;
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    public StyleBlock this[string selector, bool throwIfNotFound]
    {
        get
        {
            // The selector text is parsed into a SelectorGroup before lookup, and the parsed group
            // is what the block collection is searched with.
            if (StringHelpers.IsBlank(selector))
            {
                throw new ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069056205)), StringResolver.Resolve(-1069056315));
            }

            SelectorGroup group = SelectorParser.Parse(selector);
            return GetDeclaration(group, throwIfNotFound);
        }
    }

    public StyleBlock GetDeclaration(ISelector selector, bool throwIfNotFound)
    {
        return blocks.TryGetByKey(selector, throwIfNotFound);
    }

    /// <summary>
    /// Charset is answered from the encoding with a freshly built CharsetRule; for other kinds, the
    /// first rule of that kind in list order is returned, and a missing kind either throws or gives
    /// null, as the flag asks.
    /// </summary>
    public CssItem GetRule(CssRuleKind kind, bool throwIfNotFound)
    {
        if (kind == CssRuleKind.Charset)
        {
            if (encoding == null)
            {
                if (throwIfNotFound)
                {
                    throw new KeyNotFoundException(StringResolver.Resolve(-1069056302));
                }

                return null;
            }

            return new CharsetRule(encoding);
        }

        foreach (CssItem rule in rules)
        {
            if (rule.GetRuleKind() == kind)
            {
                return rule;
            }
        }

        if (throwIfNotFound)
        {
            throw new KeyNotFoundException(string.Format(StringResolver.Resolve(-1069056267), kind));
        }

        return null;
    }

    public int Count
    {
        get
        {
            int cnt;
            // For example, a set encoding, 2 rules and 3 blocks give 1 + 2 + 3 = 6.
            if (encoding == null)
            {
                cnt = 0;
            }
            else
            {
                cnt = 1;
            }

            return cnt + rules.Count + blocks.Count();
        }
    }

    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Returns false instead of throwing for null and for duplicates; only an Element2 that is
    /// neither a CssItem nor a StyleBlock throws.
    /// </summary>
    public bool TryAddItem(Element2 item)
    {
        if (item == null)
        {
            return false;
        }

        CssItem rule = item as CssItem;
        if (rule != null)
        {
            // A charset only fills an empty encoding slot; a second charset is refused even when
            // its encoding matches the first.
            CharsetRule? charset = rule as CharsetRule?;
            if (charset.HasValue)
            {
                if (encoding == null)
                {
                    encoding = charset.Value.GetEncoding();
                    return true;
                }

                return false;
            }

            // A rule counts as a duplicate only when the kind matches and Equals returns true, so
            // two different rules of the same kind can both be kept.
            foreach (CssItem existing in rules)
            {
                if (existing.GetRuleKind() == rule.GetRuleKind() && existing.Equals(rule))
                {
                    return false;
                }
            }

            rules.Add(rule);
            return true;
        }

        StyleBlock block = item as StyleBlock;
        if (block != null)
        {
            // Blocks are deduplicated by selector alone; the new block's declarations are not
            // looked at here.
            if (blocks.Contains(block.GetSource()))
            {
                return false;
            }

            blocks.Add(block);
            return true;
        }

        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069056329), item.GetType().FullName));
    }

    public void Add(Element2 item)
    {
        if (item == null)
        {
            return;
        }

        // Add delegates to TryAddItem and only turns a refusal into an exception; a null item is
        // ignored without error.
        if (TryAddItem(item))
        {
            return;
        }

        CssItem rule = item as CssItem;
        if (rule != null)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069056505), rule.GetRuleKind(), rule.GetRuleKind(), sourceName), StringResolver.Resolve(-1069059594));
        }

        StyleBlock block = item as StyleBlock;
        if (block != null)
        {
            // A block whose selector text equals one specific resolved string is merged into the
            // existing block with that selector instead of being refused; GetDeclaration can use
            // throwIfNotFound true because TryAddItem has just found that key present.
            if (block.GetSource().ToString() == StringResolver.Resolve(-1069059709))
            {
                GetDeclaration(block.GetSource(), true).GetContents().Merge(block.GetContents(), true);
                return;
            }

            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069059683), block.GetContents().Count, sourceName, block.GetSource().ToString()), StringResolver.Resolve(-1069059789));
        }

        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069056329), item.GetType().FullName));
    }

    /// <summary>
    /// Unlike TryAddItem, an existing block with the same selector is compared: equal contents give
    /// false, while a different declaration count or unequal contents throw. A null block throws
    /// instead of returning false.
    /// </summary>
    public bool TryAddBlock(StyleBlock block)
    {
        if (block == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069059896));
        }

        if (!blocks.Contains(block.GetSource()))
        {
            blocks.Add(block);
            return true;
        }

        // Contains has just reported the key as present, so a null here means the two lookups
        // disagree, and that is reported by throwing.
        StyleBlock existing = blocks.TryGetByKey(block.GetSource(), false);
        if (existing == null)
        {
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069059899), block.GetSource().ToString()));
        }

        // The count check runs first so its message can report both sizes; Equals is reached only
        // when the sizes match.
        if (block.GetContents().Count != existing.GetContents().Count)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069059931), block.GetContents().Count, sourceName, block.GetSource().ToString(), existing.GetContents().Count), StringResolver.Resolve(-1069059079));
        }

        if (!block.GetContents().Equals(existing.GetContents()))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069059082), block.GetContents().Count, sourceName, block.GetSource().ToString()), StringResolver.Resolve(-1069059356));
        }

        return false;
    }

    /// <summary>
    /// Removing a charset clears the encoding whatever encoding the given rule carries; other rules
    /// are matched with Equals, and only the first match is removed.
    /// </summary>
    public bool Remove(Element2 item)
    {
        if (item == null)
        {
            return false;
        }

        CssItem rule = item as CssItem;
        if (rule != null)
        {
            CharsetRule? charset = rule as CharsetRule?;
            if (charset.HasValue)
            {
                if (encoding == null)
                {
                    return false;
                }

                encoding = null;
                return true;
            }

            for (int i = 0; i < rules.Count; i++)
            {
                if (rules[i].Equals(rule))
                {
                    rules.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        StyleBlock block = item as StyleBlock;
        if (block != null)
        {
            // Blocks are removed by selector, so a stored block with the same selector goes even
            // if its declarations differ.
            return blocks.Remove(block.GetSource());
        }

        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069056329), item.GetType().FullName));
    }

    public void Clear()
    {
        encoding = null;
        rules.Clear();
        blocks.Clear();
    }

    /// <summary>
    /// Writes in enumeration order: charset, rules, blocks. For example, an array of length 10 with
    /// arrayIndex 7 and Count 4 fails the room check, since only 3 slots remain; an arrayIndex
    /// equal to the array length is rejected even when the sheet is empty.
    /// </summary>
    public void CopyTo(Element2[] array, int arrayIndex)
    {
        if (array == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069059343));
        }

        if (arrayIndex < 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069059442), arrayIndex, StringResolver.Resolve(-1069059429));
        }

        if (arrayIndex >= array.Length)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069059404), arrayIndex, string.Format(StringResolver.Resolve(-1069059519), arrayIndex, array.Length));
        }

        if (Count > array.Length - arrayIndex)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069059541), Count, array.Length, arrayIndex), StringResolver.Resolve(-1069058723));
        }

        if (array.Rank > 1)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069058710), array.Rank), StringResolver.Resolve(-1069058777));
        }

        int index = arrayIndex;
        if (encoding != null)
        {
            // index++ advances the write slot after each element, so the rules follow the charset
            // with no gap.
            array[index++] = new CharsetRule(encoding);
        }

        foreach (CssItem rule in rules)
        {
            array[index++] = rule;
        }

        foreach (StyleBlock block in blocks)
        {
            array[index++] = block;
        }
    }

    /// <summary>
    /// Null throws here, while Remove and TryAddItem return false for null. Charset membership
    /// compares code pages, so two Encoding objects with the same code page count as the same
    /// charset.
    /// </summary>
    public bool Contains(Element2 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069058756));
        }

        CssItem rule = item as CssItem;
        if (rule != null)
        {
            CharsetRule? charset = rule as CharsetRule?;
            if (charset.HasValue)
            {
                if (encoding != null)
                {
                    return encoding.CodePage == charset.Value.GetEncoding().CodePage;
                }

                return false;
            }

            foreach (CssItem existing in rules)
            {
                if (existing.Equals(rule))
                {
                    return true;
                }
            }

            return false;
        }

        StyleBlock block = item as StyleBlock;
        if (block != null)
        {
            return blocks.Contains(block.GetSource());
        }

        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069056329), item.GetType().FullName));
    }

    public bool HasBlock(string selector)
    {
        if (StringHelpers.IsBlank(selector))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069056205)), StringResolver.Resolve(-1069058871));
        }

        SelectorGroup group = SelectorParser.Parse(selector);
        // As in the indexer, the text is parsed first and the parsed group is the key that is
        // looked up.
        return blocks.Contains(group);
    }

    public bool HasRule(CssRuleKind kind)
    {
        // Values outside the enum, such as a cast integer, are rejected before any lookup.
        if (!Enum.IsDefined(kind.GetType(), kind))
        {
            throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069073420), (int)kind, kind.GetType());
        }

        if (kind == CssRuleKind.Charset)
        {
            return encoding != null;
        }

        foreach (CssItem rule in rules)
        {
            if (rule.GetRuleKind() == kind)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Borrows a pooled StringBuilder, writes into it through SerializeTo, and hands the builder
    /// back to the pool, whose Release call supplies the returned text.
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        StringBuilder builder = StringBuilderPool.Acquire();
        using (StringWriter writer = new StringWriter(builder))
        {
            SerializeTo(options, writer);
        }
        return StringBuilderPool.Release(builder);
    }

    /// <summary>
    /// Output layout: the charset first if present, then every rule followed by a line break, then
    /// the blocks with a line break between them and none after the last.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        if (encoding != null)
        {
            new CharsetRule(encoding).SerializeTo(options, writer);
        }

        // With no rules and no blocks, only the charset, if any, is written.
        if (rules.Count == 0 && blocks.Count() == 0)
        {
            return;
        }

        if (rules.Count == 0)
        {
            // Blocks are read at indexes 1 through Count - 1, each followed by a line break, and
            // the entry at index -1 is written last with no line break after it.
            for (int i = 1; i <= blocks.Count() - 1; i++)
            {
                blocks[i].SerializeTo(options, writer);
                writer.WriteLine();
            }
            blocks[-1].SerializeTo(options, writer);
            return;
        }

        if (blocks.Count() == 0)
        {
            // With only rules present, the last rule gets no trailing line break.
            for (int i = 0; i < rules.Count - 1; i++)
            {
                ((IStringSerializable)rules[i]).SerializeTo(options, writer);
                writer.WriteLine();
            }
            ((IStringSerializable)rules[rules.Count - 1]).SerializeTo(options, writer);
            return;
        }

        // When both parts exist, every rule, the last included, is followed by a line break, so
        // the first block starts on its own line.
        for (int i = 0; i < rules.Count; i++)
        {
            ((IStringSerializable)rules[i]).SerializeTo(options, writer);
            writer.WriteLine();
        }

        for (int i = 1; i <= blocks.Count() - 1; i++)
        {
            blocks[i].SerializeTo(options, writer);
            writer.WriteLine();
        }
        blocks[-1].SerializeTo(options, writer);
    }

    public CssText ToCssText(ISerializationOptions options)
    {
        string text = Serialize(options);
        // UTF-8 is used when no charset was set.
        return new CssText(GetSourceName(), text, encoding == null ? Encoding.UTF8 : encoding);
    }

    public IEnumerator<Element2> GetEnumerator()
    {
        return new StylesheetEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Walks the sheet through counters rather than a snapshot: position counts the elements handed
    /// out so far and is compared with the live Count, ruleIndex marks the last rule returned, and
    /// blockIndex the last block index used. For example, with a charset, one rule and two blocks
    /// (Count 4), successive calls return the charset, rules[0], blocks[1], blocks[2], then false.
    /// </summary>
    private sealed class StylesheetEnumerator : IEnumerator<Element2>, IAuxDisposable
    {
        private CssStylesheet stylesheet;
        private int ruleIndex;
        private int blockIndex;
        private Element2 current;
        private bool isDisposed;
        private int position;

        internal StylesheetEnumerator(CssStylesheet stylesheet)
        {
            this.stylesheet = stylesheet;
            ruleIndex = -1;
            blockIndex = 0;
            current = null;
            isDisposed = false;
            position = 0;
        }

        public bool MoveNext()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(StringResolver.Resolve(-1069056939));

            // Once position reaches the sheet's current Count the walk ends; if items were removed
            // so that Count falls below position, the next call throws instead.
            if (position == stylesheet.Count)
            {
                current = null;
                return false;
            }

            if (position > stylesheet.Count)
                throw new InvalidOperationException(StringResolver.Resolve(-1069056897));

            // The first call picks the first non-empty part; position is raised before choosing,
            // so it already counts the element about to be returned.
            if (position == 0)
            {
                if (stylesheet.Count == 0)
                    return false;

                position++;

                if (stylesheet.encoding != null)
                {
                    current = new CharsetRule(stylesheet.encoding);
                    return true;
                }

                if (stylesheet.rules.Count > 0)
                {
                    ruleIndex = 0;
                    current = stylesheet.rules[ruleIndex];
                    return true;
                }

                if (stylesheet.blocks.Count() > 0)
                {
                    // Block indexes used by the enumerator start at 1, matching the lowest index
                    // SerializeTo reads in its block loop.
                    blockIndex = 1;
                    current = stylesheet.blocks[blockIndex];
                    return true;
                }

                throw new InvalidOperationException(StringResolver.Resolve(-1069056054));
            }

            position++;

            // ruleIndex starts at -1, so after a charset the first rule returned is rules[0], and
            // rules run out before any block is read.
            if (stylesheet.rules.Count > 0 && ruleIndex < stylesheet.rules.Count - 1)
            {
                current = stylesheet.rules[++ruleIndex];
                return true;
            }

            // blockIndex is pre-incremented, so with 2 blocks the walk reads blocks[1] and then
            // blocks[2], after which position equals Count.
            if (stylesheet.blocks.Count() > 0 && blockIndex <= stylesheet.blocks.Count() - 1)
            {
                current = stylesheet.blocks[++blockIndex];
                return true;
            }

            throw new InvalidOperationException(StringResolver.Resolve(-1069056012));
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(StringResolver.Resolve(-1069056939));

            // Restores the same starting values the constructor sets, so the next MoveNext begins
            // again with the first part.
            ruleIndex = -1;
            blockIndex = 0;
            current = null;
            position = 0;
        }

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        public Element2 Current
        {
            get
            {
                if (IsDisposed)
                    throw new ObjectDisposedException(StringResolver.Resolve(-1069056939));
                return current;
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        /// <summary>
        /// Drops references to the sheet and the current element, raises Disposed, and only then
        /// marks itself disposed, so handlers still see IsDisposed as false; a second call does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed)
                return;
            current = null;
            stylesheet = null;
            EventHandler handler = Disposed;
            if (handler != null)
                handler(this, EventArgs.Empty);
            isDisposed = true;
        }

        public event EventHandler Disposed;
    }
}
