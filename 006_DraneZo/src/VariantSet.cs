/*
 * Holds three form XObjects, Normal, Rollback and Down, each paired with a dictionary of further
 * form XObjects keyed by string.
 */
using System.Collections.Generic;

internal sealed class VariantSet
{
    public FormXObject Normal { get; set; }

    public Dictionary<string, FormXObject> NormalArray { get; set; }

    public FormXObject Rollback { get; set; }

    public Dictionary<string, FormXObject> RollbackArray { get; set; }

    public FormXObject Down { get; set; }

    public Dictionary<string, FormXObject> DownArray { get; set; }
}
