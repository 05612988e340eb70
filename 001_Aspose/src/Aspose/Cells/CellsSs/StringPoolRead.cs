/*
 * Keeps strings in a list as an IStringPool, where a string's position is its SST index. Strings
 * being read are placed at their own index, with null filling any gap, and ToCommonPool later
 * turns the list into a StringPool. The counts report the list length, gaps included.
 */
namespace Aspose.Cells.CellsSs;

using System.Collections;
using Aspose.Cells.Collections;

internal class StringPoolRead : IStringPool
{
   /// <summary>
   /// Position equals SST index, and entries may be null where AddReadRefString skipped ahead.
   /// </summary>
   private ArrayList _readList = new ArrayList();

   public RefString GetBySST(int sst)
   {
      return (RefString)_readList[sst];
   }

   public string GetString(int sst)
   {
      return ((RefString)_readList[sst]).Value;
   }

   public RefString AddRefString(RefString val)
   {
      // Adds one to the reference count and gives val the next index at the end of the list.
      val.Count++;
      val.Index = _readList.Count;
      _readList.Add(val);
      return val;
   }

   public void AddReadRefString(RefString val)
   {
      // Places val at its own Index. At the end it is appended; beyond the end the gap is filled
      // with null first, so a list of 3 with Index 5 gets two nulls and then val at 5; inside the
      // list it replaces whatever was there.
      if (val.Index == _readList.Count)
      {
         _readList.Add(val);
      }
      else
      {
         if (val.Index > _readList.Count)
         {
            for (int i = val.Index - _readList.Count; i > 0; i--)
            {
               _readList.Add(null);
            }

            _readList.Add(val);
         }
         else
         {
            _readList[val.Index] = val;
         }
      }
   }

   public RefString CheckRefString(string value)
   {
      // Searches from the end and skips gaps, so the latest entry with an equal value is returned,
      // or null when none matches.
      for (int i = _readList.Count - 1; i > -1; i--)
      {
         if (_readList[i] != null && ((RefString)_readList[i]).Value == value)
         {
            return (RefString)_readList[i];
         }
      }

      return null;
   }

   public RefString CheckRefString(RefString refString)
   {
      return CheckRefString(refString.Value);
   }

   public RefString AddString(string value)
   {
      RefString refString = new RefString(value, 1);
      refString.Index = _readList.Count;
      _readList.Add(refString);
      return refString;
   }

   public void RemoveString(RefString value)
   {
      if (value.Index > -1)
      {
         _readList.RemoveAt(value.Index);
      }
   }

   public void RemoveString(int sst)
   {
      _readList.RemoveAt(sst);
   }

   /// <summary>
   /// All three counts are the list length, so null gaps are counted too.
   /// </summary>
   public int CeilingSST => _readList.Count;

   public uint TotalStringNumber => (uint)_readList.Count;

   public int UniqueCount => _readList.Count;

   public bool IsBuiltIn => false;

   public StringPool ToCommonPool()
   {
      int num = _readList.Count;
      bool flag = num < 1;
      StringPool result;
      if (flag)
      {
         result = new StringPool();
      }
      else
      {
         // The array has 32 extra entries, and each non-null entry keeps its index. The hashtable
         // maps a value to the first IsString entry with that value, null positions go to the int
         // list, and num2 counts the non-null entries.
         RefString[] array = new RefString[num + 32];
         Hashtable hashtable = new Hashtable(array.Length);
         IntArrayList intArrayList = new IntArrayList(16);
         int num2 = 0;
         int i = 0;
         while (i < num)
         {
            RefString refString = (RefString)_readList[i];
            bool flag2 = refString == null;
            if (flag2)
            {
               intArrayList.Add(i);
            }
            else
            {
               bool isString = refString.IsString;
               if (isString)
               {
                  RefString existing = (RefString)hashtable[refString.Value];
                  if (existing == null)
                  {
                     hashtable.Add(refString.Value, refString);
                  }
               }

               array[i] = refString;
               num2++;
            }

            i++;
         }

         result = new StringPool(array, hashtable, num2, intArrayList);
      }
      return result;
   }

   public IStringPool GetCopy()
   {
      // Each entry is copied through RefString.GetCopy, and null gaps stay at the same positions.
      var stringPoolRead = new StringPoolRead();
      int num = this._readList.Count;
      stringPoolRead._readList.Capacity = num;
      for (int i = 0; i < num; i++)
      {
         var refString = (RefString)this._readList[i];
         bool flag = refString == null;
         if (flag)
         {
            stringPoolRead._readList.Add(null);
         }
         else
         {
            stringPoolRead._readList.Add(refString.GetCopy());
         }
      }

      return stringPoolRead;
   }
}
