using System;

/// <summary>
///     Keeps a pool of unique strings.
/// </summary>
internal sealed class StringPool
{
    /// <summary>
    ///     Gets the singleton instance of this class.
    /// </summary>
    private static StringPool instance;

    /// <summary>
    ///     Gets the list of strings in this interface.
    /// </summary>
    private readonly System.Collections.Generic.List<string> strings;

    /// <summary>
    ///     Initializes a new instance of the <see cref="StringPool"/> class.
    /// </summary>
    private StringPool()
    {
        // Add string.Empty to enable referential equality
        this.strings = new System.Collections.Generic.List<string>() { string.Empty };
    }

    /// <summary>
    ///     The lock instance for synchronization.
    /// </summary>
    private static readonly object syncRoot = new object();

    /// <summary>
    ///     Gets an instance of the <see cref="StringPool"/> class.
    /// </summary>
    /// <returns>Returns instance of class.</returns>
    internal static StringPool GetInstance()
    {
        // Double-checked creation: the second check under the lock stops two threads from both
        // creating an instance.
        if (instance == null)
        {
            lock (syncRoot)
            {
                if (instance == null)
                    instance = new StringPool();
            }
        }

        return instance;
    }

    /// <summary>
    ///     Retrieves the system interface for the given string.
    /// </summary>
    /// <param name="equalObject">
    ///     The given string for which to retrieve the interned string.
    /// </param>
    /// <returns>
    ///     The system interface for <paramref name="equalObject"/> if it exists in the system interface; 
    ///     otherwise adds a string representing the given string.
    /// </returns>
    public string Intern(string equalObject)
    {
        // Lookup is a linear scan, so each call costs O(n) in the number of pooled strings.
        var selfPara = new StringPool.StringMatch();
        selfPara.Target = equalObject;
        // The lookup and add run under the lock, so concurrent calls cannot add duplicates.
        lock (syncRoot)
        {
            var _res = strings.Find(selfPara.Matches);
            if (_res != null)
                return _res;
            // The first string seen becomes the canonical copy, and later equal strings return that
            // same reference.
            this.strings.Add(selfPara.Target);
            return selfPara.Target;
        }
    }

    /// <summary>
    ///     Gets all unique strings array.
    /// </summary>
    internal string[] GetAll()
    {
        // Returns a copy, so callers cannot change the pool through the array.
        var ret = this.strings.ToArray();

        return ret;
    }

    private sealed class StringMatch
    {
        public string Target;

        internal bool Matches(string s)
        {
            var ret = string.Equals(s, this.Target);

            return ret;
        }
    }
}
