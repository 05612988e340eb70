/// <summary>
/// Queues key/value pairs in order and applies them when CommitPending runs: after the base commit,
/// each entry goes to aewe.bdpn with its key cast to ReferenceKey, and a ResourceItem built from
/// the key is added to bjtb.
/// </summary>
internal sealed class PendingRegistrations : ModuleBuilderBase
{
 private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, ValueDefinition>> pendingEntries = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, ValueDefinition>>();
 internal PendingRegistrations(EmitContext context, ModuleScope scope, TypeLookup lookup, string name, bool flag) : base(context, scope, lookup, name, flag)
 {
 }
 
 internal void QueueEntry(string key, ValueDefinition value)
 {
 if (aewe != null)
 {
  qjf.ecpf(StringTable.bjbg(390356223), null);
 }

 pendingEntries = pendingEntries ?? new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, ValueDefinition>>();
 pendingEntries.Add(new System.Collections.Generic.KeyValuePair<string, ValueDefinition>(key, value));
 }

 protected override void CommitPending()
 {
 base.CommitPending();
 
 if (pendingEntries != null)
 {
  for (int i = 0; i < pendingEntries.Count; i++)
  {
  System.Collections.Generic.KeyValuePair<string, ValueDefinition> entry = pendingEntries[i];
  aewe.bdpn((ReferenceKey)entry.Key, true, entry.Value);
  bjtb.Add(new ResourceItem(entry.Key, null, null, entry.Key));
  }

  // Clearing after the loop means a later commit applies only the entries queued since then, not
  // the same ones twice.
  pendingEntries.Clear();
 }
 }
}
