/*
 * An action that resolves named sections and entries from the session state of an EvalStack, and
 * supplies a per-thread set of handler actions. Lookups fall through several session-state scopes
 * in a fixed order. Whether the stack reports IsBusy decides which scopes are searched.
 * ResolveTarget pushes its result onto the stack and returns null on success, or returns a marker
 * result on failure. The first known name is routed to font resolution instead of the scope
 * lookup.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;


[Serializable]
class KnownTypeRegistry : ActionBase2
{
    /// <summary>
    /// The 21 recognised names. IsKnownName compares against them with string Equals, and
    /// DefaultName is the first entry.
    /// </summary>
    public static readonly string[] KnownNames = { StringTable5.Lookup(-844735422), StringTable5.Lookup(-845031677), StringTable5.Lookup(-845032028), StringTable5.Lookup(-844233479), StringTable5.Lookup(-844877449), StringTable5.Lookup(-844233589), StringTable5.Lookup(-845087208), StringTable5.Lookup(-845047353), StringTable5.Lookup(-845037446), StringTable5.Lookup(-844233584), StringTable5.Lookup(-845029607), StringTable5.Lookup(-844233567), StringTable5.Lookup(-844233550), StringTable5.Lookup(-844233406), StringTable5.Lookup(-844233391), StringTable5.Lookup(-844233362), StringTable5.Lookup(-844233352), StringTable5.Lookup(-844233451), StringTable5.Lookup(-844233445), StringTable5.Lookup(-845029979), StringTable5.Lookup(-845031364) };
    public static readonly string DefaultName = KnownNames[0];
    /// <summary>
    /// Each thread gets its own array of five handler instances, created on its first access.
    /// GetHandlers returns that same array every time on that thread.
    /// </summary>
    static ThreadLocal<ActionBase2[]> handlers = new ThreadLocal<ActionBase2[]>(() => {
        return new ActionBase2[]
        {
                    new AttributeSetter(),
                    new SecondHandler(),
                    new PatternRewriter(),
                    new ObjectWriter(),
                    new TypedValueAction()
        };
    });

    public override ActionBase2[] GetHandlers()
    {
        return handlers.Value;
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        throw new Exception(StringTable5.Lookup(-845034711) + (GetType() == null ? (string)null : GetType().ToString()));
    }

    /// <summary>
    /// The scopes are searched in order and the search stops at the first non-null section. The
    /// __n617ba44f0acc34002ce97996 scope is tried last, and only when the stack is not busy.
    /// </summary>
    protected internal virtual ConfigSection FindType(EvalStack stack, string name)
    {
        ConfigSection section = stack.GetSessionState().__naac6a482ec35b7d82c32a6ce().GetNode(name);
        if (section == null)
        {
            section = stack.GetSessionState().__n13451c11f608f77533dc3bfe().GetNode(name);
            if (section == null)
            {
                if (!stack.IsBusy())
                {
                    section = stack.GetSessionState().__n617ba44f0acc34002ce97996().GetNode(name);
                }
            }
        }
        return section;
    }

    protected internal virtual ConfigSection FindTypeIn(EvalStack stack, string name, bool global)
    {
        // When global is false, the __n617ba44f0acc34002ce97996 scope is tried first, falling back
        // to __n13451c11f608f77533dc3bfe. When global is true, only the latter is searched.
        if (!global)
        {
            ConfigSection section = stack.GetSessionState().__n617ba44f0acc34002ce97996().GetNode(name);
            if (section == null)
            {
                section = stack.GetSessionState().__n13451c11f608f77533dc3bfe().GetNode(name);
            }
            return section;
        }
        return stack.GetSessionState().__n13451c11f608f77533dc3bfe().GetNode(name);
    }

    protected internal virtual bool IsKnownName(string name)
    {
        foreach (string knownName in KnownNames)
        {
            if (knownName.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    protected internal virtual void BindTarget(EvalStack stack, ConfigSection section, NamedKey key, AttributeBase attribute)
    {
        // The attribute is given the value 2 through __ndc17219b17818d192fb05980 before it is
        // stored under key.
        attribute.__ndc17219b17818d192fb05980(2);
        section.SetEntry(key, attribute);
    }

    /// <summary>
    /// Any text differing from the expected string only produces a warning on standard error. The
    /// same regex is returned whatever the text.
    /// </summary>
    protected internal static Regex CreatePattern(TextSegment6 text)
    {
        if (!text.GetString().Equals(StringTable5.Lookup(-844755688)))
        {
            Console.Error.WriteLine(StringTable5.Lookup(-844233429) + text.GetString() + StringTable5.Lookup(-844233412));
        }

        return new Regex(StringTable5.Lookup(-844233486));
    }

    protected internal virtual ActionRegistry2 ResolveTarget(EvalStack stack, NamedKey key, DocumentItem item)
    {
        if (key.Name().Equals(DefaultName) && item is NamedKey)
        {
            ConfigSection fontSection = FontEmbedder.ResolveFont(stack, (NamedKey)item);
            if (fontSection == null)
            {
                return new ErrorResult();
            }
            stack.Push(fontSection);
            return null;
        }
        else
        {
            // The IsBusy flag is passed as global: a busy stack searches only the
            // __n13451c11f608f77533dc3bfe scope. A missing section yields EmptyResultMarker rather
            // than ErrorResult.
            ConfigSection section = FindTypeIn(stack, key.Name(), stack.IsBusy());
            if (section == null)
            {
                return new EmptyResultMarker();
            }
            DocumentItem entry = section.GetEntry(item);
            if (entry == null)
            {
                // On a miss, a stack that is not busy retries in the section from the global
                // scope. Any remaining miss returns ErrorResult.
                if (!stack.IsBusy())
                {
                    section = FindTypeIn(stack, key.Name(), true);
                    if (section == null)
                    {
                        return new ErrorResult();
                    }
                }
                entry = section.GetEntry(item);
                if (entry == null)
                {
                    return new ErrorResult();
                }
                stack.Push(entry);
            }
            else
            {
                stack.Push(entry);
            }
            return null;
        }
    }
}
