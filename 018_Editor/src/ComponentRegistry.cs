/*
 * The static constructor creates the Guid-to-node-list registry once, before first use.
 */
using System;
using GalnoRas.Editor;

internal static partial class ComponentRegistry
{
    static ComponentRegistry() { registry = new System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<ElementNodeBase>>(); }
}
