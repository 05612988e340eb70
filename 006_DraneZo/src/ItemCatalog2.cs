/*
 * Hands out a fixed, per-thread array of thirteen action instances through GetItems, while the
 * catalog itself refuses to be applied.
 */
using System;
using System.Threading;

[Serializable]
internal class ItemCatalog2 : ActionBase2
{
    /// <summary>
    /// Each thread builds its own array on first access, so instances are not shared between
    /// threads but are reused on every call within one thread.
    /// </summary>
    private static ThreadLocal<ActionBase2[]> itemsPerThread = new ThreadLocal<ActionBase2[]>(() => new ActionBase2[]
        {
            new CatalogEntryOne(),
            new ComparisonRule(),
            new CatalogEntryThree(),
            new CatalogEntryFour(),
            new CatalogEntryFive(),
            new CompareOperator(),
            new BitwiseAndOperation(),
            new CatalogEntryEight(),
            new CatalogEntryNine(),
            new CatalogEntryTen(),
            new BoolCommand(),
            new ClearFlagAction(),
            new ShiftOperation()
        }
    );

    public override ActionBase2[] GetItems()
    {
        return itemsPerThread.Value;
    }

    public override bool Apply(EvalStack stack) {
        // Always throws, naming the runtime type.
        throw new Exception("Cannot instantiate class of Writers: " + GetType());
    }
}
