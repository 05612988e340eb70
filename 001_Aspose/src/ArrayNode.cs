/*
 * Holds the element nodes of an array in a formula and flattens them into a plain object array for
 * evaluation. It also builds filtered copies that drop hidden elements. Hiding set on the array is
 * pushed down to every non-null element.
 */
using System;
using System.Collections.Generic;
using sd = System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using gg = System.Globalization;
using Aspose.Cells.Charts;

/// <summary>
/// 表示公式中的数组对象。 
/// </summary>
internal sealed class ArrayNode : DataNode
{
 internal readonly List<DataNode> items;
 /// <summary>
 /// 构造函数
 /// </summary>
 public ArrayNode()
 {
  this.items = new List<DataNode>();
 }
 internal override ValueKind2 GetKind()
 {
  return ValueKind2.IsArray;
 }
 /// <summary>
 /// 取得数组的值。
 /// </summary>
 internal override object GetValue()
 {
  return this.items;
 }
 /// <summary>
 /// 取得数组中值得总数。
 /// </summary>
 /// <returns>数组的个数</returns>
 public int ItemCount()
 {
  return this.items.Count;
 }//end method
 /// <summary>
 /// 向数组中添加一个值
 /// </summary>
 /// <param name="item">数组值。</param>
 public void AddItem(DataNode item)
 {
  this.items.Add(item);
 }//end method
 /// <summary>
 /// Returns null for an empty array. Otherwise each slot gets its element's value, except that a
 /// single-entry NamedValueList gives its sole entry's value and an empty one gives null.
 /// </summary>
 internal object[] GetValues()
 {
  if (this.items.Count == 0)
  {
   return null;
  }//end if
  object[] values = new object[this.items.Count];
  for (int i = 0; i < this.items.Count; i++) {
   DataNode node = this.items[i];
   if (node.GetKind() == ValueKind2.IsObject) {
    NamedValueList list = (NamedValueList) node;
    if (list.Count() == 1) {
     DataNode entry = list.Entries[0].cadn;
     if (entry != null) {
      values[i] = entry.GetValue();
     }
    } else {
     if (list.Count() > 1) {
      // Any element with more than one named entry stops the flattening, and the result is a
      // one-element array holding this node's text.
      return new string[] { ToString() };
     }
     values[i] = null;
    }
   }else {
    values[i] = node.GetValue();
   }
  }
  return values;
 }//end method
 internal override void SetHidden(bool hidden)
 {
  this.IsHidden = hidden;
  foreach(DataNode item in this.items)
  {
   if(item!=null)item.SetHidden(hidden);
  }//end for
 }
 internal override DataNode GetChild()
 {
  if (IsHidden) return null;
  ArrayNode copy = new ArrayNode();
  copy.Ordinal = Ordinal;
  copy.IsHidden = IsHidden;
  foreach (DataNode item in this.items)
  {
   DataNode child = (item == null) ? null : item.GetChild();
   if (child != null)
   {
    copy.items.Add(child);
   }
  }
  // Elements whose copy comes back null are dropped, so an array whose elements are all hidden
  // yields null rather than an empty copy.
  return (copy.ItemCount() != 0) ? copy : null;
 } //end method
}
