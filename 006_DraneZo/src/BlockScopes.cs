/*
 * Opens a block scope over a list of blocks at a given index and hands it back as an IDisposable
 * for the caller to dispose.
 */
using System;
using System.Collections.Generic;

internal static class BlockScopes
{
    internal static class Lists
    {
        public static IDisposable ForBlocks(List<Block> blocks, BlockContext context, int index)
        {
            // The tuple pairs the index with an empty string, so callers supply only the index.
            var scope = BlockScope.Begin(blocks, context, new Tuple<int, string> (index, string.Empty));
            return scope;
        }
    }
}
