/*
 * Plain holder for display, source and target names and a lookup Hashtable created with initial
 * capacity 29.
 */
using System.Collections;
using Aspose.Finance;

internal sealed class ModelInfo
{
    public ModelInfo()
    {
    }

    internal string DisplayText;
    internal string SourceName;
    internal string TargetName;
    internal Hashtable LookupCache = new Hashtable(29);
}
