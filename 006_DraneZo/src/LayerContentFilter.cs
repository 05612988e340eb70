/*
 * Walks a page's content-stream operators and tracks nested marked-content sections, which BDC
 * opens and EMC closes, on a stack of ids. For each operator it decides whether that operator
 * belongs to one layer's content. In the default mode, operators inside sections whose id matches
 * the layer are collected into the layer's operator list (hioa()); in exclude mode this rule is
 * inverted. For content that is not kept, graphics-state settings, save/restore, end-path and
 * clipping paths are still copied, so the collected operators render under the same state.
 * Sections opened inside a matching section are tracked separately so that they count as matching
 * too. Other entry points strip marked-content markers in place or regex-rewrite the raw content
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Processes PDF operators within marked content sections to delete marked content
/// and optionally its graphics elements.
/// </summary>
internal sealed class LayerContentFilter
{
    private readonly Page page;
    /// <summary>
    /// Path-construction operators seen in content that is not kept. They are held until a clip
    /// operator copies them or a painting operator discards them. The field is null when nothing is
    /// pending.
    /// </summary>
    private List<Operator> cachedOperators;
    private readonly Layer layer;
    /// <summary>
    /// Ids of the currently open marked-content sections, innermost on top. A BDC with neither
    /// identifier pushes an empty string, so every EMC still has an entry to pop.
    /// </summary>
    private readonly Stack<string> markedContentIds;
    /// <summary>
    /// Ids of sections opened while already inside matching content. IsInsideNestedDeletedContent
    /// uses them to treat those sections as matching even though their id differs from the layer's.
    /// Duplicates can be added; Remove drops one occurrence per close.
    /// </summary>
    private readonly List<string> nestedMarkedContentIds;
    /// <summary>
    /// The number of matching sections still to be closed before ProcessOperators stops early.
    /// Reaching exactly 0 also triggers BalanceGraphicsState. A negative value never reaches 0 by
    /// decrementing, so processing then runs to the end of the stream.
    /// </summary>
    private int remainingLayerSections;
    /// <summary>
    /// When true, ShouldKeepOperator is inverted, and BDC and EMC markers are judged like any other
    /// operator instead of being skipped.
    /// </summary>
    private bool excludeLayer;

    public LayerContentFilter(Page page)
    {
        this.markedContentIds = new Stack<string>();
        this.nestedMarkedContentIds = new List<string>();
        this.page = page;
    }

    /// <summary>
    /// Takes the page from the layer and uses hins() as the number of matching sections to close
    /// before stopping.
    /// </summary>
    internal LayerContentFilter(Layer layer)
    {
        this.markedContentIds = new Stack<string>();
        this.nestedMarkedContentIds = new List<string>();
        this.layer = layer;
        this.page = layer.hiny();
        this.remainingLayerSections = layer.hins();
    }

    #region Internal Methods

    internal void ProcessPage()
    {
        this.ProcessOperators(this.page.Contents);
    }

    /// <summary>
    /// Sets the counter to -1, so decrements go to -2, -3 and so on. The early stop and the final
    /// save/restore balancing therefore never happen, and the whole stream is scanned.
    /// </summary>
    internal void ProcessLayerWithFilter()
    {
        this.excludeLayer = true;
        this.remainingLayerSections = -1;
        this.ProcessOperators(this.page.Contents);
    }

    internal void RemoveHiddenOptionalContent()
    {
        this.RemoveMarkedContent(this.page.Contents);
    }

    internal void ReplaceContentText(string uniqueIdentifierString)
    {
        // Decodes with code page 28591 (ISO-8859-1), which maps each byte to one char and back.
        // Bytes outside the pattern's matches therefore survive the round trip unchanged.
        byte[] originalBytes = GetContentBytes(this.page);
        string str = DraneZo.Text.RegexManager.ReplaceMatches(System.Text.Encoding.GetEncoding(28591).GetString(originalBytes), StringDecoder2.GetString(1580926945), this.FormatReplacement(uniqueIdentifierString));
        byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(str);
        this.page.Contents.hjmc(bytes);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Inserts arg into the decoded format string; the result is used as the regex replacement
    /// text.
    /// </summary>
    private string FormatReplacement(string arg) => string.Format(StringDecoder2.GetString(1580926860), arg);

    /// <summary>
    /// Uses 1-based indexes and removes only BDC and EMC operators; the operators between them
    /// stay. A BDC is pushed before the check, so the layer's own opening marker counts as inside
    /// and is removed. An EMC is checked before popping, so its matching close is removed too.
    /// After each removal i is decremented, so the operator that shifted into slot i is not
    /// skipped.
    /// </summary>
    private void RemoveMarkedContent(OperatorCollection nextOperators)
    {
        for (int i = 1; i <= nextOperators.Count; i++)
        {
            Operator op = nextOperators.__n6e9854708c77523466ad068a(i);
            if (op is BDC)
            {
                this.PushMarkedContent(op);
                if (this.IsInsideDeletedContent())
                {
                    nextOperators.Remove(op);
                    i--;
                }
            }

            if (!(op is EMC))
                continue;
            if (this.IsInsideDeletedContent())
            {
                nextOperators.Remove(op);
                i--;
            }

            this.PopMarkedContent();
        }
    }

    private void ProcessOperators(OperatorCollection nextOperators)
    {
        // The count is read once at the start. Do operators go to ProcessXObject and never pop a
        // section or stop the loop. For other operators the BDC is pushed before ProcessOperator
        // and the EMC is popped after it, so in exclude mode both markers of a matching section
        // are judged as inside it. For example, a counter of 2 stops the loop at the EMC that
        // closes the second matching section.
        for (int count = nextOperators.Count, index = 1; index <= count; ++index)
        {
            Operator op = nextOperators.__n6e9854708c77523466ad068a(index).hjky();
            if (op != null)
            {
                if (op is BDC)
                    this.PushMarkedContent(op);
                if (op is Do)
                    ProcessXObject(op);
                else
                {
                    this.ProcessOperator(op, index);
                    if (op is EMC)
                        this.PopMarkedContent();
                    if (this.remainingLayerSections == 0)
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Appends the clip operator to the pending path and copies the whole sequence, for example m,
    /// l, l, h, W, into the layer list. With nothing pending, the clip itself is not copied.
    /// </summary>
    private void FlushCachedOperators(Operator op)
    {
        if (this.cachedOperators == null)
            return;
        this.cachedOperators.Add(op);
        foreach (Operator operator1 in this.cachedOperators)
        {
            Operator current = operator1;
            this.layer.hioa().Add(current);
        }
        this.cachedOperators = null;
    }

    /// <summary>
    /// The default mode keeps operators inside matching content; exclude mode keeps operators
    /// outside it.
    /// </summary>
    private bool ShouldKeepOperator()
    {
        if (this.excludeLayer)
            return !this.IsInsideDeletedContent();
        return this.IsInsideDeletedContent();
    }

    /// <summary>
    /// Outside exclude mode, BDC and EMC are never copied, so the collected list holds a section's
    /// content without its markers.
    /// </summary>
    private bool IsMarkedContentBoundary(Operator op)
    {
        if (this.excludeLayer)
            return false;
        if (!(op is BDC))
            return op is EMC;
        return true;
    }

    /// <summary>
    /// Does nothing when there is no layer. Kept operators are appended, with state-setting ones
    /// routed through TryAddGraphicsStateOperator. Operators that are not kept are dropped, except
    /// state settings, q, Q, n and clipping paths. A path started by m is cached through its
    /// construction operators. A painting operator such as f or S then discards the path, while a
    /// clip that is not followed by painting copies it.
    /// </summary>
    private void ProcessOperator(Operator operation, int index)
    {
        if (this.layer == null)
            return;
        if (this.IsMarkedContentBoundary(operation))
            return;
        if (this.ShouldKeepOperator())
        {
            if (this.TryAddGraphicsStateOperator(operation))
                return;
            this.layer.hioa().Add(operation);
        }
        else
        {
            if (this.TryAddGraphicsStateOperator(operation))
                return;
            string name = operation.__nff2cd8c273affb2254417c3c();
            if (name == null)
                return;
            if (name.Length == 1)
            {
                switch (name[0])
                {
                    case 'B':
                    case 'F':
                    case 'S':
                    case 'b':
                    case 'f':
                    case 's':
                        this.cachedOperators = null;
                        break;
                    case 'Q':
                    case 'q':
                    case 'n':
                        this.layer.hioa().Add(operation);
                        break;
                    case 'W':
                        // Looks at the next operator in the page contents. When that operator
                        // paints, the clip is left in the cache, and the painting case then clears
                        // the cache.
                        if (!DraneZo.Vector.GraphicsAbsorber.IsPathPaintOperator(this.page.Contents.__n6e9854708c77523466ad068a(index + 1).__nff2cd8c273affb2254417c3c()))
                            this.FlushCachedOperators(operation);
                        break;
                    case 'm':
                        if (this.cachedOperators == null)
                            this.cachedOperators = new List<Operator>() { operation };
                        else
                            this.cachedOperators.Add(operation);
                        break;
                    case 'c':
                    case 'h':
                    case 'l':
                    case 'v':
                    case 'y':
                        if (this.cachedOperators != null)
                            this.cachedOperators.Add(operation);
                        break;
                }
            }
            else if (name.Length == 2)
            {
                // These two-letter names are compared against decoded strings and follow the same
                // discard, flush, copy and start-path pattern as the single-letter cases.
                if (name == StringDecoder2.GetString(1580232410) || name == StringDecoder2.GetString(1580207276) || name == StringDecoder2.GetString(1580232429))
                {
                    this.cachedOperators = null;
                }
                else if (name == StringDecoder2.GetString(1580207020))
                {
                    if (!DraneZo.Vector.GraphicsAbsorber.IsPathPaintOperator(this.page.Contents.__n6e9854708c77523466ad068a(index + 1).__nff2cd8c273affb2254417c3c()))
                        this.FlushCachedOperators(operation);
                }
                else if (name == StringDecoder2.GetString(1580723026))
                {
                    this.layer.hioa().Add(operation);
                }
                else if (name == StringDecoder2.GetString(1581178884))
                {
                    if (this.cachedOperators == null)
                        this.cachedOperators = new List<Operator>() { operation };
                    else
                        this.cachedOperators.Add(operation);
                }
            }
        }
    }

    /// <summary>
    /// Returns false for names outside an accepted set. The set holds the single letters G, J, K,
    /// M, d, g, i, j, k and w, plus specific two- and three-letter names that are switched on one
    /// character and then compared in full. An accepted operator is appended to the layer list and
    /// true is returned, whether or not the operator lies in kept content.
    /// </summary>
    private bool TryAddGraphicsStateOperator(Operator operation)
    {
        if (operation.__nff2cd8c273affb2254417c3c() != null)
        {
            switch (operation.__nff2cd8c273affb2254417c3c().Length)
            {
                case 1:
                    switch (operation.__nff2cd8c273affb2254417c3c()[0])
                    {
                        case 'G':
                            break;
                        case 'H':
                            return false;
                        case 'I':
                            return false;
                        case 'J':
                            break;
                        case 'K':
                            break;
                        case 'L':
                            return false;
                        case 'M':
                            break;
                        default:
                            switch (operation.__nff2cd8c273affb2254417c3c()[0])
                            {
                                case 'd':
                                    break;
                                case 'e':
                                    return false;
                                case 'f':
                                    return false;
                                case 'g':
                                    break;
                                case 'h':
                                    return false;
                                case 'i':
                                    break;
                                case 'j':
                                    break;
                                case 'k':
                                    break;
                                case 'w':
                                    break;
                                default:
                                    return false;
                            }
                            break;
                    }
                    break;
                case 2:
                    switch (operation.__nff2cd8c273affb2254417c3c()[1])
                    {
                        case '*':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580230965)))
                                return false;
                            break;
                        case 'C':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581197187)))
                                return false;
                            break;
                        case 'D':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580449300)))
                                return false;
                            break;
                        case 'G':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580245669)))
                                return false;
                            break;
                        case 'L':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581178912)))
                                return false;
                            break;
                        case 'S':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580271814)))
                                return false;
                            break;
                        case 'c':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580608964) || operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581178984)))
                                return false;
                            break;
                        case 'd':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580727784)))
                                return false;
                            break;
                        case 'e':
                            return false;
                        case 'f':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581178921)))
                                return false;
                            break;
                        case 'g':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580245650)))
                                return false;
                            break;
                        case 'i':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581178979)))
                                return false;
                            break;
                        case 'm':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580250312)))
                                return false;
                            break;
                        case 'r':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580727779)))
                                return false;
                            break;
                        case 's':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580719262) || operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581159429) || operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581178961)))
                                return false;
                            break;
                        case 'w':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581178939)))
                                return false;
                            break;
                        case 'z':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1581178902)))
                                return false;
                            break;
                        default:
                            return false;
                    }
                    break;
                case 3:
                    switch (operation.__nff2cd8c273affb2254417c3c()[0])
                    {
                        case 'S':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580246405)))
                                return false;
                            break;
                        case 's':
                            if (!(operation.__nff2cd8c273affb2254417c3c() == StringDecoder2.GetString(1580652964)))
                                return false;
                            break;
                        default:
                            return false;
                    }
                    break;
                default:
                    return false;
            }
            // If the list already ends with an operator of the same name, that operator is
            // replaced. For example, a list ending in w that receives another w stays the same
            // length and holds only the later setting.
            if (this.layer.hioa().Count > 0 && this.layer.hioa()[this.layer.hioa().Count - 1].__nff2cd8c273affb2254417c3c().Equals(operation.__nff2cd8c273affb2254417c3c()))
            {
                this.layer.hioa().RemoveAt(this.layer.hioa().Count - 1);
                this.layer.hioa().Add(operation);
                return true;
            }
            this.layer.hioa().Add(operation);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the id from hjnf() and falls back to hjng(). The nested check runs before the push, so
    /// it tests the parent section; for example, a BDC opened directly inside the layer's section
    /// is recorded as nested.
    /// </summary>
    private void PushMarkedContent(Operator bdcOperator)
    {
        if (!(bdcOperator is BDC operatorBdc))
            return;
        string markedContentId = string.Empty;
        if (operatorBdc.hjnf() != null)
            markedContentId = operatorBdc.hjnf().ToString();
        else if (operatorBdc.hjng() != null)
            markedContentId = operatorBdc.hjng().ToString();
        if (this.IsInsideDeletedContent())
            this.nestedMarkedContentIds.Add(markedContentId);
        this.markedContentIds.Push(markedContentId);
    }

    /// <summary>
    /// An EMC with no open section is ignored. The nested bookkeeping is undone before the pop,
    /// while the closing id is still on top. When the counter reaches 0 and a layer is set, the
    /// collected list is balanced.
    /// </summary>
    private void PopMarkedContent()
    {
        if (this.markedContentIds.Count == 0)
            return;
        if (this.IsInsideNestedDeletedContent())
            this.nestedMarkedContentIds.Remove(this.markedContentIds.Peek());
        if (this.markedContentIds.Peek().Equals(this.layer?.Id))
            this.remainingLayerSections--;
        this.markedContentIds.Pop();
        if (this.remainingLayerSections != 0 || this.layer == null)
            return;
        this.BalanceGraphicsState();
    }

    /// <summary>
    /// A Do whose name matches the layer id is skipped in exclude mode and otherwise copied
    /// wherever it appears. Other XObjects follow the normal keep rule.
    /// </summary>
    private void ProcessXObject(Operator operation)
    {
        if (!(operation is Do do1))
            return;
        if (this.excludeLayer && this.IsLayerXObject(do1))
            return;
        if (this.IsLayerXObject(do1) || this.ShouldKeepOperator())
            this.layer.hioa().Add(operation);
    }

    private bool IsLayerXObject(Do doOp) => doOp.Name.Equals(this.layer.Id);

    private bool IsInsideDeletedContent()
    {
        if (this.IsInsideLayerContent())
            return true;
        return this.IsInsideNestedDeletedContent();
    }

    /// <summary>
    /// Check whether inside of a marked content with deleting id
    /// </summary>
    private bool IsInsideLayerContent()
    {
        // Checks only the innermost open section; a section nested inside a matching one is
        // handled by IsInsideNestedDeletedContent.
        return this.markedContentIds.Count != 0 && this.markedContentIds.Peek().Equals(this.layer?.Id);
    }

    /// <summary>
    /// Checks the situation when inside of adelete and non delete markaed content
    /// </summary>
    private bool IsInsideNestedDeletedContent()
    {
        return this.markedContentIds.Count != 0 && this.nestedMarkedContentIds.Contains(this.markedContentIds.Peek());
    }

    /// <summary>
    /// Counts GSave minus GRestore across the whole collected list and appends that many GRestore
    /// operators. For example, 3 saves and 1 restore add 2 restores, while a count of 0 or less
    /// adds none.
    /// </summary>
    private void BalanceGraphicsState()
    {
        var gStateCounter = 0;
        foreach (var op in this.layer.hioa())
        {
            if (op is GSave)
                gStateCounter++;
            if (op is GRestore)
                gStateCounter--;
        }
        for (int i = 0; i < gStateCounter; i++)
        {
            this.layer.hioa().Add(new GRestore());
        }
    }

    private byte[] GetContentBytes(Page source)
    {
        // Reads one entry from the page's dictionary under a decoded key and follows GetWav() when
        // present. A single stream (HasAbma) returns its decoded bytes. A list of streams (HasSdl)
        // returns the bytes of each stream concatenated in list order. Otherwise the method
        // returns null.
        IStreamObject structRoot = source.hjxy.__ncb307a60288bfc4318d72642().__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580249440)];
        if (structRoot.HasWav())
        {
            structRoot = structRoot.GetWav().__ncb307a60288bfc4318d72642();
        }
        if (structRoot.HasAbma())
        {
            return ((MemoryStream)structRoot.GetAbma().__ncb307a60288bfc4318d72642().__n27c6525f6d7f8e363016128c()).ToArray();
        }
        else if (structRoot.HasSdl())
        {
            IMutableNodeList structElemCollection = structRoot.GetSdl();
            using (var memoryStream = new MemoryStream())
            {
                foreach (IStreamObject structElem in structElemCollection)
                {
                    structElem.GetAbma().__ncb307a60288bfc4318d72642().__n27c6525f6d7f8e363016128c().CopyTo(memoryStream);
                }
                return memoryStream.ToArray();
            }
        }
        return null;
    }

    #endregion
}
