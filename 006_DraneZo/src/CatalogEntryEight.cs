/*
 * Defines a named operation over one DocumentItem argument that negates the value on the
 * evaluation stack: logical not for a boolean, bitwise complement for an integer.
 */
using System;

[Serializable]
internal sealed class CatalogEntryEight : ItemCatalog2
{
    private bool initialized;

    public CatalogEntryEight()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844875826);
    }

    private void InitializeArgumentTypes()
    {
        coxn = new Type[1]
        {
            typeof(DocumentItem)
        };
    }

    public override bool Apply(EvalStack stack)
    {
        if (stack.MatchesTypes(typeof(BoolValue)))
        {
            BoolValue boolValue = stack.PeekAsBoolValue();
            stack.Push(!boolValue.__n239081240f4a52041fe794af());
        }
        else if (stack.MatchesTypes(typeof(IntegerValue)))
        {
            IntegerValue intValue = stack.PeekAsIntValue();
            // Bitwise complement, so 5 becomes -6.
            stack.Push(~intValue.GetInt());
        }
        else
        {
            // Any other type is reported as an unsupported error, and Apply still returns true in
            // every branch.
            DocumentItem.ReportError(stack, new UnsupportedError());
        }
        return true;
    }
}
