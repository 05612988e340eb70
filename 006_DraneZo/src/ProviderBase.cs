/*
 * Abstract base for providers that create a document writer for a context and report their
 * availability and names. TryResolve returns null unless overridden. HasName does an exact,
 * case-sensitive match against GetNames.
 */
using System;

internal abstract class ProviderBase
{
    public abstract IDocumentWriter2 CreateTarget(DocumentContext2 context);
    public abstract bool IsAvailable();
    public abstract string[] GetNames();

    public virtual IVisitorAccept TryResolve(DocumentContext2 context)
    {
        return null;
    }

    public bool HasName(string name)
    {
        foreach (string candidate in GetNames())
        {
            if (candidate.Equals(name))
            {
                return true;
            }
        }
        return false;
    }
}
