/*
 * Indexer holding a count and an offset, with item lookup by index and text read by start and
 * length.
 */
namespace DraneZo
{
    internal interface ICounterState : IIndexer
    {
        int GetCount();
        void SetCount(int count);
        int GetOffset();
        void SetOffset(int offset);
        int GetItemAt(int index);
        string GetRange(int start, int length);
    }
}
