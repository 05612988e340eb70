/*
 * Holds a list of item lists and four tables for a sized element at a stream position. Items
 * starts empty, and the four table fields stay null unless a derived class assigns them. The
 * getters expose them directly. The indexer, exported under the name hrai, passes the index
 * straight to the list, so an out-of-range index throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;

internal class ItemGroup3 : SizedElementBase
   {
      protected List<ItemList14> Items = new List<ItemList14>();

      protected CounterMap Primary;

      protected RangeTable4 Layout;

      protected CounterMap Left;

      protected CounterMap Right;

      internal ItemGroup3(long position, int size)
          : base(position, size)
      {
      }

      internal RangeTable4 GetLayout()
      {
         return this.Layout;
      }

      internal CounterMap GetPrimary()
      {
         return this.Primary;
      }

      internal CounterMap GetLeft()
      {
         return this.Left;
      }

      internal CounterMap GetRight()
      {
         return this.Right;
      }

      internal int Count()
      {
         return this.Items.Count;
      }

      [System.Runtime.CompilerServices.IndexerName("hrai")]
      internal ItemList14 this[int index]
      {
         get
         {
            return this.Items[index];
         }
      }

      /// <summary>
      /// Returns a new array, so adding to or removing from the result does not change Items.
      /// </summary>
      internal ItemList14[] ToArray()
      {
         return this.Items.ToArray();
      }

      [System.Runtime.CompilerServices.SpecialName]
      internal override string GetKindName()
      {
         return StringDecoder2.GetString(1580478653);
      }
   }
