/*
 * Holds one TrieNode, given once at construction and never replaced, and hands it back to callers
 * through GetContext.
 */
namespace Project.Extracters.DocumentStructureProvider.dietime
{
    internal abstract class ContextHolder2
    {
        private readonly TrieNode context;

        protected ContextHolder2(TrieNode node)
        {
            context = node;
        }

        internal TrieNode GetContext()
        {
            var node = context;
            return node;
        }
    }
}
