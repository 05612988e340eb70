/*
 * Base node of a resolution tree, keyed by an integer element id, that finds an IBlendResult for a
 * ChainedScope. It tries an attached PartResolver, then the scope's entry for the id, then its
 * children's entries passed through their match rules, and finally the enclosing scope. If that
 * fails, a default part is loaded from the part name: the name may be rewritten by the alias map,
 * served from the named-part map or parsed as a formula, and is then run through ProcessPart.
 * ProcessPart returns null here, so LoadPart yields a result only where a subclass overrides it
 * and otherwise throws.
 */
using System;
using System.Collections.Generic;

internal class FactoryBase2
{
    internal int elementId;
    private bool enabled = true;
    private Dictionary<string, IBlendResult> namedParts;
    private Dictionary<string, string> aliases;
    protected string partName;
    protected bool hasPartName;
    internal bool isVisible;
    /// <summary>
    /// -1 means no level; CreateSelector then returns null instead of a ValueSelector.
    /// </summary>
    private int level = -1;
    private FactoryBase2[] children;
    private IBlender matchRule;
    /// <summary>
    /// Filled only for unnamed nodes and returned on every later LoadDefaultPart call, whatever
    /// scope is passed.
    /// </summary>
    protected IBlendResult cachedResult;
    protected PartResolver resolver;

    public FactoryBase2(int id)
    {
        elementId = id;
    }

    public int GetElementId()
    {
        return elementId;
    }

    /// <summary>
    /// Copies flags, part name and level, plus fresh copies of the children array and both maps;
    /// the children and parts themselves stay shared. Element id, visibility, match rule, cache and
    /// resolver keep this node's values.
    /// </summary>
    public virtual void __n9af9a41ae529f0030accca17(FactoryBase2 from)
    {
        hasPartName = from.hasPartName;
        enabled = from.enabled;
        partName = from.partName;
        level = from.level;
        if (from.children != null)
        {
            children = new FactoryBase2[from.children.Length];
            Array.Copy(from.children, 0, children, 0, children.Length);
        }
        if (from.namedParts != null)
        {
            namedParts = new Dictionary<string, IBlendResult>(from.namedParts);
        }
        if (from.aliases != null)
        {
            aliases = new Dictionary<string, string>(from.aliases);
        }
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public void AddAlias(string aliasCode, string value)
    {
        if (aliases == null)
        {
            aliases = new Dictionary<string, string>();
        }
        aliases[aliasCode] = value;
    }

    public void AddNamedPart(string name, IBlendResult part)
    {
        if (namedParts == null)
        {
            namedParts = new Dictionary<string, IBlendResult>();
        }
        namedParts[name] = part;
    }

    public virtual void __n012da1947bcac5acbddaf196(FactoryBase2 other)
    {
        throw new Exception(StringTable5.Lookup(-843832486) + this.GetType().Name);
    }

    public virtual FactoryBase2 GetChild(int index)
    {
        throw new Exception(StringTable5.Lookup(-843832569));
    }

    /// <summary>
    /// Allocates three slots on first use and fills the first empty one; once all three are taken,
    /// a further child is not stored.
    /// </summary>
    public void AddChild(FactoryBase2 child)
    {
        if (children == null)
        {
            children = new FactoryBase2[3];
        }
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] == null)
            {
                children[i] = child;
                break;
            }
        }
    }

    public void SetMatchRule(IBlender rule)
    {
        matchRule = rule;
    }

    public void SetPartName(string name)
    {
        partName = name;
    }

    public void SetPartName(string name, bool hasName)
    {
        partName = name;
        hasPartName = hasName;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public void SetVisible(bool visible)
    {
        isVisible = visible;
    }

    public void SetResolver(PartResolver partResolver)
    {
        resolver = partResolver;
    }

    public virtual IBlendResult GetDefaultPart()
    {
        return null;
    }

    /// <summary>
    /// A resolver that accepts the scope answers alone. Otherwise the scope entry, the children and
    /// the resolver's result are tried in turn. The parent scope is asked only when all give null,
    /// searchParent is set and the node is enabled.
    /// </summary>
    public IBlendResult ResolveContent(ChainedScope scope, bool searchParent)
    {
        IBlendResult result = null;
        if (resolver != null && resolver.__nb02b6e2399ff5ed6c093d94b(scope))
        {
            result = resolver.__n24cb0f5fb5488a48d7d1f5b9(scope);
        }
        else
        {
            result = scope.GetEntry(elementId);
            if (result == null)
            {
                result = ResolveFromChildren(scope);
            }
            if (result == null)
            {
                result = ResolveFromResolver(scope);
            }
        }
        if (result == null && searchParent)
        {
            ChainedScope parentScope = scope.GetParent();
            if (parentScope != null && IsEnabled())
            {
                result = parentScope.Lookup(elementId, true, false);
            }
        }
        return result;
    }

    /// <summary>
    /// When nothing resolves and loadDefault is set, the default part is loaded, which can throw
    /// EvaluationException. flags is not read here.
    /// </summary>
    public virtual IBlendResult ResolveWithFallback(int flags, ChainedScope scope, bool searchParent, bool loadDefault)
    {
        IBlendResult result = ResolveContent(scope, searchParent);
        if (result == null && loadDefault)
        {
            result = LoadDefaultPart(scope);
        }
        return result;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public virtual IMeasurable CreateSelector(ChainedScope scope)
    {
        if (level == -1)
        {
            return null;
        }
        return new ValueSelector(scope, level);
    }

    public IBlendResult ExtractPart(IBlendResult part, int index)
    {
        IIndexedStorage storage = (IIndexedStorage)part.__nc996ba41e45b3be35fcdc213();
        return storage.GetChild(index);
    }

    internal virtual IBlendResult __n693c66691399cc687dae8455(IBlendResult part, int index, IBlendResult child)
    {
        IIndexedStorage storage = (IIndexedStorage)part.__nc996ba41e45b3be35fcdc213();
        storage.SetChild(index, child, false);
        return part;
    }

    /// <summary>
    /// Nodes with hasPartName set reload on every call; other nodes cache their first result.
    /// </summary>
    public virtual IBlendResult LoadDefaultPart(ChainedScope scope)
    {
        if (cachedResult != null)
        {
            return cachedResult;
        }
        IBlendResult result = LoadPart(scope, partName, scope.FindParentHost());
        if (!hasPartName)
        {
            cachedResult = result;
        }
        return result;
    }

    public virtual IBlendResult LoadPart(ChainedScope scope, string dataPath, ElementBase4 warnings)
    {
        IBlendResult result;
        string path;
        try
        {
            result = null;
            path = dataPath;
            // The low nine bits of the id pick the parent entry, and any higher bits are passed
            // unshifted as the ExtractPart index. For id 0x205 (517) the entry is 5 and the index
            // is 512; for id 5 nothing is extracted.
            if (StringTable5.Lookup(-844740205).Equals(dataPath))
            {
                result = scope.LookupInParent(elementId & 0x1FF);
                if ((elementId & -512) != 0)
                {
                    result = ExtractPart(result, elementId & -512);
                }
            }
            else
            {
                // path now holds the trimmed, aliased text, which is what the parser and the error
                // message see.
                path = ApplyAlias(path.Trim());
                result = FindNamedPart(path);
            }
            if (result == null)
            {
                result = FormulaParser2.Parse(path, new RenderContext5(this, scope));
            }
            if (result != null)
            {
                result = ProcessPart(result, scope, warnings);
            }
            if (result == null)
            {
                throw new EvaluationException(StringTable5.Lookup(-843832539) + path);
            }
            return result;
        }
        catch (EvaluationException ex)
        {
            if (warnings != null)
            {
                ex.axoe(warnings.bpce());
            }
            ex.eggh(GetElementName());
            throw ex;
        }
    }

    public virtual IBlendResult LoadPartWithIndex(IBlendResult part, int index, ChainedScope scope, string fullPath, ElementBase4 warnings)
    {
        return part;
    }

    /// <summary>
    /// If ProcessPart gives null, the part's own name is tried in the named-part map, then parsed
    /// as a formula only when the alias table maps it to a different string.
    /// </summary>
    public IBlendResult ResolveAlias(ChainedScope scope, IBlendResult part, ElementBase4 warnings)
    {
        IBlendResult result = ProcessPart(part, scope, warnings);
        if (result == null)
        {
            string name = part.__n4e0fb1de6b44ff9c149bd7f9();
            if (name != null)
            {
                result = FindNamedPart(name);
                if (result == null)
                {
                    string aliasedName = ApplyAlias(name);
                    if (!aliasedName.Equals(name))
                    {
                        IBlendResult parsed = FormulaParser2.Parse(aliasedName, new RenderContext5(this, scope));
                        result = ProcessPart(parsed, scope, warnings);
                    }
                }
            }
        }
        return result;
    }

    internal virtual IBlendResult FindNamedPart(string fullPath)
    {
        if (namedParts != null && namedParts.ContainsKey(fullPath))
        {
            return namedParts[fullPath];
        }
        return null;
    }

    /// <summary>
    /// A missing key, or a key mapped to null, leaves the path unchanged.
    /// </summary>
    internal string ApplyAlias(string path)
    {
        if (aliases != null && aliases.ContainsKey(path))
        {
            string text = aliases[path];
            if (text != null)
            {
                return text;
            }
        }
        return path;
    }

    public virtual IBlendResult ProcessPart(IBlendResult part, ChainedScope scope, ElementBase4 warnings)
    {
        return null;
    }

    protected virtual IBlendResult ProcessPartCore(IBlendResult part, ChainedScope scope, ElementBase4 warnings)
    {
        return null;
    }

    protected virtual IBlendResult ResolveFromResolver(ChainedScope scope)
    {
        if (resolver != null)
        {
            return resolver.__n24cb0f5fb5488a48d7d1f5b9(scope);
        }
        return null;
    }

    /// <summary>
    /// Scans slots in order, stops at the first empty one and returns the first non-null blend.
    /// Every child whose id has a scope entry must have a match rule set, because the rule is
    /// called unchecked.
    /// </summary>
    public IBlendResult ResolveFromChildren(ChainedScope scope)
    {
        if (children == null)
        {
            return null;
        }
        for (int length = children.Length, i = 0; i < length && children[i] != null; i++)
        {
            FactoryBase2 child = children[i];
            IBlendResult entry = scope.GetEntry(child.elementId);
            if (entry != null)
            {
                IBlender blender = child.matchRule;
                IBlendResult blended = blender.Blend(GetElementId(), entry, this, scope);
                if (blended != null)
                {
                    return blended;
                }
            }
        }
        return null;
    }

    public string GetElementName()
    {
        return ElementNames.dfgq(elementId);
    }

    /// <summary>
    /// A shallow copy, so the clone shares the children array, maps, resolver and cached result.
    /// </summary>
    public virtual object Clone()
    {
        return MemberwiseClone();
    }
}
