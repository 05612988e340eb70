/*
 * Sealed wrapper around one public Hashtable field, null until assigned.
 */
using System.Collections;

using DraneZo.Text;

internal sealed class PropertyBag {
  public Hashtable Table;
}
