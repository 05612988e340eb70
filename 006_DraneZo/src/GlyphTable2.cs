/*
 * Node of kind 68 that holds an owner, a family string, two BlockValue fonts, an ITimingValues
 * angle source, an alignment, and the ShapeElement children it collects. ReadIdentity fills the
 * attributes. RegisterIdentity adds the node to the ResourceRegistry3 service and creates the
 * child map, so it has to run before any ShapeElement child arrives through AddChild.
 * ApplyTransition records five ordered declarations in boolean flags, and Validate then checks
 * that the first one was seen. The two CreateRun methods choose a font slot from the angle.
 */
using System.Collections.Generic;

internal sealed class GlyphTable2 : TreeNodeBase
{
    #region Public Members
    public DocumentMetadata GetOwner()
    {
        return _trackerBlockName;
    }

    public string GetFontFamily()
    {
        return _author;
    }
    #endregion

    #region Public Members
    public BlockValue GetPrimaryFont()
    {
        return _lineDash;
    }

    public BlockValue GetSecondaryFont()
    {
        return _fillDash;
    }

    public int GetAngle()
    {
        return _cellElement.GetSlot();
    }

    public Alignment GetMetrics()
    {
        return _tagParagraph;
    }
    #endregion

    #region Private Members

    private DocumentMetadata _trackerBlockName;
    private string _author;
    private BlockValue _lineDash;
    private BlockValue _fillDash;
    private ITimingValues _cellElement;
    private Alignment _tagParagraph;
    /// <summary>
    /// Created in RegisterIdentity with capacity 5. Each key is a ShapeElement's GetKind() written
    /// as a decimal string.
    /// </summary>
    private Dictionary<string, ShapeElement> _revisionToCRPDFObjectMap;
    /// <summary>
    /// ApplyTransition sets each of these at most once and in this order. The first flag gates the
    /// other four, and any later flag that is already set blocks the earlier ones.
    /// </summary>
    private bool __documentopen_local;
    private bool __valuestringbuilder_local;
    private bool __fontdatatransparency_local;
    private bool __tablecoordinatedataArrows_local;
    private bool __wordsHorizontal_local;

    #endregion

    #region Overriden Functions

    /// <summary>
    /// Reads the owner first and then attributes 153, 183, 186, 197 and 267. _cellElement keeps the
    /// ITimingValues object itself, so GetAngle reads its slot again on every call.
    /// </summary>
    public override void ReadIdentity(ParseContext r)
    {
        _trackerBlockName = r.ReadOwner();
        _author = r.GetAttribute(153).GetString();
        _lineDash = r.GetAttribute(183).GetBlockValue();
        _fillDash = r.GetAttribute(186).GetBlockValue();
        _cellElement = r.GetAttribute(197).GetTimingValues();
        _tagParagraph = Alignment.FromValue(r.GetAttribute(267).GetCount());

        // An empty string counts as missing here, while RegisterIdentity checks only for null.
        if (string.IsNullOrEmpty(_author))
        {
            base.ThrowException(StringDecoder2.GetString(1580716034));
        }
    }

    internal override void RegisterIdentity()
    {
        // ServiceLocator has to be a ResourceRegistry3; any other non-null service raises
        // InvalidCastException at this cast.
        var registry = (ResourceRegistry3)ServiceLocator;

        if (_author == null)
        {
            base.ThrowException(StringDecoder2.GetString(1580716034));
        }
        else
        {
            registry.RegisterItem(this);
        }

        // The map only exists from this point on, so StoreEntry, FindEntry and HasEntryNamed
        // depend on RegisterIdentity having run. A second call drops all stored entries.
        _revisionToCRPDFObjectMap = new Dictionary<string, ShapeElement>(5);
    }

    internal override void Validate()
    {
        // Only the opening declaration is required; the other four flags may stay false.
        if (!__documentopen_local)
        {
            base.ReportError(StringDecoder2.GetString(1579542643));
        }
    }

    internal override void ApplyTransition(IViewportInfo r, string breakingBlockName, string name)
    {
        // Any other block name changes nothing.
        if (StringDecoder2.GetString(1580666737).Equals(breakingBlockName))
        {
            if (name.Equals(StringDecoder2.GetString(1580716094)))
            {
                if (__documentopen_local)
                {
                    base.ShowMultipleDeclareError(r, StringDecoder2.GetString(1579542720));
                }
                else
                {
                    __documentopen_local = true;
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580716232)))
            {
                // The checks run in a fixed order: missing opening, then duplicate, then the
                // nearest later declaration already seen. If __documentopen_local and
                // __tablecoordinatedataArrows_local are set, this reports
                // ShowMissingDefinitionError with this name and the later name, and the flag stays
                // false.
                if (!__documentopen_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542720), StringDecoder2.GetString(1579542767));
                }
                else if (__valuestringbuilder_local)
                {
                    base.ShowMultipleDeclareError(r, StringDecoder2.GetString(1579542767));
                }
                else if (__fontdatatransparency_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542767), StringDecoder2.GetString(1579542772));
                }
                else if (__tablecoordinatedataArrows_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542767), StringDecoder2.GetString(1579542658));
                }
                else if (__wordsHorizontal_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542767), StringDecoder2.GetString(1579542696));
                }
                else
                {
                    __valuestringbuilder_local = true;
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580716221)))
            {
                if (!__documentopen_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542720), StringDecoder2.GetString(1579542772));
                }
                else if (__fontdatatransparency_local)
                {
                    base.ShowMultipleDeclareError(r, StringDecoder2.GetString(1579542772));
                }
                else if (__tablecoordinatedataArrows_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542772), StringDecoder2.GetString(1579542658));
                }
                else if (__wordsHorizontal_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542772), StringDecoder2.GetString(1579542696));
                }
                else
                {
                    __fontdatatransparency_local = true;
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580692144)))
            {
                // Same pattern with fewer later declarations to rule out. The last declaration
                // only needs the opening to be present and must not repeat.
                if (!__documentopen_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542720), StringDecoder2.GetString(1579542658));
                }
                else if (__tablecoordinatedataArrows_local)
                {
                    base.ShowMultipleDeclareError(r, StringDecoder2.GetString(1579542658));
                }
                else if (__wordsHorizontal_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542658), StringDecoder2.GetString(1579542696));
                }
                else
                {
                    __tablecoordinatedataArrows_local = true;
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580694877)))
            {
                if (!__documentopen_local)
                {
                    base.ShowMissingDefinitionError(r, StringDecoder2.GetString(1579542720), StringDecoder2.GetString(1579542696));
                }
                else if (__wordsHorizontal_local)
                {
                    base.ShowMultipleDeclareError(r, StringDecoder2.GetString(1579542696));
                }
                else
                {
                    __wordsHorizontal_local = true;
                }
            }
            else
            {
                // A name outside the five known ones is passed to ShowUnsupportedError together
                // with the block name.
                base.ShowUnsupportedError(r, breakingBlockName, name);
            }
        }
    }

    public override bool CheckUpdatingOrNot()
    {
        return true;
    }

    internal override void AddChild(Node10 item)
    {
        switch (item)
        {
            case ShapeElement entry:
                StoreEntry(entry);
                break;
            default:
                base.AddChild(item);
                break;
        }
    }

    /// <summary>
    /// A later entry of the same kind replaces the earlier one without any error.
    /// </summary>
    protected void StoreEntry(ShapeElement bf)
    {
        _revisionToCRPDFObjectMap[bf.GetKind().ToString()] = bf;
    }

    public override string GetTagName()
    {
        return StringDecoder2.GetString(1580716155);
    }

    public override int GetKind()
    {
        return 68;
    }

    #endregion

    /// <summary>
    /// Angles that are not multiples of 180 take the primary font's slot, and the others take the
    /// secondary's. GetSlot 90 gives 90 % 180 = 90 and picks primary, 180 gives 0 and picks
    /// secondary, and -90 gives -90 and also picks primary. Both BlockValue objects must implement
    /// ITimingValues for the casts.
    /// </summary>
    internal Argument2 CreateRunWithPrimaryFont(int i)
        => _cellElement.GetSlot() % 180 != 0
            ? new ChainLink2(null, i, ((ITimingValues)GetPrimaryFont()).GetSlot())
            : new ChainLink2(null, i, ((ITimingValues)GetSecondaryFont()).GetSlot());

    /// <summary>
    /// Same test with the two fonts swapped, so for a given angle this returns the other font's
    /// slot.
    /// </summary>
    internal Argument2 CreateRunWithSecondaryFont(int i)
        => _cellElement.GetSlot() % 180 != 0
            ? new ChainLink2(null, i, ((ITimingValues)GetSecondaryFont()).GetSlot())
            : new ChainLink2(null, i, ((ITimingValues)GetPrimaryFont()).GetSlot());

    /// <summary>
    /// The int is turned into a string with ToString to match the stored keys, so 7 finds the entry
    /// whose kind produced "7". A missing key returns null.
    /// </summary>
    public ShapeElement FindEntry(int strategy)
    {
        return _revisionToCRPDFObjectMap.ContainsKey(strategy.ToString()) ? _revisionToCRPDFObjectMap[strategy.ToString()] : null;
    }

    /// <summary>
    /// Returns the live map, not a copy, so changes a caller makes are visible to FindEntry and
    /// HasEntryNamed.
    /// </summary>
    public Dictionary<string, ShapeElement> GetEntries2()
    {
        return _revisionToCRPDFObjectMap;
    }

    /// <summary>
    /// Linear scan that returns true at the first entry whose name equals id, and false when the
    /// map is empty.
    /// </summary>
    internal bool HasEntryNamed(string id)
    {
        foreach (ShapeElement bf in _revisionToCRPDFObjectMap.Values)
        {
            if (bf.GetName().Equals(id))
            {
                return true;
            }
        }
        return false;
    }
}
