/*
 * Hands out per-document names, ids and list ordinals. A static dictionary keyed by the document's
 * Guid and guarded by syncRoot keeps one generator per document. GetFor creates it on first
 * request and returns the same one afterwards until Release removes it; after that, a new
 * generator starts every counter from scratch. CreateName normalizes a node's type string, bumps a
 * per-type counter, and joins prefix, type and formatted count. NextId, NextSecondaryId and
 * NextOrder each keep their own counters.
 */
using System;
using System.Collections.Generic;

internal sealed class NameGenerator
{
    private static readonly Dictionary<Guid, NameGenerator> instances = new Dictionary<Guid, NameGenerator>();
    private static readonly object syncRoot = new object();
    private readonly HtmlCssDocument document;
    /// <summary>
    /// Counts per normalized type; a type missing from the map has not been named yet.
    /// </summary>
    private readonly Dictionary<string, int> counters;
    private string prefix;
    private int idCounter;
    private int secondaryIdCounter;
    private int orderedCounter;
    private int unorderedCounter;

    private NameGenerator(HtmlCssDocument document)
    {
        this.document = document;
        this.counters = new Dictionary<string, int>();
        this.prefix = string.Empty;
        this.idCounter = 0;
        this.secondaryIdCounter = 0;
        this.orderedCounter = 0;
        this.unorderedCounter = 0;
    }

    internal static NameGenerator GetFor(HtmlCssDocument document)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069200307));
        }

        NameGenerator block;
        // The lookup and the insert share one lock, so two callers for the same document cannot
        // each add a generator, and Dictionary.Add never meets a duplicate key.
        lock (syncRoot)
        {
            Guid documentGuid = document.GetId();
            if (instances.ContainsKey(documentGuid))
                block = instances[documentGuid];
            else
            {
                NameGenerator newBlock = new NameGenerator(document);
                instances.Add(documentGuid, newBlock);
                block = newBlock;
            }
        }

        return block;
    }

    internal static NameGenerator GetFor(NodeWrapper document)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069200294));
        }
        // Resolves the wrapper to its HtmlCssDocument and reuses the Guid-keyed lookup.
        return NameGenerator.GetFor(document.As());
    }

    internal static bool Release(HtmlCssDocument document)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069200297));
        }
        lock (syncRoot)
        {
            // Returns false when no generator was registered for the document's Guid.
            return instances.Remove(document.GetId());
        }
    }

    internal static string GenerateName(HtmlNode value)
    {

        if (value == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069200276));
        }
        // The node is cast to NodeWrapper, so its owning document picks the generator and its
        // counters.
        return NameGenerator.GetFor((NodeWrapper)value).NameFor(value);

    }

    private static string NormalizeType(string type)
    {

        // Blank types are refused with ArgumentException before hashing.
        if (StringHelpers.IsBlank(type))
        {
            throw new ArgumentException();
        }
        // Maps several type strings onto shared names, each hit confirmed by exact string
        // equality. Types that map to the same name share one counter in CreateName, and unmatched
        // types pass through unchanged.
        switch(FnvHashing.ComputeFnvHash(type))
        {
            case 1027948613u:
                if (type == StringResolver.bsm(-1069092978))
                    return StringResolver.bsm(-1069200372);
                break;
            case 687964865u:
                if (type == StringResolver.bsm(-1069094810))
                    return StringResolver.bsm(-1069087364);
                break;
            case 1195724803u:
                if (type == StringResolver.bsm(-1069092964))
                    return StringResolver.bsm(-1069200266);
                break;
            case 1664365302u:
                if (type == StringResolver.bsm(-1069092309))
                    return StringResolver.bsm(-1069200359);
                break;
            case 1598240564u:
                if (type == StringResolver.bsm(-1069092318))
                    return StringResolver.bsm(-1069200359);
                break;
            case 1077001542u:
                if (type == StringResolver.bsm(-1069091911))
                    return StringResolver.bsm(-1069200362);
                break;
            case 4111221743u:
                if (type == StringResolver.bsm(-1069090960))
                    return StringResolver.bsm(-1069200263);
                break;
            case 2369466585u:
                if (type == StringResolver.bsm(-1069089591))
                    return StringResolver.bsm(-1069200263);
                break;
            case 2335911347u:
                if (type == StringResolver.bsm(-1069089569))
                    return StringResolver.bsm(-1069200263);
                break;
            case 2419799442u:
                if (type == StringResolver.bsm(-1069089492))
                    return StringResolver.bsm(-1069200263);
                break;
            case 2403021823u:
                if (type == StringResolver.bsm(-1069089477))
                    return StringResolver.bsm(-1069200263);
                break;
            case 2386244204u:
                if (type == StringResolver.bsm(-1069089486))
                    return StringResolver.bsm(-1069200263);
                break;
            case 2352688966u:
                if (type == StringResolver.bsm(-1069089600))
                    return StringResolver.bsm(-1069200263);
                break;
            default:
                break;
        }
        return type;
    }

    internal string GetPrefix()
    {
        return this.prefix;
    }

    internal void SetPrefix(string value)
    {
        // Null or empty clears the prefix. Otherwise only the first character is checked, and it
        // must be a letter or an underscore.
        if (string.IsNullOrEmpty(value))
        {
            this.prefix = string.Empty;
            return;
        }
        char firstChar = value[0];
        if (!char.IsLetter(firstChar) && firstChar != '_')
        {
            throw new ArgumentException(StringResolver.bsm(-1069200349));
        }
        this.prefix = value;
    }

    private string CreateName(HtmlNode container)
    {
        string currentType = NameGenerator.NormalizeType(container.__n342493f2bae857b2e029ccec());
        int number = 0;
        string suffix = string.Empty;
        // Example: with prefix p, the first node of type T gives p + T + 1 formatted with the
        // resolver's format string, and the next gives a count of 2. A different type starts again
        // at 1.
        if (this.counters.ContainsKey(currentType))
        {
            this.counters[currentType] = this.counters[currentType] + 1;
            number = this.counters[currentType];
            suffix = number.ToString(StringResolver.bsm(-1069216915));
        }
        else
        {
            this.counters.Add(currentType, 1);
            number = 1;
            suffix = number.ToString(StringResolver.bsm(-1069216915));
        }
        return this.prefix + currentType + suffix;
    }

    internal string NameFor(HtmlNode container)
    {
        if (container == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069199474));
        }
        // Nodes from another document are refused, so one document's counters never number
        // another's nodes.
        if (((NodeWrapper)container).As() != this.document)
        {
            throw new ArgumentException(StringResolver.bsm(-1069199461), StringResolver.bsm(-1069199506));
        }
        return this.CreateName(container);
    }

    internal string NameFor<T>() where T : HtmlNode, new()
    {
        // A fresh T is built only to read its type. The document check in NameFor is skipped, but
        // the shared type counter still advances.
        return this.CreateName(new T());
    }

    internal string NextId()
    {
        // The pre-increment makes the first id end in 1.
        ++this.idCounter;
        return StringResolver.bsm(-1069199493) + this.idCounter.ToString();
    }

    internal string NextSecondaryId()
    {
        ++this.secondaryIdCounter;
        return StringResolver.bsm(-1069087677) + this.secondaryIdCounter.ToString();
    }

    internal int NextOrder(int levelValue, bool isOrdered)
    {
        // Example: NextOrder(3, true) returns 3, and a later NextOrder(1, true) returns 4. The
        // first call for each kind seeds its counter from levelValue, and later calls ignore it.
        // Ordered and unordered counters are separate, and zero means unseeded; because levelValue
        // must be at least 1, a seeded counter does not return to zero.
        if (levelValue < 1)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069199497));
        }
        if (isOrdered)
        {
            if (this.orderedCounter == 0)
            {
                this.orderedCounter = levelValue;
                return levelValue;
            }
            ++this.orderedCounter;
            return this.orderedCounter;
        }
        if (this.unorderedCounter == 0)
        {
            this.unorderedCounter = levelValue;
            return levelValue;
        }
        ++this.unorderedCounter;
        return this.unorderedCounter;
    }
}
