/*
 * Rewrites the text on every page that any loaded font entry reports. Load wraps the document and
 * the depth-keyed font map in a job. Run gathers the distinct page numbers from all entries and
 * visits them in ascending order. On each page it re-encodes the matching text runs, hands the
 * page to the page setter, and then frees the page's memory and its cached copy.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class PageContentRewriter : IIndexedLoader
{
    private readonly Document _documentContext;

    public PageContentRewriter(Document documentContext)
    {
        _documentContext = documentContext;
    }

    public void Load(Dictionary<int, IStyleLoadAlt> fontResource)
    {
        PageRewriteJob strategy = new PageRewriteJob(_documentContext, fontResource);
        strategy.Run();
    }

    private sealed class PageRewriteJob : IPageProcessor
    {
        private Document genBufContext;
        private Dictionary<int, IStyleLoadAlt> neImp;
        public PageRewriteJob(Document genBufContext, Dictionary<int, IStyleLoadAlt> neImp)
        {
            this.genBufContext = genBufContext;
            this.neImp = neImp;
        }

        public void Run()
        {
            // The Contains check keeps each page number once, so a page listed by several entries
            // is rewritten in a single pass that handles all of them.
            List<int> fontpage = new List<int>();
            foreach (int index in neImp.Keys)
            {
                int[] temp = neImp[index].GetPageNumbers();
                for (int i = 0; i < temp.Length; i++)
                {
                    int tem = temp[i];
                    if (!fontpage.Contains(tem))
                    {
                        fontpage.Add(tem);
                    }
                }
            }
            fontpage.Sort();
            var replacer = DocumentLocator.GetPageSetter();
            foreach (int pageIndex in fontpage)
            {
                Page page = genBufContext.Pages.GetPageByNumber(pageIndex);
                RewritePage(page, replacer);
                // Memory is released only after the setter has applied the rewritten page.
                page.FreeMemory();
                if (page.CachedPage != null)
                {
                    page.CachedPage.FreeMemory();
                }
            }
        }

        private void RewritePage(Page page, IPageSetter replacer)
        {
            ProcessPage(page, page.Contents, page.Resources);
            replacer.Apply(page, this);
        }

        public void ProcessPage(Page page, OperatorCollection operators, Resources fontResource)
        {
            if (operators == null || operators.IsContentEmpty())
            {
                return;
            }

            // The collected slots can span nested forms; evalState tracks which form is open for
            // update, starting with the root form.
            ContentProcessor3 visitor = new ContentProcessor3(page, fontResource, operators);
            LayoutSlot[] evalStates = visitor.CollectSlots(string.Empty, false);
            CachedForm evalState = visitor.GetRootForm();
            evalState.BeginUpdate();
            try
            {
                foreach (LayoutSlot slot in evalStates)
                {
                    foreach (TextElement2 forwardTokenState in slot.Elements)
                    {
                        ITextRenderingState tokenTqType = forwardTokenState.GetGraphics().GetRenderingState();
                        // Runs whose rendering depth has no entry in the map are left untouched.
                        if (!neImp.ContainsKey(tokenTqType.GetDepth()))
                        {
                            continue;
                        }

                        var charMapReadErr = neImp[tokenTqType.GetDepth()].GetOutput();
                        // The raw bytes are decoded with the entry's output font to get the text,
                        // and ReplaceText then writes that text back through the same font.
                        string tokenText = forwardTokenState.RawText.Decode(charMapReadErr).GetText();
                        // When a run belongs to a different form, the current form's update is
                        // closed before the new one is opened. This keeps only one form in update
                        // at a time, and the finally block closes whichever form is last.
                        if (forwardTokenState.OwnerForm != evalState)
                        {
                            evalState.EndUpdate();
                            evalState = forwardTokenState.OwnerForm;
                            evalState.BeginUpdate();
                        }

                        forwardTokenState.ReplaceText(charMapReadErr, tokenText, true);
                        // Only a FontObject output also triggers UpdateFont on the run.
                        if (charMapReadErr is FontObject)
                        {
                            forwardTokenState.UpdateFont();
                        }
                    }
                }
            }
            finally
            {
                evalState.EndUpdate();
            }
        }
    }
}
