/*
 * Stores attributes under a key of attribute type and member name, each entry tagged with the type
 * it was registered for. Lookups pick the entry whose declaring type lies closest to the queried
 * type. AddAttribute builds the key from the attribute's runtime type, while GetAttribute<T> looks
 * it up by typeof(T). Copy replays every entry through AddAttribute, so the new registry gets its
 * own lists but reuses the same attribute objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

sealed class AttributeRegistry
{
    /// <summary>
    /// Each list keeps registration order, which GetAttribute relies on to break ties; AddAttribute
    /// keeps duplicates out of it.
    /// </summary>
    private readonly Dictionary<AttributeKey2, List<AttributeEntry>> entries = new Dictionary<AttributeKey2, List<AttributeEntry>>();

    #region Helpers

    private struct AttributeKey2
    {
        public readonly Type targetType;
        public readonly string memberName;

        public AttributeKey2(Type targetType, string memberName)
        {
            this.targetType = targetType;
            this.memberName = memberName;
        }

        /// <summary>
        /// Type is compared by reference and the name by string.Equals, so name matching is
        /// case-sensitive; a null memberName makes Equals and GetHashCode throw
        /// NullReferenceException.
        /// </summary>
        public override bool Equals(object obj) => obj != null && obj is AttributeKey2 other && targetType == other.targetType && memberName.Equals(other.memberName);

        public override int GetHashCode() => targetType.GetHashCode() ^ memberName.GetHashCode();
    }

    private sealed class AttributeEntry
    {
        public readonly Type declaringType;
        public readonly Attribute attribute;

        public AttributeEntry(Type declaringType, Attribute attribute)
        {
            this.declaringType = declaringType;
            this.attribute = attribute;
        }

        /// <summary>
        /// Two entries are duplicates when they share a declaring type and attribute.Equals holds,
        /// which for System.Attribute compares field values rather than references.
        /// </summary>
        public override bool Equals(object obj) => obj != null && obj is AttributeEntry other && declaringType == other.declaringType && attribute.Equals(other.attribute);

        public override int GetHashCode() => HashCombiner.cwmd(declaringType.GetHashCode(), attribute.GetHashCode());

        /// <summary>
        /// Counts steps from the queried type through BaseTypeResolver.cwmx until null: 1 when the
        /// type is the declaring type itself, 2 one step up, and so on. An interface match returns
        /// the number of types visited, so it ranks behind any class match found on the way; 0
        /// means no match.
        /// </summary>
        public int MatchDistance(Type type)
        {
            int distance = 0;
            for(Type current = type; current != null; current = BaseTypeResolver.cwmx(current))
            {
                distance++;
                if(current == declaringType) return distance;
            }
            if(type.GetInterfaces().Contains(declaringType)) return distance;
            return 0;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Keys use typeof(T) exactly, so a query for a base attribute type misses derived attributes.
    /// The smallest distance above 0 wins and ties keep the earlier entry. Returns null when nothing
    /// matches.
    /// </summary>
    public T GetAttribute<T>(Type type, string memberName) where T : Attribute
    {
        if(entries.TryGetValue(new AttributeKey2(typeof(T), memberName), out var list))
        {
            // 0 doubles as "nothing found yet", which is safe because MatchDistance never returns
            // a positive 0.
            int best = 0;
            AttributeEntry bestEntry = null;
            foreach(AttributeEntry entry in list)
            {
                int distance = entry.MatchDistance(type);
                // Example: entries for Base (distance 2) and Derived (distance 1), queried with
                // Derived, give the Derived entry.
                if(distance > 0 && (best == 0 || distance < best))
                {
                    best = distance;
                    bestEntry = entry;
                }
            }
            if(best > 0) return (T) bestEntry.attribute;
        }
        return default(T);
    }

    /// <summary>
    /// The key uses attribute.GetType(), so an attribute subclass is stored under its own type and
    /// only found by GetAttribute with exactly that type.
    /// </summary>
    public void AddAttribute(Type type, string memberName, Attribute attribute)
    {
        AttributeEntry entry = new AttributeEntry(type, attribute);
        AttributeKey2 key = new AttributeKey2(attribute.GetType(), memberName);
        List<AttributeEntry> list;
        if(!entries.TryGetValue(key, out list))
        {
            list = new List<AttributeEntry>();
            entries.Add(key, list);
        }
        else
        if(list.Contains(entry)) throw new InvalidOperationException(string.Format(StringTable2.GetString2(-1500549016), attribute, type.FullName, memberName));
        list.Add(entry);
    }

    /// <summary>
    /// Going through AddAttribute re-applies the duplicate check, which cannot fire because the
    /// source lists are already duplicate-free.
    /// </summary>
    public AttributeRegistry Copy()
    {
        AttributeRegistry copy = new AttributeRegistry();
        foreach(KeyValuePair<AttributeKey2, List<AttributeEntry>> pair in entries)
        {
            foreach(AttributeEntry entry in pair.Value)
            copy.AddAttribute(entry.declaringType, pair.Key.memberName, entry.attribute);
        }
        return copy;
    }

    public void AddAttribute<TClass>(System.Linq.Expressions.Expression<Func<TClass, object>> property, Attribute attribute)
    {
        // PropertyResolver.drfp turns the lambda into a member whose Name becomes the key's member
        // name, registered for typeof(TClass).
        var info = PropertyResolver.drfp(property);
        AddAttribute(typeof(TClass), info.Name, attribute);
    }

    #endregion
}
