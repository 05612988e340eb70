/*
 * Maps Token keys to Token values in a ConditionalWeakTable, which matches keys by reference and
 * keeps an entry only while its key is still referenced elsewhere. Set replaces any earlier value.
 * Get returns Token.Empty for a missing key, so only ContainsKey tells a missing key from one
 * stored with Token.Empty.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class WeakValueCache : DocumentComponent
{
    //using a ConditionalWeakTable rather than a regular Dictionary:
    //objects that have already been mapped to pdf objects, using weak references so they don't
    //prevent garbage collection.
    private readonly System.Runtime.CompilerServices.ConditionalWeakTable<Token, Token> mappedXpsToPdfIndexMap =
        new System.Runtime.CompilerServices.ConditionalWeakTable<Token, Token>();

    public WeakValueCache(Matcher matcher) : base(matcher) { }

    internal bool ContainsKey(Token key)
    {
        Token dummy;
        return mappedXpsToPdfIndexMap.TryGetValue(key, out dummy);
    }

    internal bool RemoveKey(Token key)
    {
        return mappedXpsToPdfIndexMap.Remove(key);
    }

    internal void Set(Token key, Token value)
    {
        // Debug logging is skipped only for the key equal to the log context's default key.
        if (!ObjectComparer.AreEqual(key, LogContext.GetDefaultKey()))
        {
            LoggerExtensions.Debug(LogContext.GetLogger(), StringTable.Get(517152120) + ((object)key == null ? null : key.ToString()));
        }

        // ConditionalWeakTable.Add throws if the key is already present, so any old entry is
        // removed first; Remove on an absent key just returns false.
        mappedXpsToPdfIndexMap.Remove(key);
        mappedXpsToPdfIndexMap.Add(key, value);
    }

    internal Token Get(Token key)
    {
        if (mappedXpsToPdfIndexMap.TryGetValue(key, out Token value))
        {
            return value;
        }
        else
        {
            return Token.Empty;
        }
    }
}
