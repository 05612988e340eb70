/*
 * Caches the Cell objects of one row in a singly linked list ordered from most to least recently
 * used. A lookup that finds a cell moves its node to the head, and a miss adds a node at the head.
 * When m_Count is 2 or more, a miss on a list that already holds m_Count nodes reuses the tail
 * node instead. Cells are matched by column, which is either derived from a data position through
 * the row data or given directly. OnDispose and failed refreshes unlink nodes, and Clear drops the
 * whole list.
 */
namespace Aspose.Cells.CellsSs;

internal class UniLinkedCacheLRUCell : AbstractCellCache
{
   private class UniCacheCell
   {
      internal UniCacheCell Next;

      internal Cell Item;
   }

   private readonly int m_Count;

   private UniCacheCell m_Most;

   /// <summary>
   /// Only stored and returned here; it starts at -1.
   /// </summary>
   private int m_RawPos;

   public override int CachedRawPosition
   {
      get => this.m_RawPos;
      set => this.m_RawPos = value;
   }

   internal UniLinkedCacheLRUCell(int size, Row row) : base(row)
   {
      this.m_Count = size;
      m_RawPos = -1;
   }

   public override void Clear()
   {
      m_Most = null;
   }

   public override Cell GetCell(int dataPos)
   {
      bool flag = m_Most == null;
      Cell result;
      if (flag)
      {
         m_Most = new UniCacheCell();
         m_Most.Item = new Cell(m_Row, dataPos);
         result = m_Most.Item;
      }
      else
      {
         // The data position is turned into a column id, which is what cached cells are compared
         // against. On a hit, the cell is repointed at dataPos and its data rebuilt.
         int idByPosition = m_Row.RowData.GetIdByPosition(dataPos);
         bool flag2 = m_Most.Item.Column == idByPosition;
         if (flag2)
         {
            m_Most.Item.CellPosition = dataPos;
            m_Most.Item.CellData = m_Row.RowData.ToCellData(dataPos, m_Most.Item.CellData, 7);
            result = m_Most.Item;
         }
         else
         {
            var uniCacheCell = m_Most;
            var uniCacheCell2 = m_Most.Next;
            // num counts the nodes reached, starting at 2 for the node after the head. With
            // m_Count 3, the third node is checked and, on a miss, reused as the new head, so the
            // list stays at three nodes.
            int num = 2;
            while (true)
            {
               bool flag3 = uniCacheCell2 == null;
               if (flag3)
               {
                  uniCacheCell2 = new UniCacheCell();
                  uniCacheCell2.Item = new Cell(m_Row, dataPos);
                  uniCacheCell2.Next = m_Most;
                  m_Most = uniCacheCell2;
                  result = m_Most.Item;
                  break;
               }
               bool flag4 = uniCacheCell2.Item.Column == idByPosition;
               if (flag4)
               {
                  // The hit node is unlinked from its predecessor and placed at the head.
                  uniCacheCell.Next = uniCacheCell2.Next;
                  uniCacheCell2.Next = m_Most;
                  m_Most = uniCacheCell2;
                  m_Most.Item.CellPosition = dataPos;
                  m_Most.Item.CellData = m_Row.RowData.ToCellData(dataPos, m_Most.Item.CellData, 7);
                  result = m_Most.Item;
                  break;
               }
               bool flag5 = num >= m_Count;
               if (flag5)
               {
                  // At the limit the reached node must be the tail; a node after it means the list
                  // outgrew m_Count, and an exception is thrown.
                  bool flag6 = uniCacheCell2.Next != null;
                  if (flag6)
                  {
                     throw new CellsException(ExceptionType.InvalidData, "Invalid logic in UniLinkedCacheLRURow");
                  }
                  uniCacheCell.Next = null;
                  uniCacheCell2.Item = new Cell(m_Row, dataPos);
                  uniCacheCell2.Next = m_Most;
                  m_Most = uniCacheCell2;
                  result = m_Most.Item;
                  break;
               }
               else
               {
                  uniCacheCell = uniCacheCell2;
                  uniCacheCell2 = uniCacheCell2.Next;
                  num++;
               }
            }
         }
      }
      return result;
   }

   /// <summary>
   /// Lookup only: a hit moves to the head, and a miss returns null without changing the list.
   /// </summary>
   public override Cell GetCachedCell(int columnIndex)
   {
      bool flag = m_Most == null;
      Cell result;
      if (flag)
      {
         result = null;
      }
      else
      {
         bool flag2 = m_Most.Item.Column == columnIndex;
         if (flag2)
         {
            result = m_Most.Item;
         }
         else
         {
            var uniCacheCell = m_Most;
            for (var uniCacheCell2 = m_Most.Next; uniCacheCell2 != null; uniCacheCell2 = uniCacheCell2.Next)
            {
               bool flag3 = uniCacheCell2.Item.Column == columnIndex;
               if (flag3)
               {
                  uniCacheCell.Next = uniCacheCell2.Next;
                  uniCacheCell2.Next = m_Most;
                  m_Most = uniCacheCell2;
                  result = m_Most.Item;
                  return result;
               }

               uniCacheCell = uniCacheCell2;
            }

            result = null;
         }
      }
      return result;
   }

   public override Cell GetCell(int columnIndex, bool isNull, bool updateGlobalIndex)
   {
      bool flag = m_Most == null;
      Cell result;
      if (flag)
      {
         // When CreateItem returns null, nothing is cached and null is returned.
         var item = CreateItem(columnIndex, -1, isNull, updateGlobalIndex);
         bool flag2 = item == null;
         if (flag2)
         {
            result = null;
         }
         else
         {
            m_Most = new UniCacheCell();
            m_Most.Item = item;
            result = m_Most.Item;
         }
      }
      else
      {
         bool flag3 = m_Most.Item.Column == columnIndex;
         if (flag3)
         {
            // When RefreshItem reports false, the node is dropped from the list and null is
            // returned.
            bool flag4 = RefreshItem(m_Most.Item, columnIndex, isNull, updateGlobalIndex);
            if (flag4)
            {
               result = m_Most.Item;
            }
            else
            {
               m_Most = m_Most.Next;
               result = null;
            }
         }
         else
         {
            var uniCacheCell = m_Most;
            var uniCacheCell2 = m_Most.Next;
            int num = 2;
            while (true)
            {
               bool flag5 = uniCacheCell2 == null;
               if (flag5)
               {
                  var item2 = CreateItem(columnIndex, -1, isNull, updateGlobalIndex);
                  bool flag6 = item2 == null;
                  if (flag6)
                  {
                     result = null;
                     break;
                  }
                  uniCacheCell2 = new UniCacheCell();
                  uniCacheCell2.Next = m_Most;
                  uniCacheCell2.Item = item2;
                  m_Most = uniCacheCell2;
                  result = item2;
                  break;
               }
               bool flag7 = uniCacheCell2.Item.Column == columnIndex;
               if (flag7)
               {
                  bool flag8 = RefreshItem(uniCacheCell2.Item, columnIndex, isNull, updateGlobalIndex);
                  if (flag8)
                  {
                     uniCacheCell.Next = uniCacheCell2.Next;
                     uniCacheCell2.Next = m_Most;
                     m_Most = uniCacheCell2;
                     result = m_Most.Item;
                     break;
                  }

                  uniCacheCell.Next = uniCacheCell2.Next;
                  result = null;
                  break;
               }
               else
               {
                  bool flag9 = num >= m_Count;
                  if (!flag9)
                  {
                     uniCacheCell = uniCacheCell2;
                     uniCacheCell2 = uniCacheCell2.Next;
                     num++;
                  }
                  else
                  {
                     // The new item is created before the tail is reused, so a null result leaves
                     // the list unchanged.
                     var item3 = CreateItem(columnIndex, -1, isNull, updateGlobalIndex);
                     bool flag10 = item3 == null;
                     if (flag10)
                     {
                        result = null;
                        break;
                     }
                     bool flag11 = uniCacheCell2.Next != null;
                     if (flag11)
                     {
                        throw new CellsException(ExceptionType.InvalidData, "Invalid logic in UniLinkedCacheLRUCell");
                     }
                     uniCacheCell.Next = null;
                     uniCacheCell2.Item = item3;
                     uniCacheCell2.Next = m_Most;
                     m_Most = uniCacheCell2;
                     result = item3;
                     break;
                  }
               }
            }
         }
      }
      return result;
   }

   /// <summary>
   /// Unlinks the first node holding this exact Cell instance, compared by reference, and does
   /// nothing when no node holds it.
   /// </summary>
   public override void OnDispose(Cell cell)
   {
      bool flag = m_Most == null;
      if (!flag)
      {
         bool flag2 = m_Most.Item == cell;
         if (flag2)
         {
            m_Most = m_Most.Next;
         }
         else
         {
            var uniCacheCell = m_Most;
            for (var uniCacheCell2 = m_Most.Next; uniCacheCell2 != null; uniCacheCell2 = uniCacheCell2.Next)
            {
               bool flag3 = uniCacheCell2.Item == cell;
               if (flag3)
               {
                  uniCacheCell.Next = uniCacheCell2.Next;
                  break;
               }
               else
               {
                  uniCacheCell = uniCacheCell2;
               }
            }
         }
      }
   }
}
