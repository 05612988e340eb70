/*
 * Processor that holds current and default crz values, a List of ActionBase entries and a
 * LinkedList history of crz. It also checks whether a property exists by name.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal interface IPropertyStore : IProcessor {
  crz GetValue();
  void SetValue(crz value);
  crz GetDefault();
  void SetDefault(crz value);
  System.Collections.Generic.List<ActionBase> GetEntries();
  System.Collections.Generic.LinkedList<crz> GetHistory();
  bool HasProperty(string name);
}
