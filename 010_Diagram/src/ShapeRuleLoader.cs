/*
 * Loads a GradientSource from XML. OnProcess maps the xml:space attribute to a DataBlock2 kind and
 * reads the root flag. OnEnd walks the child elements, handing Target children to a CommandHandler
 * over the registry and Source children to a ProjectOptionsWriter over a new color scheme.
 */
using Aspose.Diagram;

internal sealed class ShapeRuleLoader : ProcessorBase
{
    private GradientSource gradient;

    public ShapeRuleLoader(GradientSource f, DisposableBase xmlReader)
        : base(f.__n7cadf520b0df4afbf2bf68dd(), xmlReader)
    {
        gradient = f;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void OnProcess()
    {
        string obj = GetSource().dsr("xml:space", "preserve");
        gradient.DataBlock(ParseKind(obj));
        gradient.Flag(GetSource().dsr("root", BOOL.True));
    }

    private DataBlock2 ParseKind(string A_1)
    {
        string text;
        if ((text = A_1) != null)
        {
            // The name-to-code table is built once, on first use, and kept in the static
            // LookupTables.abyl for every later call.
            if (LookupTables.abyl == null)
            {
                System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(6);
                dictionary.Add("default", 0);
                dictionary.Add("preserve", 1);
                dictionary.Add("parent", 2);
                dictionary.Add("child", 3);
                dictionary.Add("DateTime", 4);
                dictionary.Add("http://www.w3.org/2001/XMLSchema", 5);
                LookupTables.abyl = dictionary;
            }
            int value;
            if (LookupTables.abyl.TryGetValue(text, out value))
            {
                // default and preserve give Default, parent and child give Nested, and DateTime
                // and the XML Schema namespace give Typed. For example, child maps to 3 and
                // returns Nested.
                switch (value)
                {
                    case 1:
                    case 0:
                        return DataBlock2.Default;
                    case 3:
                    case 2:
                        return DataBlock2.Nested;
                    case 5:
                    case 4:
                        return DataBlock2.Typed;
                }
            }
        }
        // Null or any unlisted string yields Unknown.
        return DataBlock2.Unknown;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void OnEnd()
    {
        TokenReader readerTarget = new TokenReader();
        // The token starts from an empty name before the loop.
        readerTarget.ooh(string.Empty);
        // Iterates the children of the element named by the owner's wom().
        while (source.dsr(readerTarget, GetOwner().wom()))
        {
            if (readerTarget.ooh() == "Target")
            {
                ApplySheetRules();
            }
            else if (readerTarget.ooh() == "Source")
            {
                ApplyConnectorRules();
            }
        }
    }

    protected void RegisterHandlers()
    {
        GetOptions().Register("Target", new MethodInvoker[] { new MethodInvoker(this, "Anchor") });
        GetOptions().Register("Source", new MethodInvoker[] { new MethodInvoker(this, "Id") });
    }

    public void ApplySheetRules()
    {
        new CommandHandler(gradient.Registry(), GetSource()).Run();
    }

    public void ApplyConnectorRules()
    {
        // A new DocumentNode replaces any existing color scheme before the writer fills it.
        gradient.ColorScheme(new DocumentNode(GetOwner()));
        new ProjectOptionsWriter(gradient.ColorScheme(), GetSource()).Run();
    }
}
