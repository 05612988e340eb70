/*
 * Builds a page rule from a selector block by parsing the block's component values twice: once as
 * declarations, and once, with a fresh reader, for the page selectors.
 */
using System;
using System.Collections.Generic;

    internal static class StylesheetLoader
    {
        internal static PageRule2 LoadStylesheet(SelectorBlock block, ValueItemList errors)
        {
            if (block == null)
                throw new ArgumentNullException(StringResolver.Resolve(-1069141739));

            DeclarationCollection semantics;
            PageRule2.PageSelectorList result = null;
            PageRule2 resultx;

            PageRule2.PageSize brk = PageRule2.PageSize.Empty;
            semantics = CssTreeParser.ParseDeclarationList(new ComponentValueReader(block.GetComponentValues()), true, errors);
            // The page-size declaration is pulled out and removed, so it is kept as the rule's
            // page size instead of as an ordinary declaration.
            if (semantics.Contains(StringResolver.Resolve(-1069057571)))
            {
                brk = (PageRule2.PageSize)semantics[StringResolver.Resolve(-1069057571)];
                semantics.Remove(StringResolver.Resolve(-1069057571));
            }

            if (CollectionHelpers.IsEmpty<ComponentValue>(block.GetComponentValues()) == false)
            {
                var queue = new ComponentValueReader(block.GetComponentValues());

                // A selector parse failure voids the whole rule. A block with only whitespace
                // skips this step and builds a rule from declarations alone.
                if (queue.IsRestWhitespace() == false)
                {
                    result = StyleParser.ParseDeclarations(queue, errors);
                    if (result == null)
                        return null;
                }
            }

            if (result != null)
            {
                resultx = new PageRule2(result, semantics);
            }
            else
            {
                resultx = new PageRule2(semantics);
            }

            if (!brk.IsDefault)
                resultx.SetPageSize(brk);

            return resultx;
        }
    }
