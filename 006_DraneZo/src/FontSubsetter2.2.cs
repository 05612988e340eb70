/// <summary>
/// Subsets the document's fonts and rewrites page text so it refers to the subset glyphs. Run
/// filters the runtime state's font table down to pending entries and prepares a program holder for
/// each. It then maps every page's font resource names onto those entries, re-encodes the matching
/// text operators, and finally serializes and embeds each program and its widths. An exception on
/// one page skips only that page, while any other exception abandons the remaining steps.
/// </summary>
internal sealed class FontSubsetter2 : IRunnable
{
    /// <summary>
    /// Set once by the constructor; supplies both the pages and the runtime font table.
    /// </summary>
    private DraneZo.Document document;

    public FontSubsetter2(DraneZo.Document a)
    {
        document = a;
    }

    public void Run()
    {
        System.Collections.Generic.Dictionary<int, FontResource2> fonts = default;
        try
        {
            // RemoveUpToDate trims this table in place, then SelectPending copies into a new
            // dictionary only the entries whose gftf() is false. A surviving entry therefore has
            // gftf() false and __n1c2fd2dda185ca8e22762024() true.
            System.Collections.Generic.Dictionary<int, FontResource2> allFonts = document.runtimeState.__n14e27a782add92f612cdca17();
            RemoveUpToDate(allFonts);
            fonts = SelectPending(allFonts);
            PrepareSubsets(fonts);
            System.Collections.Generic.Dictionary<DraneZo.Page, System.Collections.Generic.Dictionary<string, FontResource2>> pageFonts = CollectPageFonts(fonts);
            foreach (DraneZo.Page page in pageFonts.Keys)
            {
                // Each page has its own guard, so an exception while rewriting one page leaves the
                // rest to be processed. That page's memory is then not freed here.
                try
                {
                    ReplaceTextOperators(page, pageFonts[page]);
                    page.FreeMemory();
                    if (page.hide != null)
                    {
                        page.hide.FreeMemory();
                    }
                }
                catch (System.Exception)
                {
                }
            }

            // Runs only after every page is rewritten, because EncodeText adds entries to each
            // font's program holder through RegisterGlyph, and WriteSubset serializes that holder.
            WriteSubsets(fonts);
        }
        catch
        {
        }

        // Sits outside the try, and the catch swallows every exception, so this call runs even
        // when an earlier step throws.
        document.runtimeState.__ndf32516e74cf0497babaa268();
    }

    /// <summary>
    /// Walks the operators in order, tracking the selected font so that text operators drawn with a
    /// font listed in fontsByName are re-encoded. GSave and GRestore save and restore the selected
    /// font the way the graphics state is saved and restored.
    /// </summary>
    private void ReplaceTextOperators(DraneZo.Page page, System.Collections.Generic.Dictionary<string, FontResource2> fontsByName)
    {
        DraneZo.Operator op;
        DraneZo.Operators.SelectFont selectFont;
        DraneZo.OperatorCollection contents;
        DraneZo.Operator currentFont;
        int index;
        bool isSubsetFont = false;
        // Seeded with null, so the first unmatched GRestore clears selectFont and stops
        // replacements. Once the stack is empty, further unmatched restores are ignored.
        System.Collections.Generic.Stack<DraneZo.Operator> savedFonts = new System.Collections.Generic.Stack<DraneZo.Operator>();
        savedFonts.Push(null);
        currentFont = null;
        contents = page.Contents;
        selectFont = null;
        // Updates stay suppressed while operators are swapped in place, and resume once after the
        // loop, even if a replacement throws.
        contents.SuppressUpdate();
        try
        {
        // Indices run from 1 to Count inclusive; ReplaceTextOperator converts back to the 0-based
        // list slot.
        for (index = 1; index <= contents.Count; index++)
        {
            op = contents.GetAt(index);
            if (op != null)
            {
                if (op is DraneZo.Operators.SelectFont || op is DraneZo.Operators.TextShowOperator || op is DraneZo.Operators.GSave || op is DraneZo.Operators.GRestore)
                {
                    if (op is DraneZo.Operators.SelectFont)
                    {
                        currentFont = op;
                        selectFont = currentFont as DraneZo.Operators.SelectFont;
                        // A font that is not in fontsByName turns replacement off until the next
                        // SelectFont or restore.
                        if (!fontsByName.ContainsKey(selectFont.Name))
                        {
                            isSubsetFont = false;
                        }
                        else
                        {
                            isSubsetFont = true;
                        }
                    }
                    else if (op is DraneZo.Operators.GSave)
                    {
                        savedFonts.Push(currentFont);
                    }
                    else if (op is DraneZo.Operators.GRestore)
                    {
                        if (savedFonts.Count > 0)
                        {
                            // Popping null leaves isSubsetFont as it was, but nulls selectFont,
                            // which alone blocks the replacement branch below.
                            currentFont = savedFonts.Pop();
                            selectFont = currentFont as DraneZo.Operators.SelectFont;
                            if (selectFont != null)
                            {
                                isSubsetFont = fontsByName.ContainsKey(selectFont.Name);
                            }
                        }
                    }
                    else if (isSubsetFont && selectFont != null)
                    {
                        ReplaceTextOperator(contents, op as DraneZo.Operators.TextShowOperator, index, fontsByName[selectFont.Name]);
                    }
                }
            }
        }

        }
        finally
        {
            contents.ResumeUpdate();
            contents.__n4be72720cc09fd5fa2d1daba();
        }
    }

    /// <summary>
    /// Puts a re-encoded copy of a ShowText or SetGlyphsPositionShowText operator into the
    /// original's slot. Any other operator type, or an operand that does not resolve to a text
    /// range, leaves the original unchanged.
    /// </summary>
    private void ReplaceTextOperator(DraneZo.OperatorCollection contents, DraneZo.Operators.TextShowOperator textOperator, int index, FontResource2 font)
    {
        ITextRange encoded;
        DraneZo.Operator replacement = null;
        if (textOperator is DraneZo.Operators.ShowText)
        {
            IBuilderChain operand = (IBuilderChain)textOperator.__n2ae68a22d5b42505489e5029();
            if (operand.__n3fa42495cfe84c89006a5741() == (TextRunInfo)null)
            {
                return;
            }

            ITextRange range = OperandFormatter.alvk(operand.__n3fa42495cfe84c89006a5741(), contents.GetResources());
            if (range == null)
            {
                return;
            }

            encoded = EncodeText(font, range);
            // Depth and position are both null when the encoded string has no
            // __n0381571341fd1b84c8c08ce7 object; otherwise both are copied from it.
            System.Nullable<int> depth = encoded.__n0381571341fd1b84c8c08ce7() == null
                ? default(System.Nullable<int>)
                : new System.Nullable<int>(encoded.__n0381571341fd1b84c8c08ce7().GetDepth());
            System.Nullable<int> position = encoded.__n0381571341fd1b84c8c08ce7() == null
                ? default(System.Nullable<int>)
                : new System.Nullable<int>(encoded.__n0381571341fd1b84c8c08ce7().GetIndex());
            replacement = DraneZo.Operator.hhqg(index, (IOperatorSink)new TextOperand(new TextRunInfo(encoded.GetText(), encoded.IsEmpty(), encoded.GetBorder(), depth, position)));
        }
        else if (textOperator is DraneZo.Operators.SetGlyphsPositionShowText)
        {
            GlyphOperandList operands = (GlyphOperandList)textOperator.__n2ae68a22d5b42505489e5029();
            if (operands.Operands() == null)
            {
                return;
            }

            OperandValue[] values = new OperandValue[operands.Operands().Length];
            for (int i = 0; i < operands.Operands().Length; i++)
            {
                OperandValue value = operands.Operands()[i];
                if (value.eftv == DashElementKind.String)
                {
                    ITextRange elementRange = OperandFormatter.alvk(value.efum(), contents.GetResources());
                    if (elementRange == null)
                    {
                        // One unresolvable string element abandons the whole operator, so the page
                        // keeps the original rather than a partly re-encoded array.
                        return;
                    }

                    encoded = EncodeText(font, elementRange);
                    System.Nullable<int> depth = encoded.__n0381571341fd1b84c8c08ce7() == null
                        ? default(System.Nullable<int>)
                        : new System.Nullable<int>(encoded.__n0381571341fd1b84c8c08ce7().GetDepth());
                    System.Nullable<int> position = encoded.__n0381571341fd1b84c8c08ce7() == null
                        ? default(System.Nullable<int>)
                        : new System.Nullable<int>(encoded.__n0381571341fd1b84c8c08ce7().GetIndex());
                    values[i] = new OperandValue(new TextRunInfo(encoded.GetText(), encoded.IsEmpty(), encoded.GetBorder(), depth, position));
                }
                else
                {
                    values[i] = value;
                }
            }

            replacement = DraneZo.Operator.hhqg(index, (IOperatorSink)new GlyphPositionOperator(values));
        }
        else
        {
            return;
        }

        // Operator 3, for example, lives at list slot 2. The replacement is then pointed back at
        // its owning collection.
        contents.GetOperators()[index - 1] = replacement;
        replacement.hhpy = contents;
    }

    /// <summary>
    /// Turns the range's characters into glyph-id digits for the subset font and records each glyph
    /// on the resource. The returned PdfString carries the font object's border value.
    /// </summary>
    private PdfString EncodeText(FontResource2 font, ITextRange range)
    {
        FontObject fontObject = font.gfte() as FontObject;
        range.SetBorder(fontObject.__naf64ae9e169dfff8304d420d());
        string text = range.GetFont();
        string encoded = string.Empty;
        fontObject.__naf64ae9e169dfff8304d420d();
        IHandleTable cmap = fontObject.__nfdba9b1932336ea9e0d8addd().__nba98e4fe8b82839c65d66a26();
        for (int position = 0; position < text.Length; position++)
        {
            char ch = text[position];
            // Control characters are skipped entirely, so they are neither registered nor encoded.
            if (char.IsControl(ch))
            {
                continue;
            }

            uint glyphId = 0u;
            int glyphIndex = 0;
            Glyph glyph = null;
            // The cmap is consulted only for FontFile2 fonts whose flzr() is non-null. Otherwise
            // glyph stays null and the character is encoded as glyph id 0.
            if (fontObject.__nfdba9b1932336ea9e0d8addd() is FontFile2 && ((FontFile2)fontObject.__nfdba9b1932336ea9e0d8addd()).__n0b73f6506d65c31e0cda82bf().flzr() != null)
            {
                glyph = cmap.FindEntry(ch);
                if (glyph is Version2)
                {
                    // The shared zero Version2 is treated the same as no cmap entry.
                    if ((object)glyph == (object)Version2.GetZero())
                    {
                        glyph = null;
                    }
                    else
                    {
                        // The cast keeps only the low 16 bits, so 0x10041 becomes 0x41.
                        glyphIndex = (ushort)((Version2)glyph).GetValue();
                    }
                }
            }

            if ((object)glyph != null)
            {
                // When the CID font's mapping is present, the name matches the table entry, and
                // bkkg() is false, the cmap index goes through bkki. A result of 0 falls back to
                // the cmap index itself.
                if (fontObject.ejve().__n894cf9bd7ec55d5e8677d325() != null && fontObject.ejve().__n57fceb721bad36cdb2c01b3f().GetName() == StringTable5.Lookup(-845038822) && !fontObject.ejve().__n894cf9bd7ec55d5e8677d325().bkkg())
                {
                    glyphId = fontObject.ejve().__n894cf9bd7ec55d5e8677d325().bkki(glyphIndex);
                    if (glyphId == 0u)
                    {
                        glyphId = (uint)glyphIndex;
                    }
                }
                else
                {
                    glyphId = (uint)glyphIndex;
                }
            }

            RegisterGlyph(font, glyphId, ch);
            font.gftl(glyphId);
            // Each character's glyph id becomes four digits from apbr, joined pairwise by apbd and
            // appended in order.
            char[] digits = MathHelper.apbr((int)glyphId, 4);
            string hex = string.Empty;
            hex += MathHelper.apbd(digits[0], digits[1]).ToString();
            hex += MathHelper.apbd(digits[2], digits[3]).ToString();
            encoded += hex;
        }

        PdfString result = PdfObjectFactory.fpxv(encoded, (INodeContainer)fontObject, true) as PdfString;
        result.SetBorder(fontObject.__naf64ae9e169dfff8304d420d());
        return result;
    }

    /// <summary>
    /// Records the character under the code the font maps glyphId to. It uses the holder
    /// PrepareSubset stored on the resource or, failing that, the font object's own.
    /// </summary>
    private void RegisterGlyph(FontResource2 font, uint glyphId, char ch)
    {
        FontObject fontObject = font.gfte() as FontObject;
        uint code = fontObject.ejvg().__n9867027d5c2d0564a4f0f001().__n69d619d717e0c84e7a1b4f3c((int)glyphId);
        if (code == 0u)
        {
            return;
        }

        FontProgramHolder program = font.gftg();
        if (program == null)
        {
            program = fontObject.__n6986dd290cd8d50328a491e5();
        }

        // The first character seen for a code is kept; later characters with the same code do not
        // overwrite it.
        if (!program.furk().__n55d3c08c886835b512879208(code))
        {
            program.furk().__n5fda46c6e340fea460f0ff1c(code, ch);
        }
    }

    /// <summary>
    /// Serializes the prepared program into a new stream on the font object, attaches it, and
    /// refreshes the CID widths. The almr call on cidFont runs even when no holder was prepared.
    /// </summary>
    private void WriteSubset(FontResource2 font)
    {
        FontObject fontObject = font.gfte() as FontObject;
        CidFont cidFont = fontObject.ejve() as CidFont;
        cidFont.almr(PdfObjectFactory.fqak((INodeContainer)cidFont, StringTable5.Lookup(-845090734), StringTable5.Lookup(-845088847), 0));
        FontProgramHolder program = font.gftg();
        // PrepareSubset stores a holder only when the font object had none, so fonts that already
        // carried one stop here.
        if (program == null)
        {
            return;
        }

        program.furk().__n71ef66ccbf3c171b614f60ae();
        Appearance descriptor;
        IFlowNode stream;
        muz writer = new muz(fontObject);
        // The descriptor holds four entries, among them the program's label and the CID font's
        // __n11540b7ae4e1877c796dad3b value, and becomes the new stream's dictionary.
        descriptor = PdfObjectFactory.fpxy((INodeContainer)fontObject);
        ((INamedNodeCollection)descriptor).Add(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.fpxp(StringTable5.Lookup(-845032028)));
        ((INamedNodeCollection)descriptor).Add(StringTable5.Lookup(-845029341), (PdfObject)PdfObjectFactory.fpxp(program.GetLabel()));
        ((INamedNodeCollection)descriptor).Add(StringTable5.Lookup(-845038644), (PdfObject)cidFont.__n11540b7ae4e1877c796dad3b());
        ((INamedNodeCollection)descriptor).Add(StringTable5.Lookup(-845031553), (PdfObject)PdfObjectFactory.fpxx(0));
        stream = PdfObjectFactory.fpxr((INodeContainer)fontObject, fontObject.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)descriptor);
        program.SetContext(stream.__n2ac0737d8fb08834d040709b());
        // The serialized program is passed through the FlateDecode filter, and the result is
        // written into the stream's context with FlateDecode named as its filter.
        byte[] data = CipherFactory.bops(FilterKind.FlateDecode).__n6c04551140b4a8a87170a6d6(writer.__nd8419cefb82214596d461213((CharClassMatcher)program), new object[0]);
        program.SetContext(stream.__n2ac0737d8fb08834d040709b());
        program.GetContext().__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.bopq(FilterKind.FlateDecode), program.GetContext(), new System.IO.MemoryStream(data));
        fontObject.__n829b34d5c3a64aca8bbc39c2(program);
        UpdateWidths(font);
        font.gftk();
    }

    /// <summary>
    /// Creates and stores a TrueType program holder on the resource unless the font object already
    /// has a program.
    /// </summary>
    private void PrepareSubset(FontResource2 font)
    {
        FontObject fontObject = font.gfte() as FontObject;
        if (fontObject.__n6986dd290cd8d50328a491e5() != null)
        {
            return;
        }

        fontObject.ejve();
        FontProgramHolder program = (FontProgramHolder)ImageReader.bswc(CharClassMatcher.LoadOptions2.TrueType, StringTable5.Lookup(-844128235), true, StringTable5.Lookup(-845090734), StringTable5.Lookup(-845088847), 0);
        program.furk().__n13bac67e79b4d669b7015dc5();
        font.gfth(program);
        font.gftj();
    }

    private void PrepareSubsets(System.Collections.Generic.Dictionary<int, FontResource2> fonts)
    {
        foreach (int key in fonts.Keys)
        {
            PrepareSubset(fonts[key]);
        }
    }

    private void WriteSubsets(System.Collections.Generic.Dictionary<int, FontResource2> fonts)
    {
        foreach (int key in fonts.Keys)
        {
            WriteSubset(fonts[key]);
        }
    }

    /// <summary>
    /// Stores a scaled width for each glyph id on the resource. Each width is keyed by the original
    /// id, even when the measurement used the id mapped through bkjy.
    /// </summary>
    private void UpdateWidths(FontResource2 font)
    {
        CidFont cidFont = (font.gfte() as FontObject).ejve() as CidFont;
        try
        {
            bool changed = false;
            uint[] glyphIds = font.gfti();
            for (int index = 0; index < glyphIds.Length; index++)
            {
                double width;
                uint glyphId = glyphIds[index];
                uint mapped = glyphId;
                if (cidFont.__n894cf9bd7ec55d5e8677d325() != null && !cidFont.__n894cf9bd7ec55d5e8677d325().bkkg())
                {
                    mapped = (uint)cidFont.__n894cf9bd7ec55d5e8677d325().bkjy((int)glyphId);
                }

                width = FontMath.fjsz(cidFont.__nfdba9b1932336ea9e0d8addd(), (Glyph)new Version2(mapped));
                // Zero widths are not stored, and almt runs only if at least one width was stored.
                if (width != 0d)
                {
                    width = FontMath.fjtd(width, cidFont.__nfdba9b1932336ea9e0d8addd());
                    cidFont.__nff956440da1024c4ebc908ed().cgmm((int)glyphId, width);
                    changed = true;
                }
            }

            if (changed)
            {
                cidFont.almt();
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Maps each page to the font resources it uses, keyed by the page's own resource names. Pages
    /// with none are left out and freed at once.
    /// </summary>
    private System.Collections.Generic.Dictionary<DraneZo.Page, System.Collections.Generic.Dictionary<string, FontResource2>> CollectPageFonts(System.Collections.Generic.Dictionary<int, FontResource2> fonts)
    {
        System.Collections.Generic.Dictionary<DraneZo.Page, System.Collections.Generic.Dictionary<string, FontResource2>> result = new System.Collections.Generic.Dictionary<DraneZo.Page, System.Collections.Generic.Dictionary<string, FontResource2>>();
        for (int pageNumber = 1; pageNumber <= document.Pages.Count; pageNumber++)
        {
            DraneZo.Page page = document.Pages.hihi(pageNumber);
            System.Collections.Generic.Dictionary<string, FontResource2> pageFonts = new System.Collections.Generic.Dictionary<string, FontResource2>();
            if (page.Resources.Fonts != null)
            {
                ResourceMap<string, DraneZo.Text.Font> fontMap = page.Resources.Fonts.hjkm();
                foreach (string name in fontMap.Keys)
                {
                    // The active program's depth is the key used to match a page font against the
                    // runtime table.
                    int id = fontMap[name].GetActiveProgram().GetDepth();
                    if (fonts.ContainsKey(id))
                    {
                        pageFonts.Add(name, fonts[id]);
                    }
                }
            }

            if (pageFonts.Count != 0)
            {
                result.Add(page, pageFonts);
            }
            else
            {
                page.FreeMemory();
                if (page.hide != null)
                {
                    page.hide.FreeMemory();
                }
            }
        }

        return result;
    }

    private System.Collections.Generic.Dictionary<int, FontResource2> SelectPending(System.Collections.Generic.Dictionary<int, FontResource2> fonts)
    {
        System.Collections.Generic.Dictionary<int, FontResource2> result = new System.Collections.Generic.Dictionary<int, FontResource2>();
        foreach (int key in fonts.Keys)
        {
            if (fonts[key].gftf())
            {
                continue;
            }

            result.Add(key, fonts[key]);
        }

        return result;
    }

    /// <summary>
    /// Removes every entry whose __n1c2fd2dda185ca8e22762024() equals its gftf(). The keys are
    /// collected first because a Dictionary cannot be modified while it is being enumerated.
    /// </summary>
    private void RemoveUpToDate(System.Collections.Generic.Dictionary<int, FontResource2> fonts)
    {
        System.Collections.Generic.List<int> keysToRemove = new System.Collections.Generic.List<int>();
        foreach (int key in fonts.Keys)
        {
            if (fonts[key].gfte().__n1c2fd2dda185ca8e22762024() != fonts[key].gftf())
            {
                continue;
            }

            keysToRemove.Add(key);
        }

        foreach (int key in keysToRemove)
        {
            fonts.Remove(key);
        }
    }
}
