/*
 * Re-encodes text in page content streams against glyph-id font programs built for a chosen set of
 * fonts, then writes those programs and updated glyph widths back into each font. Release drives
 * the steps in order: it fetches the document's font entries, filters them, creates a TrueType
 * program per entry, finds which pages use the remaining fonts, rewrites each text-showing
 * operator on those pages, and finally commits every entry. EncodeText records each glyph it emits
 * on the entry, and CommitFont and UpdateWidths later read those recorded glyphs. So commits have
 * to run after every page has been rewritten.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DraneZo;
using DraneZo.Operators;

internal sealed class FontSubsetter : IReleasable
{
    private DraneZo.Document document;

    public FontSubsetter(DraneZo.Document document)
    {
        this.document = document;
    }

    public void Release()
    {
        // Both dictionaries start null, so an exception before they are filled leaves nothing to
        // commit.
        Dictionary<int, FontEntry> entries = default(Dictionary<int, FontEntry>), pending = default(Dictionary<int, FontEntry>);
        try
        {
            pending = this.document.hcwb.__n029b8adf387bd3601b018254();
            // Filtering happens in two stages: RemoveUnchanged edits the fetched dictionary in
            // place, and SelectPending then copies only the entries whose gjyk() is false.
            this.RemoveUnchanged(pending);
            entries = this.SelectPending(pending);
            // Programs are created before any text is encoded, because RegisterGlyph adds
            // character mappings to the entry's program when one exists.
            this.CreateFontPrograms(entries);

            Dictionary<Page, Dictionary<string, FontEntry>> pages = this.GroupByPage(entries);
            foreach (var page in pages.Keys)
            {
                // Each page has its own try block, so a failure on one page skips only that page.
                // The memory release calls are skipped for a page whose rewrite throws.
                try
                {
                    this.ReplaceFontOperators(page, pages[page]);
                    page.FreeMemory();
                    if (page.hhjm != null)
                    {
                        page.hhjm.FreeMemory();
                    }
                }
                catch (System.Exception)
                {
                    // lose problem page
                }
            }

            // Commits run only after every page has been processed, so the glyphs recorded by all
            // pages reach the written program and widths.
            this.CommitFonts(entries);
        }
        catch
        {
        }

        // This call runs even if any step above failed, because the outer catch swallows every
        // exception.
        this.document.hcwb.__n8490acd05097359f19fc5db4();
    }

    private void ReplaceFontOperators(Page page, Dictionary<string, FontEntry> fonts)
    {
        var active = false;
        // suppress unnecassary OperatorCollection updates
        var operators = page.Contents;
        // The null pushed first stands for "no font selected" at the outer level. A restore with
        // no matching save pops it, which leaves current and selectFont null, so later text
        // operators are not rewritten until a font is selected again.
        var saved = new Stack<Operator>();
        saved.Push(null);
        Operator current = null;
        operators.SuppressUpdate();
        SelectFont selectFont = null;
        try
        {
        // Operators are indexed from 1, matching the index ReplaceTextOperator later turns into a
        // 0-based list slot. For example, in the sequence "select F1 (in fonts), save, select F2
        // (not in fonts), show, restore, show", the first show is left alone. The restore brings
        // back the F1 selector, so the second show is rewritten.
        for (var i = 1; i <= operators.Count; i++)
        {
            var op = operators.__n0933bce795f49d69b32198b6(i);
            if (op == null)
            {
                continue;
            }

            // Only font selection, text showing and graphics-state save and restore affect which
            // font applies, so every other operator is skipped.
            if (!(op is SelectFont) && !(op is TextShowOperator) && !(op is GSave) && !(op is GRestore))
            {
                continue;
            }

            if (op is SelectFont)
            {
                current = op;
                selectFont = current as SelectFont;
                if (!fonts.ContainsKey(selectFont.Name))
                {
                    active = false;
                }
                else
                {
                    active = true;
                }
            }
            else if (op is GSave)
            {
                // A save remembers the font selector in effect, so the matching restore can bring
                // back both the selector and whether it is being rewritten.
                saved.Push(current);
            }
            else if (op is GRestore)
            {
                if (saved.Count > 0)
                {
                    current = saved.Pop();
                    selectFont = current as SelectFont;
                    if (selectFont != null)
                    {
                        active = fonts.ContainsKey(selectFont.Name);
                    }
                }
            }
            else if (active && selectFont != null)
            {
                this.ReplaceTextOperator(operators, op as TextShowOperator, i, fonts[selectFont.Name]);
            }
        }

        }
        finally
        {
            // ResumeUpdate sits in finally, so the collection is never left with updates
            // suppressed, even if a replacement throws.
            operators.ResumeUpdate();
            operators.__n479f0a519ebf6010b599eba9();
        }
    }

    /// <summary>
    /// Handles only ShowText and SetGlyphsPositionShowText. Any other operator type, missing
    /// metrics or pages, or text that ipq.clap cannot decode returns early and leaves the original
    /// operator in place.
    /// </summary>
    private void ReplaceTextOperator(OperatorCollection operators, TextShowOperator op, int index, FontEntry entry)
    {
        Operator replacement = null;
        if (op is ShowText)
        {
            var source = (IMetricsSource)op.__neb7c4e36c69d8ecc070899ad();
            if (source.GetMetrics() == null)
            {
                return;
            }
            var text = ipq.clap(source.GetMetrics(), operators.GetParent());
            if (text == null)
            {
                return;
            }
            ITextNode encoded = this.EncodeText(entry, text);
            // The replacement copies its enabled flag, the __nd712… value and the optional width
            // and height from the encoded stream. The null-conditional operators let missing
            // attributes pass through as null.
            replacement = Operator.hgwp(index, new xsd(new ymg(encoded.__nca1989a9802e67a4f488277c(), encoded.IsEnabled(), encoded.__nd71272e843555ad4c407e3f5(), encoded.GetAttributes()?.GetWidth(), encoded.GetAttributes()?.GetHeight())));
        }
        else if (op is SetGlyphsPositionShowText)
        {
            var source = (IPageSource)op.__neb7c4e36c69d8ecc070899ad();
            if (source.GetPages() == null)
            {
                return;
            }
            // Operands of type chak are re-encoded and all others are copied as they are. A single
            // undecodable string operand abandons the whole operator, not just that element.
            var operands = new OperatorOperand[source.GetPages().Length];
            for (var i = 0; i < source.GetPages().Length; i++)
            {
                var operand = source.GetPages()[i];
                if (operand.gvtk == OperandType.chak)
                {
                    var text = ipq.clap(operand.gvub(), operators.GetParent());
                    if (text == null)
                    {
                        return;
                    }
                    ITextNode encoded = this.EncodeText(entry, text);
                    operands[i] = new OperatorOperand(new ymg(encoded.__nca1989a9802e67a4f488277c(), encoded.IsEnabled(), encoded.__nd71272e843555ad4c407e3f5(), encoded.GetAttributes()?.GetWidth(), encoded.GetAttributes()?.GetHeight()));
                }
                else
                {
                    operands[i] = operand;
                }
            }
            replacement = Operator.hgwp(index, new ykd(operands));
        }
        else
        {
            return;
        }

        // The collection's list is 0-based while index is 1-based, so slot index - 1 holds the
        // operator being replaced. Setting hgwh links the new operator back to its collection.
        operators.hgxp()[index - 1] = replacement;
        replacement.hgwh = operators;
    }

    /// <summary>
    /// Builds the new string one non-control character at a time. Control characters are counted
    /// and dropped. The glyph id is looked up only when the font's __nea6… object is a vdm whose
    /// dyjw() is non-null. Otherwise, and whenever no glyph is found, the id stays 0 and is still
    /// registered and encoded.
    /// </summary>
    private ContentStream2 EncodeText(FontEntry entry, ITextNode text)
    {
        var font = entry.gjyj() as zos;
        text.__n869eeb394b6ee507dbd79563(font.__n2f25d04c2696cdf84a138654());
        var source = text.__n8b14022015b427d1ce141dbb();
        var encoded = string.Empty;
        var skipped = 0;

        font.__n2f25d04c2696cdf84a138654();

        IObjectTable aliases = font.__nea6a70636a35a4adfcd4dbe5().__nd71272e843555ad4c407e3f5();

        foreach (var ch in source)
        {
            if (char.IsControl(ch))
            {
                skipped++;
                continue;
            }

            uint glyphId = 0;
            var code = 0;
            abej glyph = null;
            if (font.__nea6a70636a35a4adfcd4dbe5() is vdm && ((vdm)font.__nea6a70636a35a4adfcd4dbe5()).__n2d7054d82aaa3c3526e4207a().dyjw() != null)
            {
                glyph = aliases.GetAlias(ch);

                if (glyph is ogk)
                {
                    // The ogk.dspk() instance is treated as "no glyph", so a character mapped to
                    // it falls through with glyph id 0.
                    if (glyph == ogk.dspk())
                    {
                        glyph = null;
                    }
                    else
                    {
                        // The glyph's dspl() value is truncated to 16 bits before use.
                        code = (ushort)((ogk)glyph).dspl();
                    }
                }
            }

            if (glyph != null)
            {
                // When the descriptor has an __n416… table, its tag matches the csr key and cgex()
                // is false, the code is mapped through cgez. A result of 0 falls back to the
                // unmapped code.
                if (font.gplh().__n416ed19e1ef8bf3313dc65e9() != null && font.gplh().__n2d5d7cff07f3664c34a4702c().GetTag() == csr.bcuv(516305621) &&
                    !font.gplh().__n416ed19e1ef8bf3313dc65e9().cgex())
                {
                    glyphId = font.gplh().__n416ed19e1ef8bf3313dc65e9().cgez(code);
                    if (glyphId == 0)
                    {
                        glyphId = (uint)code;
                    }
                }
                else
                {
                    glyphId = (uint)code;
                }
            }

            this.RegisterGlyph(entry, glyphId, ch);
            // Every emitted glyph id is recorded on the entry, including 0. UpdateWidths later
            // reads these ids back through gjyn().
            entry.gjyq(glyphId);

            // Each character contributes the two gduk results built from the four gduy parts of
            // its glyph id, appended in order.
            var digits = AngleHelper.gduy((int)glyphId, 4);
            var hex = string.Empty;
            hex += AngleHelper.gduk(digits[0], digits[1]).ToString();
            hex += AngleHelper.gduk(digits[2], digits[3]).ToString();

            encoded += hex;
        }

        var result = FontLoader.aprf(encoded, (INodeBase)font, true) as ContentStream2;
        // The new stream gets the same __n869… setting that was applied to the source text at the
        // start.
        result.__n869eeb394b6ee507dbd79563(font.__n2f25d04c2696cdf84a138654());
        return result;
    }

    /// <summary>
    /// Maps the glyph id to a cid through the font's gplj() table. A cid of 0 means no mapping, and
    /// nothing is recorded. Only the first character seen for a cid is stored, so later characters
    /// with the same cid never overwrite it.
    /// </summary>
    private void RegisterGlyph(FontEntry entry, uint glyphId, char ch)
    {
        var font = entry.gjyj() as zos;

        var cid = font.gplj().__nd6f22ccc76fe8627dabdc149().__n3491e8d33c378d2b02908ee3((int)glyphId);
        if (cid == 0)
        {
            return;
        }

        var program = entry.gjyl();
        if (program == null)
        {
            // Falls back to the font's existing program when CreateFontProgram built none for this
            // entry.
            program = font.__n1456091d726d5488d5a8e450();
        }

        if (!program.gqdl().__n16b74a69ca8f1f0ef189fe9f(cid))
        {
            program.gqdl().__n9de1082b826a2a61aeea86d4(cid, ch);
        }
    }

    private void CommitFont(FontEntry entry)
    {
        var font = entry.gjyj() as zos;
        var descriptor = font.gplh() as sem;
        // The descriptor is updated before the program check, so an entry without a program still
        // gets this change and then returns without writing anything.
        descriptor.exgm(FontLoader.aptu((INodeBase)descriptor, csr.bcuv(516389930), csr.bcuv(516390345), 0));

        var program = entry.gjyl();
        if (program == null)
        {
            return;
        }

        program.gqdl().__n72e07959967722fb7f2902e0();

        var writer = new cwx(font);

        IAttributeCollection attributes = FontLoader.apri((INodeBase)font);
        ((INamedNodeCollection)attributes).Put(csr.bcuv(516014273), (IDocumentNode)FontLoader.apqz(csr.bcuv(516317023)));
        ((INamedNodeCollection)attributes).Put(csr.bcuv(516320738), (IDocumentNode)FontLoader.apqz(program.fkqr()));
        ((INamedNodeCollection)attributes).Put(csr.bcuv(516305159), (IDocumentNode)descriptor.__nbca8937e668441e4a5df9fac());
        ((INamedNodeCollection)attributes).Put(csr.bcuv(516316906), (IDocumentNode)FontLoader.aprh(0));
        IGraphicsNode stream = FontLoader.aprb((INodeBase)font, font.GetStyle().__n4d9f124d8b18286f22507775(), 0, (IDocumentNode)attributes);

        // fkqq is given the stream state both before and after the writer serializes the program.
        program.fkqq(stream.GetState());
        var data = ctp.bcxq(StreamFilter2.aAAC).__ncb835b5e5a57f1514fd49781(writer.__ne1a1274ad85ba605a4cd88d5((twa)program),
            System.Array.Empty<object>());
        program.fkqq(stream.GetState());
        // The bytes produced from the serialized program are attached to the program's stream
        // through its attribute, using the same StreamFilter2.aAAC filter.
        program.fkqp().GetAttribute().__n479f0a519ebf6010b599eba9(abs.amwc(StreamFilter2.aAAC), program.fkqp(), new System.IO.MemoryStream(data));

        font.__n42c4ad7cc59f050af9bd9a2c(program);

        // Widths are updated only after the program has been written, and entry.gjyp() runs last.
        this.UpdateWidths(entry);

        entry.gjyp();
    }

    /// <summary>
    /// Does nothing when the font already has a program. Otherwise it builds a TrueType program,
    /// initializes its table, and stores it on the entry before calling gjyo().
    /// </summary>
    private void CreateFontProgram(FontEntry entry)
    {
        var font = entry.gjyj() as zos;
        if (font.__n1456091d726d5488d5a8e450() != null)
        {
            return;
        }

        font.gplh();

        var program = (zto)bzb.axwt(twa.twd.TrueType, csr.bcuv(516435129), true, csr.bcuv(516389930),
            csr.bcuv(516390345), 0);
        program.gqdl().__n29713348e3a5b0ff1183c2f9();

        entry.gjym(program);
        entry.gjyo();
    }

    private void CreateFontPrograms(Dictionary<int, FontEntry> entries)
    {
        foreach (var key in entries.Keys)
        {
            this.CreateFontProgram(entries[key]);
        }
    }

    private void CommitFonts(Dictionary<int, FontEntry> entries)
    {
        foreach (var key in entries.Keys)
        {
            this.CommitFont(entries[key]);
        }
    }

    /// <summary>
    /// For each glyph recorded on the entry, the width is looked up, after mapping through cgep
    /// when the descriptor's table exists and cgex() is false. The width is stored under the
    /// original glyph id. Zero widths are skipped. exgo() runs once, and only if at least one width
    /// was stored.
    /// </summary>
    private void UpdateWidths(FontEntry entry)
    {
        var font = (entry.gjyj() as zos).gplh() as sem;

        try
        {
            var changed = false;
            var glyphs = entry.gjyn();
            foreach (var glyph in glyphs)
            {
                var code = glyph;
                if (font.__n416ed19e1ef8bf3313dc65e9() != null && !font.__n416ed19e1ef8bf3313dc65e9().cgex())
                {
                    code = (uint)font.__n416ed19e1ef8bf3313dc65e9().cgep((int)glyph);
                }

                var width = qhv.edto(font.__nea6a70636a35a4adfcd4dbe5(), new ogk(code));
                if (width != 0)
                {
                    width = qhv.edts(width, font.__nea6a70636a35a4adfcd4dbe5());
                    font.__nc3e2cd251dac9916f1034463().apgt((int)glyph, width);

                    if (!changed)
                    {
                        changed = true;
                    }
                }
            }

            if (changed)
            {
                font.exgo();
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Keys each page's font resource name to the entry whose dictionary key equals
    /// GetCurrentProgram().GetWidth() of that font. For example, a page with fonts F1 and F2, where
    /// only F1's value 7 is a key, yields {"F1": entries[7]}. Pages with no match have their memory
    /// released here and are left out of the result.
    /// </summary>
    private Dictionary<Page, Dictionary<string, FontEntry>> GroupByPage(Dictionary<int, FontEntry> entries)
    {
        var result = new Dictionary<Page, Dictionary<string, FontEntry>>();
        for (var i = 1; i <= this.document.Pages.Count; i++)
        {
            var page = this.document.Pages.hhnq(i);

            var fonts = new Dictionary<string, FontEntry>();

            if (page.Resources.Fonts != null)
            {
                AttributeMap<string, DraneZo.Text.Font> pageFonts = page.Resources.Fonts.hiqn();
                foreach (var name in pageFonts.Keys)
                {
                    var number = pageFonts[name].GetCurrentProgram().GetWidth();
                    if (entries.ContainsKey(number))
                    {
                        fonts.Add(name, entries[number]);
                    }
                }
            }

            if (fonts.Count != 0)
            {
                result.Add(page, fonts);
            }
            else
            {
                page.FreeMemory();
                if (page.hhjm != null)
                {
                    page.hhjm.FreeMemory();
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns a new dictionary holding the entries whose gjyk() is false. The input is not
    /// changed.
    /// </summary>
    private Dictionary<int, FontEntry> SelectPending(Dictionary<int, FontEntry> entries)
    {
        var result = new Dictionary<int, FontEntry>();
        foreach (var key in entries.Keys)
        {
            if (entries[key].gjyk())
            {
                continue;
            }

            result.Add(key, entries[key]);
        }

        return result;
    }

    /// <summary>
    /// Removes in place every entry whose font __ne875… value equals the entry's gjyk(). Keys are
    /// gathered first because removing from a Dictionary while enumerating its Keys throws
    /// InvalidOperationException.
    /// </summary>
    private void RemoveUnchanged(Dictionary<int, FontEntry> entries)
    {
        var keys = new List<int>();
        foreach (var key in entries.Keys)
        {
            if (entries[key].gjyj().__ne87590c67e2c3feaa9617b62() != entries[key].gjyk())
            {
                continue;
            }

            keys.Add(key);
        }

        foreach (var key in keys)
        {
            entries.Remove(key);
        }
    }
}
