/*
 * Keyed cache contract with get, add, move, delete, contains and clear, plus a settable
 * ExpirationTime; the mutators report success as a bool.
 */
namespace Galnoras.Storage
{
    using System;

    /// <summary>
    /// Interface for cache
    /// </summary>
    public interface ICache<TKey, TItem>
    {
        TItem Get(TKey key);

        bool Move(TKey sourceKey, TKey targetKey);

        bool Add(TKey key, TItem item);

        bool Delete(TKey key);

        bool Contains(TKey key);

        void Clear();

        TimeSpan ExpirationTime { get; set; }
    }
}
