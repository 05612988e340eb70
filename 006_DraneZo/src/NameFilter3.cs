/*
 * Base for readers that expose a list of names; ContainsName does a linear, case-sensitive ordinal
 * search over GetNames and returns false for an empty list.
 */
#pragma warning disable
using System;

internal abstract class NameFilter3 {
    public abstract RenderHostBase ReadFrom(DocumentContext2 context, System.IO.Stream stream);

    public abstract bool HasContent();

    public abstract string[] GetNames();

    public bool ContainsName(string name) {
        foreach (string candidate in GetNames()) {
            if (candidate.Equals(name)) {
                return true;
            }
        }
        return false;
    }
}
