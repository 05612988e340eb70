/// <summary>
/// Holds three FoTagDescriptor slots plus a PriorityStrategy that merges them slot by slot with
/// another ValueTriple. Each boolean argument of a merge selects one slot, and a null strategy
/// makes every merge return without changes. The three merges differ in which triple receives the
/// combined value. MergeSync writes a non-null result into both triples, and MergeLocal writes it
/// into this one only. MergeAssign stores the result into this one even when it is null.
/// </summary>
internal sealed class ValueTriple
{
    internal FoTagDescriptor Primary;
    internal FoTagDescriptor Secondary;
    internal FoTagDescriptor Tertiary;

    private PriorityStrategy strategy;

    private ValueTriple(
        FoTagDescriptor linesLayers,
        FoTagDescriptor popLayers,
        FoTagDescriptor lineLayers,
        PriorityStrategy newDocument)
    {
        Primary = linesLayers;
        Secondary = popLayers;
        Tertiary = lineLayers;
        strategy = newDocument;
    }

    internal ValueTriple(FoTagDescriptor linesLayers, PriorityStrategy newDocument)
    {
        Primary = linesLayers;
        // Secondary starts as the same descriptor as Primary. Tertiary does too, unless the
        // target's parent is the root, in which case it takes the default descriptor.
        Secondary = Primary;
        if (linesLayers.GetTarget().GetParent().IsRoot())
        {
            Tertiary = FoTagDescriptor.GetDefault();
        }
        else
        {
            Tertiary = Secondary;
        }
        strategy = newDocument;
    }

    internal void MergeSync(ValueTriple existingLayers, bool hasStartsAndEnds, bool noErrorsyStartsAndEnds, bool noEnds)
    {
        if (strategy is null)
            return;
        if (hasStartsAndEnds)
        {
            // Slots are merged independently, so flags (true, false, true) leave both Secondary
            // slots untouched; a null result leaves both triples' slot as it was.
            var newErrorsLayer = strategy.Combine(Primary, existingLayers.Primary);
            if (newErrorsLayer is not null)
            {
                Primary = newErrorsLayer;
                existingLayers.Primary = newErrorsLayer;
            }
        }
        if (noErrorsyStartsAndEnds)
        {
            var errorsDiffLayer = strategy.Combine(Secondary, existingLayers.Secondary);
            if (errorsDiffLayer is not null)
            {
                Secondary = errorsDiffLayer;
                existingLayers.Secondary = errorsDiffLayer;
            }
        }
        if (noEnds)
        {
            var errorsDiffLayersLayer = strategy.Combine(Tertiary, existingLayers.Tertiary);
            if (errorsDiffLayersLayer is not null)
            {
                Tertiary = errorsDiffLayersLayer;
                existingLayers.Tertiary = errorsDiffLayersLayer;
            }
        }
    }

    internal void MergeLocal(ValueTriple existingLayers, bool start, bool firstStartEnd, bool endOfEnd)
    {
        if (strategy is null)
            return;
        if (start)
        {
            // existingLayers is read here but never written.
            var newErrorsLayer = strategy.Combine(Primary, existingLayers.Primary);
            if (newErrorsLayer is not null)
            {
                Primary = newErrorsLayer;
            }
        }
        if (firstStartEnd)
        {
            var errorsDiffLayer = strategy.Combine(Secondary, existingLayers.Secondary);
            if (errorsDiffLayer is not null)
            {
                Secondary = errorsDiffLayer;
            }
        }
        if (endOfEnd)
        {
            var errorsDiffLayersLayer = strategy.Combine(Tertiary, existingLayers.Tertiary);
            if (errorsDiffLayersLayer is not null)
            {
                Tertiary = errorsDiffLayersLayer;
            }
        }
    }

    internal void MergeAssign(ValueTriple existingLayers, bool hasStart, bool noErrorsyStart, bool noEnd)
    {
        if (strategy is null)
            return;
        if (hasStart)
        {
            // Unlike the other merges, a null result from Combine is stored, clearing the slot.
            Primary = strategy.Combine(Primary, existingLayers.Primary);
        }
        if (noErrorsyStart)
        {
            Secondary = strategy.Combine(Secondary, existingLayers.Secondary);
        }
        if (noEnd)
        {
            Tertiary = strategy.Combine(Tertiary, existingLayers.Tertiary);
        }
    }

    internal ValueTriple Clone()
    {
        // Copies the three slots and the strategy into a new triple; assigning a slot on either
        // triple afterwards does not change the other.
        return new ValueTriple(Primary, Secondary, Tertiary, strategy);
    }

    public override string ToString()
    {
        var toString =
            StringDecoder2.GetString(1579541474) +
            Primary +
            StringDecoder2.GetString(1579541490) +
            Secondary +
            StringDecoder2.GetString(1579541404) +
            Tertiary?.ToString() +
            StringDecoder2.GetString(1580711058);
        return toString;
    }

    internal static ValueTriple CreateDefault(PriorityStrategy document)
    {
        // All three slots start as the same default descriptor.
        var levelsLayer = FoTagDescriptor.GetDefault();
        var words0 = levelsLayer;
        var levelsLayer2 = words0;
        var newDocument = document;
        return new ValueTriple(levelsLayer, words0, levelsLayer2, newDocument);
    }
}
