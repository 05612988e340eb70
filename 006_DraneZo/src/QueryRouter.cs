/*
 * Routes integer queries to at most one primary and one fallback rule, chosen from the rule
 * descriptors given at construction. The constructor hands each descriptor to Register and then
 * calls Seal. Register keeps the last primary and last fallback rule, ignores secondary and
 * tertiary rules, and rejects anything else. The query methods forward to the kept rule's Matches
 * or Lookup, and return false or -1 when that rule is absent. Static helpers map between kind
 * strings, kind ids 1 to 4 and rule objects; these ids equal the GetSize each rule class reports.
 */
using System;
using System.Collections.Generic;

internal sealed class QueryRouter : Registry
{
    /// <summary>
    /// Only Register sets this field, and it stays null until a primary rule is registered.
    /// </summary>
    private QueryRouter.PrimaryRule m_primaryRule;
    private QueryRouter.FallbackRule m_fallbackRule;

    /// <summary>
    /// Creates the router.
    /// </summary>
    /// <param name="converterList">Rules to register.</param>
    public QueryRouter(List<Descriptor4> converterList) : base(null, new Dictionary<Registry.Selector2, List<string>>(0))
    {
        // A null or empty list throws before any rule is registered. The base registry is built
        // with a null first argument and an empty selector map of capacity 0.
        if (converterList is null || converterList.Count == 0)
        {
            throw new Exception(StringDecoder2.GetString(1579571098));
        }

        // Descriptors are read in list order, so when several primary or several fallback rules
        // are given, the later one overwrites the earlier.
        var e = new ListCursor3<Descriptor4>(converterList);

        while (e.MoveNext())
        {
            var conv = e.Next();
            // Every element must be an AbstractSymbol, and the first one that is not aborts
            // construction with an exception.
            if (conv is AbstractSymbol a)
            {
                Register(a);
            }
            else
            {
                throw new Exception(StringDecoder2.GetString(1579571124));
            }
        }

        // Seal runs only after every descriptor has been registered.
        Seal();
    }

    /// <summary>
    /// Registers a rule.
    /// </summary>
    /// <param name="conv">Rule to register.</param>
    protected override void Register(Descriptor4 conv)
    {
        // set links to specified types only.
        if (conv is QueryRouter.PrimaryRule a)
        {
            m_primaryRule = a;
            return;
        }

        // Secondary and tertiary rules are accepted but not stored, since the router has no field
        // for them and no query that uses them.
        if (conv is QueryRouter.SecondaryRule || conv is QueryRouter.TertiaryRule)
        {
            return;
        }

        if (conv is QueryRouter.FallbackRule s)
        {
            m_fallbackRule = s;
            return;
        }

        // Any other descriptor type throws NotSupportedException, and its message ends with the
        // descriptor's string form.
        throw new NotSupportedException(StringDecoder2.GetString(1579570785) + conv);
    }

    /// <summary>
    /// Returns false when no primary rule is registered. Otherwise the rule compares the value it
    /// looks up for sourcePathElem with path.
    /// </summary>
    public bool IsPrimaryMatch(int sourcePathElem, int path)
    {
        if (this.m_primaryRule is not null)
        {
            return this.m_primaryRule.Matches(sourcePathElem, path);
        }

        return false;
    }

    /// <summary>
    /// A result of -1 means either no primary rule or a rule without a source, so callers cannot
    /// tell these cases apart from a looked-up value of -1.
    /// </summary>
    public int GetPrimaryValue(int sourcePathElem)
    {
        if (this.m_primaryRule is not null)
        {
            return this.m_primaryRule.Lookup(sourcePathElem);
        }

        return -1;
    }

    public bool IsFallbackMatch(int sourcePathElem, int path)
    {
        if (this.m_fallbackRule is not null)
        {
            return this.m_fallbackRule.Matches(sourcePathElem, path);
        }

        return false;
    }

    public int GetFallbackValue(int sourcePathElem)
    {
        if (this.m_fallbackRule is not null)
        {
            return this.m_fallbackRule.Lookup(sourcePathElem);
        }

        return -1;
    }

    /// <summary>
    /// Converts the kind string to the kind id.
    /// </summary>
    /// <param name="path">The kind string.</param>
    /// <returns>The kind id, or -1.</returns>
    public static int ParseKind2(string path)
    {
        // The input is lowercased with the current culture and then compared ordinally with
        // String.Equals. A null path throws NullReferenceException here.
        var tmpPath = path.ToLower();
        int ret;

        // Ids 1 to 4 match the strings KindName returns and the kind ids CreateRule accepts. Any
        // other string gives -1.
        if (tmpPath.Equals(StringDecoder2.GetString(1579570706)))
        {
            ret = 1;
        }
        else if (tmpPath.Equals(StringDecoder2.GetString(1579570749)))
        {
            ret = 2;
        }
        else if (tmpPath.Equals(StringDecoder2.GetString(1579570891)))
        {
            ret = 3;
        }
        else if (tmpPath.Equals(StringDecoder2.GetString(1579570903)))
        {
            ret = 4;
        }
        else
        {
            ret = -1;
        }

        return ret;
    }

    /// <summary>
    /// Converts the kind id to string.
    /// </summary>
    /// <param name="path">The kind id.</param>
    /// <returns>The kind string.</returns>
    public static string KindName(int path)
    {
        string ret = null;

        // For ids 1 to 4 this returns the same decoded strings ParseKind2 compares against. Every
        // other id, including -1 from a failed parse, maps to one separate default string.
        switch (path)
        {
            case 1:
                ret = StringDecoder2.GetString(1579570706);
                break;
            case 2:
                ret = StringDecoder2.GetString(1579570749);
                break;
            case 3:
                ret = StringDecoder2.GetString(1579570891);
                break;
            case 4:
                ret = StringDecoder2.GetString(1579570903);
                break;
            default:
                ret = StringDecoder2.GetString(1580350103);
                break;
        }

        return ret;
    }

    /// <summary>
    /// Creates a rule of the given kind.
    /// </summary>
    /// <returns>The rule, or null for an unknown kind.</returns>
    public static Descriptor4 CreateRule(int pathType, string sourcePath, int startPathElem, int et, int mode, ParserBase info, List<object> propertyToConvert)
    {
        Descriptor4 ret = null;

        // pathType uses the same ids as ParseKind2, matching the GetSize of the rule built: 1
        // primary, 2 secondary, 3 tertiary, 4 fallback. An unknown id returns null, while an
        // unsupported mode throws from the nested Create.
        switch (pathType)
        {
            case 1:
                ret = QueryRouter.PrimaryRule.Create(sourcePath, startPathElem, et, mode, info, propertyToConvert);
                break;
            case 2:
                ret = QueryRouter.SecondaryRule.Create(sourcePath, startPathElem, et, mode, info, propertyToConvert);
                break;
            case 3:
                ret = QueryRouter.TertiaryRule.Create(sourcePath, startPathElem, et, mode, info, propertyToConvert);
                break;
            case 4:
                ret = QueryRouter.FallbackRule.Create(sourcePath, startPathElem, et, mode, info, propertyToConvert);
                break;
        }

        return ret;
    }

    /// <summary>
    /// Only primary and fallback rules declare Matches and Lookup, which are what the router's
    /// query methods call.
    /// </summary>
    internal abstract class PrimaryRule : AbstractSymbol
    {
        public override int GetSize()
        {
            return 1;
        }

        internal static AbstractSymbol Create(string sourcePath, int startPathElem, int et, int mode, ParserBase info, List<object> propertyToConvert)
        {
            // Only mode 1 is supported, and it builds the matching leaf class. Any other mode
            // throws NotSupportedException, and the other three Create methods follow the same
            // pattern.
            switch (mode)
            {
                case 1:
                    return new QueryRouter.PrimaryLeaf(sourcePath, startPathElem, et, mode, info, propertyToConvert);
            }

            throw new NotSupportedException();
        }

        public abstract bool Matches(int p0, int p1);
        public abstract int Lookup(int p0);
    }

    private sealed class PrimaryLeaf : PrimaryRule
    {
        public override List<object> GetItems()
        {
            return null;
        }

        /// <summary>
        /// Treats every primary rule as matching, whatever its source path or mode.
        /// </summary>
        public override bool Matches(Descriptor4 conv)
        {
            return (conv is QueryRouter.PrimaryRule) == true;
        }

        /// <summary>
        /// Example: if the source's ValueBetween(7, 0) yields 3, then Matches(7, 3) is true and
        /// Lookup(7) returns 3. With no source, Matches is false and Lookup returns -1.
        /// </summary>
        public override bool Matches(int sourcePathElem, int path)
        {
            IIntOperations node = GetAapoSource();
            return node is not null && node.ValueBetween(sourcePathElem, 0) == path;
        }
        public override int Lookup(int sourcePathElem)
        {
            IIntOperations node = GetAapoSource();
            if (node is not null)
            {
                return node.ValueBetween(sourcePathElem, 0);
            }

            return -1;
        }
    }

    private abstract class SecondaryRule : AbstractSymbol
    {
        public override int GetSize()
        {
            return 2;
        }

        internal static AbstractSymbol Create(string sourcePath, int startPathElem, int et, int mode, ParserBase info, List<object> propertyToConvert)
        {
            switch (mode)
            {
                case 1:
                    return new QueryRouter.SecondaryLeaf(sourcePath, startPathElem, et, mode, info, propertyToConvert);
            }

            throw new NotSupportedException();
        }
    }

    private sealed class SecondaryLeaf : SecondaryRule
    {
        public override List<object> GetItems()
        {
            return null;
        }

        public override bool Matches(Descriptor4 conv)
        {
            return (conv is QueryRouter.SecondaryRule) == true;
        }
    }

    private sealed class TertiaryLeaf : TertiaryRule
    {
        public override List<object> GetItems()
        {
            return null;
        }

        public override bool Matches(Descriptor4 conv)
        {
            return (conv is QueryRouter.TertiaryRule) == true;
        }
    }

    private abstract class TertiaryRule : AbstractSymbol
    {
        public override int GetSize()
        {
            return 3;
        }

        internal static AbstractSymbol Create(string sourcePath, int startPathElem, int et, int mode, ParserBase info, List<object> propertyToConvert)
        {
            switch (mode)
            {
                case 1:
                    return new QueryRouter.TertiaryLeaf(sourcePath, startPathElem, et, mode, info, propertyToConvert);
            }

            throw new NotSupportedException();
        }
    }

    private abstract class FallbackRule : AbstractSymbol
    {
        public override int GetSize()
        {
            return 4;
        }

        internal static AbstractSymbol Create(string sourcePath, int startPathElem, int et, int mode, ParserBase info, List<object> propertyToConvert)
        {
            switch (mode)
            {
                case 1:
                    return new QueryRouter.FallbackLeaf(sourcePath, startPathElem, et, mode, info, propertyToConvert);
            }

            throw new NotSupportedException();
        }

        public abstract bool Matches(int p0, int p1);
        public abstract int Lookup(int p0);
    }

    private sealed class FallbackLeaf : FallbackRule
    {
        public override List<object> GetItems()
        {
            return null;
        }

        public override bool Matches(Descriptor4 conv)
        {
            return (conv is QueryRouter.FallbackRule) == true;
        }

        /// <summary>
        /// Uses the same ValueBetween(sourcePathElem, 0) comparison as PrimaryLeaf, so primary and
        /// fallback rules differ only in which router field holds them.
        /// </summary>
        public override bool Matches(int sourcePathElem, int path)
        {
            IIntOperations node = GetAapoSource();
            return node is not null && node.ValueBetween(sourcePathElem, 0) == path;
        }

        public override int Lookup(int sourcePathElem)
        {
            IIntOperations node = GetAapoSource();
            if (node is not null)
            {
                return node.ValueBetween(sourcePathElem, 0);
            }

            return -1;
        }
    }
}
