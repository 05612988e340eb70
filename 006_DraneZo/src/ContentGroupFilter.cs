/*
 * Decides whether content inside nested groups may be drawn. The filter is enabled only when the
 * given index reports an overlay, and otherwise it keeps no source. Callers Push a group set on
 * entering nested content and Pop on leaving, so the list acts as a stack. IsAllowedByFilter scans
 * the stack from the innermost set outward and rejects content when any item's label is among the
 * source's active entries. When there are no active entries, everything passes.
 */
using System.Collections.Generic;

internal sealed class ContentGroupFilter
{
   private bool enabled;
   private ManifestIndex source;
   private List<ItemSet3> groups = new List<ItemSet3>();

   public ContentGroupFilter(ManifestIndex resources)
   {
      if (resources != null && resources.HasOverlay())
      {
         this.source = resources;
         this.enabled = true;
         return;
      }
      this.enabled = false;
   }

   public ManifestIndex GetSource()
   {
      return this.source;
   }

   public bool IsEnabled()
   {
      return this.enabled;
   }

   public void Push(ItemSet3 graphics2)
   {
      this.groups.Add(graphics2);
   }

   public void Pop()
   {
      this.groups.RemoveAt(this.groups.Count - 1);
   }

   public bool IsAllowedByFilter()
   {
      if (this.source.GetActiveEntries().Count == 0)
         return true;
      for (int index = this.groups.Count - 1; index >= 0; --index)
      {
         foreach (NamedTarget id in this.groups[index].GetItems())
         {
            if (id != null && this.source.GetActiveEntries().ContainsKey(id.GetLabel()))
               return false;
         }
      }
      return true;
   }
}
