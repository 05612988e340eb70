/*
 * Wraps another IStyleVisitor. Before passing each visitor on, it may call fmdv(tzp.fhkh) on it,
 * based on the visitor's fmdr() type-name prefix and a boolean read through fmdx. A visitor named
 * with the IDocumentVisitor prefix gets this call only when options.cdqb() is false.
 */
using System;

internal sealed class AssemblyFilterHandler : IStyleVisitor
{
    private IStyleVisitor inner;
    private gvs options;

    public AssemblyFilterHandler(IStyleVisitor innerVisitor, gvs filterOptions)
    {
        inner = innerVisitor;
        options = filterOptions;
    }

    private static string documentVisitorTypeName = typeof(IDocumentVisitor).FullName;
    private static string drawingSinkTypeName = typeof(IDrawingSink).FullName;

    public void Accept(Visitor2 visitor)
    {
        if (visitor.fmdr().StartsWith(documentVisitorTypeName))
        {
            bool flagged = (bool)visitor.fmdx(StringTable2.GetString2(2121143653));
            if (flagged && !options.cdqb())
            {
                visitor.fmdv(tzp.fhkh);
            }
        }
        else if (visitor.fmdr().StartsWith(drawingSinkTypeName))
        {
            bool flagged = (bool)visitor.fmdx(StringTable2.GetString2(2121143653));
            if (flagged)
            {
                visitor.fmdv(tzp.fhkh);
            }
        }

        // Every visitor is forwarded, whether or not it matched a prefix.
        inner.Accept(visitor);
    }
}
