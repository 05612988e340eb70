/// <summary>
/// Base for message catalogs built from a ParameterDefinition. Create reads the definition's source
/// kind and returns a matching subclass. The one-argument GetMessage forwards to the abstract
/// two-argument form with true.
/// </summary>
internal abstract class RenderBase2 : IMessageCatalog {
    private ParameterDefinition source;
    
    protected RenderBase2(ParameterDefinition definition)
    {
        source = definition;
    }
    
    protected ParameterDefinition GetSource()
    {
        return this.source;
    }
    
    public string GetMessage(int index)
    {
        return this.GetMessage(index, true);
    }
    
    public abstract string GetMessage(int index, bool flag);
    
    public static RenderBase2 Create(ParameterDefinition definition)
    {
        switch (definition.GetSource()) {
            case EntryKind2.LABELS:
                return new CyclicStringProvider(definition);

            case EntryKind2.ROMAN:
                return new AlphabetNumberFormatter2(definition);

            case EntryKind2.ALPHA:
                return new AlphabetNumberFormatter(definition);

            case EntryKind2.ALPHA_NO_REPEAT:
                return new RepeatingFormatter(definition);

            case EntryKind2.HEXBYTES:
                return new ItemTextProvider(definition);

            case EntryKind2.BYTE_COUNT:
                return new NumeralWordFormatter(definition);

        }
        // Any source kind without a case above ends here, so a new kind needs its own case to be
        // creatable.
        throw new System.NotSupportedException();
    }
}
