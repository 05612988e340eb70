/*
 * Serves the objects of a font either unchanged or limited to a requested set of identifiers and
 * renumbered densely. The constructor chooses the object source, reads the main table's matching
 * record with its layout flag and versions, and then wires four delegates. With no identifiers,
 * these delegates forward straight to the record, the source and the font depth. Otherwise the
 * requested identifiers are filtered against the record's offsets, and every object they reach is
 * collected recursively. These objects are numbered from 1, with 0 kept at 0, their internal
 * references are rewritten, and lookups are then answered from these maps.
 */
using System;
using System.Collections.Generic;

internal sealed class IdRemapper
{
    private OpenTypeFont font;
    private PdfElement element;
    /// <summary>
    /// Maps each kept identifier to its new object number. It is filled only in filtered mode and
    /// stays null otherwise.
    /// </summary>
    private SortedList<uint, uint> idMap;
    /// <summary>
    /// Maps each new object number to its object, including slot 0. It is null when no identifiers
    /// were given.
    /// </summary>
    private SortedList<uint, ShapeContainer> objects;
    private bool layoutValid;
    private ushort majorVersion;
    private ushort minorVersion;
    private ComponentRecord2 record;
    private CountGetter countGetter;
    private KeyListProvider keyListProvider;
    private IdMapFunc idMapFunc;
    private ValueLookup valueLookup;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="font">Source font</param>
    /// <param name="ids">Identifiers to keep; all are kept when empty</param>
    internal IdRemapper(OpenTypeFont font, ICollection<uint> ids)
    {
        this.font = font;
        // A kerning value of zero reads objects from the font itself; any other value reads them
        // from its fallback font.
        if ((int)this.font.GetKerning() == 0)
        {
            element = this.font;
        }
        else
        {
            element = this.font.GetFallbackFont();
        }
        LookupTable4 table = this.font.GetTables().GetMainTable();
        record = CellHelper.FindMatchingRule(table, out layoutValid, out majorVersion, out minorVersion);
        // A null or empty identifier collection keeps everything, so no maps are built.
        if (ids == null || ids.Count == 0)
        {
            keyListProvider = new KeyListProvider(record.GetOffsets);
            valueLookup = new ValueLookup(element.ResolveObject);
            idMapFunc = new IdMapFunc(record.Translate);
            countGetter = new CountGetter(GetDepth);
            return;
        }
        // The keys are the surviving requested identifiers in ascending order. The lambda reads
        // idMap only when called, after the constructor has assigned it.
        keyListProvider = new KeyListProvider(() =>
        {
            List<uint> keys = new List<uint>();
            foreach (uint key in idMap.Keys)
            {
                keys.Add(key);
            }
            return keys;
        });
        valueLookup = new ValueLookup(LookupFilteredValue);
        idMapFunc = new IdMapFunc(MapFilteredId);
        countGetter = new CountGetter(GetFilteredCount);
        idMap = new SortedList<uint, uint>();
        objects = new SortedList<uint, ShapeContainer>();
        List<uint> offsets = record.GetOffsets();
        // Requested identifiers that the record does not list are dropped before any object is
        // loaded.
        List<uint> filteredIds = FilterIds(offsets, ids);
        BuildMapping(filteredIds);
    }

    public int GetCount() => countGetter();

    public bool GetLayoutValid() => layoutValid;

    public ushort GetMajorVersion() => majorVersion;

    public ushort GetMinorVersion() => minorVersion;

    public List<uint> GetKeys() => keyListProvider();

    public ShapeContainer LookupValue(GlyphInfo key)
    {
        return valueLookup(key);
    }

    public uint MapId(uint id)
    {
        return idMapFunc(id);
    }

    /// <summary>
    /// Collects the objects of the given identifiers and numbers them anew
    /// </summary>
    /// <param name="ids">Identifiers to keep</param>
    private void BuildMapping(List<uint> ids)
    {
        SortedList<uint, uint> newNumbers = new SortedList<uint, uint>();
        SortedList<uint, ShapeContainer> collected = new SortedList<uint, ShapeContainer>();
        // The first pass gathers every object reachable from the kept identifiers, keyed by their
        // original object number.
        foreach (uint id in ids)
        {
            uint objectId = record.Translate(id);
            CollectObjects(objectId, collected);
        }
        // Object 0 is always kept at number 0 and is loaded from the font. This is why the loop
        // below skips key 0.
        objects[0u] = font.ResolveObject(0u);
        newNumbers[0u] = 0u;
        uint number = 1u;
        // The remaining objects get consecutive numbers from 1 in ascending original order; for
        // example, originals 0, 5 and 9 become 0, 1 and 2.
        foreach (uint key in collected.Keys)
        {
            if (key != 0u)
            {
                objects[number] = collected[key];
                // Unless an object's style is the shared Empty instance, its new number is stored
                // as the style's paint.
                if ((object)objects[number].GetStyle() != (object)ShapeContainer.StyleInfo.Empty)
                {
                    objects[number].GetStyle().SetPaint(new SymbolKey(number));
                }
                newNumbers[key] = number;
                number++;
            }
        }
        // References inside composite objects are rewritten only after every new number is known.
        foreach (ShapeContainer item in objects.Values)
        {
            if (item is ItemCollection20 collection)
            {
                RemapReferences(collection, newNumbers);
            }
        }
        // Each kept identifier maps to the new number of the object it translates to.
        foreach (uint id in ids)
        {
            uint objectId = record.Translate(id);
            idMap[id] = newNumbers[objectId];
        }
    }

    private List<uint> FilterIds(List<uint> allIds, ICollection<uint> requestedIds)
    {
        List<uint> filteredIds = new List<uint>();
        // Above 500 requested identifiers, a sorted lookup replaces the linear Contains scans.
        // Both branches keep the requested order and any duplicates.
        if (requestedIds.Count > 500)
        {
            SortedList<uint, uint> allIdsSet = new SortedList<uint, uint>();
            foreach (uint id in allIds) allIdsSet[id] = id;
            foreach (uint id in requestedIds)
            {
                if (allIdsSet.ContainsKey(id))
                {
                    filteredIds.Add(id);
                }
            }
            return filteredIds;
        }
        foreach (uint id in requestedIds)
        {
            if (allIds.Contains(id))
            {
                filteredIds.Add(id);
            }
        }
        return filteredIds;
    }

    /// <summary>
    /// Loads an object and, recursively, the objects it refers to
    /// </summary>
    /// <param name="objectId">Object number</param>
    /// <param name="collected">Objects loaded so far</param>
    private void CollectObjects(uint objectId, SortedList<uint, ShapeContainer> collected)
    {
        // Recording the object before recursing stops repeated loads, so shared or cyclic
        // references end the recursion.
        if (!collected.ContainsKey(objectId))
        {
            GlyphInfo key = new SymbolKey(objectId);
            ShapeContainer current = element.ResolveObject(key);
            collected[objectId] = current;
            if (current is ItemCollection20 collection)
            {
                foreach (OperandInstruction item in collection.GetItems())
                {
                    // Each item's target carries the child's original number as a SymbolKey paint.
                    uint childId = ((SymbolKey)item.GetTarget().GetStyle().GetPaint()).GetRawValue();
                    CollectObjects(childId, collected);
                }
            }
        }
    }

    private void RemapReferences(ItemCollection20 collection, SortedList<uint, uint> newNumbers)
    {
        foreach (OperandInstruction item in collection.GetItems())
        {
            ShapeContainer target = item.GetTarget();
            uint oldId = ((SymbolKey)target.GetStyle().GetPaint()).GetRawValue();
            // Every referenced number was collected or is 0, so this lookup finds it.
            uint newId = newNumbers[oldId];
            target.GetStyle().SetPaint(new SymbolKey(newId));
            // Nested composites reached through a target are rewritten in the same way.
            if (target is ItemCollection20 nested)
            {
                RemapReferences(nested, newNumbers);
            }
        }
    }

    /// <summary>
    /// Identifiers that were not kept map to object 0.
    /// </summary>
    private uint MapFilteredId(uint id) => !idMap.ContainsKey(id) ? 0u : idMap[id];

    /// <summary>
    /// Returns null for numbers outside the renumbered set.
    /// </summary>
    private ShapeContainer LookupFilteredValue(GlyphInfo key)
    {
        uint id = ((SymbolKey)key).GetRawValue();
        if (objects.ContainsKey(id))
        {
            return objects[id];
        }
        return null;
    }

    private int GetDepth() => font.Depth();

    private int GetFilteredCount()
    {
        if (objects != null)
            return objects.Count;
        return 0;
    }

    private delegate List<uint> KeyListProvider();

    private delegate ShapeContainer ValueLookup(GlyphInfo key);

    private delegate int CountGetter();

    private delegate uint IdMapFunc(uint id);
}
