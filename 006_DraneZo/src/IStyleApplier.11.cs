/*
 * Applies a dictionary of named style values to a StyleTarget, alongside a second dictionary of
 * inherited values; the member is marked HostOnly.
 */
using System.Collections.Generic;

#nullable disable
#pragma warning disable CS1591
internal interface IStyleApplier
{
  [HostOnly(true)]
  void ApplyStyles(StyleTarget target, IDictionary<string, StyleValue> styles, IDictionary<string, StyleValue> inheritedStyles);
}
