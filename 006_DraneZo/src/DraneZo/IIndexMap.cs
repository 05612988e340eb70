/*
 * Maps LookupKey entries to and from uint indexes and keys, and adds zqn entries at given indexes.
 */
namespace DraneZo
{
    internal interface IIndexMap
    {
        uint GetIndex(LookupKey key);
        void SetIndex(uint key, uint index);
        LookupKey GetEntry(uint index);
        LookupKey GetEntryByKey(uint key);
        LookupKey AddEntry(zqn entry, uint index);
    }
}
