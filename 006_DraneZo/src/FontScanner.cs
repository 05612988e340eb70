/*
 * Records, for each font, where the document uses it. For every page, and for each form in that
 * page's resources, it first registers the fonts declared in the resources. It then walks the
 * operator list, tracking the current font across graphics-state saves and restores. Entries live
 * in one map keyed by the font's __nfd0b... value and are created the first time a key is seen.
 * After all pages are done, each entry whose emfg() is false gets emfl().
 */
using DraneZo;
using DraneZo.Text;

internal sealed class FontScanner
{
    private Document document;
    /// <summary>
    /// Keyed by the integer from __nfd0b..., so fonts that share that value share a single rkx
    /// entry across all pages and forms.
    /// </summary>
    private AttributeMap<int, rkx> fonts = new AttributeMap<int, rkx>();
    public FontScanner(Document document)
    {
        this.document = document;
    }
    public void ProcessPages()
    {
        Page page = null;

        foreach (Page current in document.Pages)
        {
            page = current;
            int pageIndex = page.hbfh.__ned39dfaaac3d6a5ffd920386().__nfd0b74223f0ef8ff26eaae24();
            DraneZo.OperatorCollection contents = page.Contents;
            Resources resources = page.Resources;
            ScanContents(pageIndex, contents, resources);
            // Forms are scanned with their own index, operators and resources. They are taken only
            // from page.Resources.Forms, so forms listed in another form's resources are not
            // visited by this loop.
            foreach (XForm form in page.Resources.Forms)
            {
                ScanContents(form.heek.__nfd0b74223f0ef8ff26eaae24(), form.Contents, form.GetResources());
            }
        }

        // Runs once, after every page and every form has been scanned.
        foreach (int key in fonts.Keys)
        {
            if (!fonts[key].emfg())
            {
                fonts[key].emfl();
            }
        }
    }
    private void ScanContents(int index, DraneZo.OperatorCollection operators, Resources resources)
    {
        // Operators without font resources skip this registration step but still go through the
        // operator walk below.
        if (resources.Fonts != null)
        {
            foreach (string name in resources.Fonts.hcrj().__nb16a38eae298363a9806b265())
            {
                string fontName = name;
                IExpressionEvaluator font = resources.Fonts[fontName].hcqm();
                if (!fonts.ContainsKey(font.__nfd0b74223f0ef8ff26eaae24()))
                {
                    fonts[font.__nfd0b74223f0ef8ff26eaae24()] = new rkx(font);
                }

                fonts[font.__nfd0b74223f0ef8ff26eaae24()].emfi(index, operators, resources, fontName);
            }
        }

        System.Collections.Generic.Stack<IExpressionEvaluator> stack = new System.Collections.Generic.Stack<IExpressionEvaluator>();
        // The null sentinel means the first unmatched restore resets currentFont to null. For
        // example, with operators GRestore, GRestore, the first pops null and empties the stack,
        // and the second is skipped by the Count check.
        stack.Push(null);
        IExpressionEvaluator currentFont = null;
        // The operator collection is indexed from 1 through Count inclusive.
        for (int position = 1; position <= operators.Count; position++)
        {
            DraneZo.Operator op = operators[position];
            if (op is DraneZo.Operators.GSave)
            {
                stack.Push(currentFont);
            }
            else if (op is DraneZo.Operators.GRestore)
            {
                if (stack.Count > 0)
                {
                    currentFont = stack.Pop();
                }
            }
            else
            {
                // Operators that are not a save, a restore or a text operator do not affect font
                // tracking.
                if (op is not DraneZo.Operators.TextOperator textOperator)
                {
                    continue;
                }
                if (op is DraneZo.Operators.SelectFont)
                {
                    string selectedName = (op as DraneZo.Operators.SelectFont).Name;
                    // The font is looked up by the operator's Name in the resources of the content
                    // being scanned, not the page's.
                    currentFont = resources.Fonts[selectedName].hcqm();
                }

                // Text operators that come before any font is selected in this content are not
                // recorded.
                if (currentFont != null)
                {
                    if (!fonts.ContainsKey(currentFont.__nfd0b74223f0ef8ff26eaae24()))
                    {
                        fonts[currentFont.__nfd0b74223f0ef8ff26eaae24()] = new rkx(currentFont);
                    }

                    fonts[currentFont.__nfd0b74223f0ef8ff26eaae24()].emfi(index, operators, resources, textOperator);
                }
            }
        }
    }
};
