/*
 * List of SlicerItemStyle items tied to one TableStyleWrapper owner, read by index and searched by
 * the object each item's bubl() returns.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class ItemCollection : CollectionBase<SlicerItemStyle>
{
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   [FieldFlag]
   private TableStyleWrapper owner;

   internal ItemCollection(TableStyleWrapper owner)
   {
      this.owner = owner;
   }

   /// <summary>
   /// Copies each source item by building a new SlicerItemStyle on this collection with the same
   /// bubl() value, then calling bubi(item) on the copy.
   /// </summary>
   internal void AppendAll(ItemCollection source)
   {
      int count = source.Count;
      for (int i = 0; i < count; i++)
      {
         SlicerItemStyle item = source[i];
         SlicerItemStyle copy = new SlicerItemStyle(this, item.bubl());
         copy.bubi(item);
      }
   }

   internal TableStyleWrapper GetOwner()
   {
      return owner;
   }

   [IndexerName("cjmf")]
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   public SlicerItemStyle this[int index]
   {
      get
      {
         return InnerList[index];
      }
   }

   /// <summary>
   /// Compares by reference and returns the first match, or null when none matches.
   /// </summary>
   public SlicerItemStyle FindByTarget(TableStyleElement2 target)
   {
      for (int i = 0; i < Count; i++)
      {
         if (this[i].bubl() == target)
         {
            return this[i];
         }
      }
      return null;
   }

   /// <summary>
   /// Returns the new item's index, which is the last one.
   /// </summary>
   internal int Add(SlicerItemStyle item)
   {
      InnerList.Add(item);
      return Count - 1;
   }
}
