/*
 * Keeps a list of raw byte arrays that make up a pivot cache's or pivot table's block of
 * additional information, and edits those arrays in place. InitGlobalInfos builds the list from a
 * cache's id and refresh value. InitTableInfos builds it from a table's name. Each of them appends
 * a fixed opening array, a middle array and a closing array. SxAddLOption scans the list for the
 * entry whose first two bytes are 0 and 2, and reads or writes a 32-bit value at offset 2 of that
 * entry. DisplayImmediateItems switches one bit of that value through SxAddLOption. Copy
 * duplicates another list one array at a time, so the two lists never share buffers.
 */
using System;

using System.Text;
using System.Collections;
using Aspose.Cells.BinaryRecord.Pivot;

namespace Aspose.Cells.Pivot
{
     internal class PivotAdditionalInfos : CollectionBase
     {
         /// <summary>
         /// ArrayList keeps the reference to the array it is given. A later write through
         /// SxAddLOption therefore changes the caller's buffer as well.
         /// </summary>
         internal void Add(byte[] data)
         {
             this.InnerList.Add(data);
         }

         public byte[] this[int index]
         {
             get { return (byte[])this.InnerList[index]; }
         }

         internal void InitGlobalInfos(PivotCache cache)
         {
             byte[] data = null;
             
             data = new byte[] {0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00}; 
             // BitConverter gives the four bytes of the cache id in the machine's byte order. They
             // are placed at offsets 2 to 5 of the first array.
             System.Array.Copy(BitConverter.GetBytes(cache.Id), 0, data, 2, 4);
             this.InnerList.Add(data);
            
             data = new byte[] {0x03, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
             // The eight bytes of the refresh value fill offsets 14 to 21, which are the last
             // eight bytes of the 24-byte array.
             System.Array.Copy(BitConverter.GetBytes(cache._refreshDateDValue), 0, data, 14, 8);
             this.InnerList.Add(data);

             data = new byte[] {0x03, 0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00}; 
             this.InnerList.Add(data);
             
         }

         internal void InitTableInfos(PivotTable table)
         {
             byte[] data = null;
             string tableName = table.Name;
             // The array has ten leading bytes, followed by the name bytes as BiffStringHelper
             // counts them.
             int size = 10 + BiffStringHelper.StringBytesLength(tableName);             
             data = new byte[size];
             // The name's character count, cast to short, is written twice: at offset 2 and at
             // offset 8. The text written at offset 10 has no length prefix of its own.
             System.Array.Copy(BitConverter.GetBytes((short)(tableName.Length)), 0, data, 2, 2);
             System.Array.Copy(BitConverter.GetBytes((short)(tableName.Length)), 0, data, 8, 2);
             BiffStringHelper.WriteStringWithoutSize(data, 10, tableName);
             this.InnerList.Add(data);

             data = new byte[] {0x00, 0x02, 0x01, 0x41, 0x00, 0x00, 0x00, 0x00 };
             this.InnerList.Add(data);

             data = new byte[] {0x00, 0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
             this.InnerList.Add(data);

         }

         /// <summary>
         /// Only the first entry that starts with bytes 0 and 2 is read. With no such entry, the
         /// getter returns the value that the setter's new entry starts with. Bytes 01 41 00 00 at
         /// offsets 2 to 5, read on a little-endian machine, give 0x4101.
         /// </summary>
         internal uint SxAddLOption
         {
             get 
             {
                 foreach (byte[] data in this.InnerList)
                 {
                     if (data[0] == 0 && data[1] == 2)
                     {
                         return BitConverter.ToUInt32(data, 2);
                     }
                 }
                 return 0x4101;
             }
             
             set 
             {
                 // Remembers the last entry that starts with 0 and 255, so that a new option entry
                 // can be placed just before it.
                 int lastPos = -1;
                 byte[] data = null;
                 for (int i = 0; i < this.InnerList.Count; i++ )
                 {
                     data = (byte[])this.InnerList[i];

                     if (data[0] == 0)
                     {
                         if (data[1] == 2)
                         {
                             // The value is written into the stored array itself, and the loop
                             // ends at once. Any later entries that also start with 0 and 2 are
                             // left unchanged.
                             System.Array.Copy(BitConverter.GetBytes(value), 0, data, 2, 4);
                             return;
                         }
                         else if (data[1] == 255)
                         {
                             lastPos = i;                             
                         }
                     }
                 }
                 //cant find pos; to insert new;
                 data = new byte[] { 0x00, 0x02, 0x01, 0x41, 0x00, 0x00, 0x00, 0x00 };
                 System.Array.Copy(BitConverter.GetBytes(value), 0, data, 2, 4);
                 // When a closing entry exists, inserting at its index keeps the closing entry
                 // last. When none exists, the option entry and a new closing entry are appended
                 // together.
                 if (lastPos != -1)
                 {
                     this.InnerList.Insert(lastPos, data);
                 }
                 else
                 {
                     this.InnerList.Add(data);
                     //~ FF
                     data = new byte[] { 0x00, 0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                     this.InnerList.Add(data);
                 }
             }
         }
         
         /// <summary>
         /// Both the getter and the setter go through SxAddLOption. Setting this property on a list
         /// that has no option entry therefore creates one.
         /// </summary>
         internal bool DisplayImmediateItems
         {
             get { return (this.SxAddLOption & 0x100) != 0; }
             set 
             {
                 if (value)
                 {                     
                     this.SxAddLOption |= 0x100;
                 }
                 else
                 {                     
                     this.SxAddLOption &= ~(uint)0x100;                     
                 }
             }
         }

        #region 复制函数
        /// <summary>
        /// Appends copies after any entries already in the list; it does not clear the list first.
        /// </summary>
        internal void Copy(PivotAdditionalInfos source)
         {
             byte[] b;
             byte[] temp;
             for (int i = 0; i < source.Count; i++)
             {
                 b = source[i];
                 temp = new byte[b.Length];
                 System.Array.Copy(b, temp, b.Length);
                 this.Add(temp);
             }
         }
        #endregion

    }
}
