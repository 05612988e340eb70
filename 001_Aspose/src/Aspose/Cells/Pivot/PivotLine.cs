/*
 * Wraps one pivot-table line as an int array. Slot 0 is a repeat count, slot 1 the line type, slot
 * 2 the number of item indexes in use, and slot 3 a flags word. Slots from 4 on hold item indexes,
 * where slot 4 + i belongs to field i. The flag properties test bits of slot 3, and the indexer
 * adds four, so index 0 reads slot 4. IsDataItem, HasData and GetPivotCalculatedItem look these
 * indexes up by position in a PivotFieldCollection, and the line caches the calculated item it
 * finds. Clone copies the array but shares the row-node list.
 */
using System;
using System.Collections.Generic;

using Aspose.Cells.BinaryRecord.Pivot;
using Aspose.Cells.Internal.Porting.CXX;

namespace Aspose.Cells.Pivot
{
      internal class PivotLine
    {
        #region 变量声明
        internal int[] _sxli;
        internal List<RowDataNode> C8Records;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal PivotCalculatedItem calculatedItem;

        internal bool flagOfCalItem;
        #endregion

        #region 构造函数

        /// <summary>
        /// With clone false, the caller's array is kept. Writes through the indexer or the
        /// IsSubtotal and IsGrand setters then change the caller's array too.
        /// </summary>
        internal PivotLine(int[] sxli, bool clone, List<RowDataNode> C8Records)
        {
            this._sxli = sxli;
            if (clone)
            {
                this._sxli = (int[])sxli.Clone();
            }
            this.C8Records = C8Records;
        }

        internal PivotLine()
        {

        }
        #endregion
        #region 拷贝函数
        /// <summary>
        /// The int array is copied, but C8Records is shared. The cached calculated item and its
        /// flag are reset, so the clone searches again on first use.
        /// </summary>
        internal PivotLine Clone()
        {
            PivotLine temp = new PivotLine();
            temp.C8Records = this.C8Records;
            int[] data = new int[this._sxli.Length];
            System.Array.Copy(this._sxli, 0, data, 0, data.Length);
            temp._sxli = data;
            temp.calculatedItem = null;
            temp.flagOfCalItem = false;
            return temp;
        }
        #endregion

        internal int RepeatCount
        {
            get { return this._sxli[0]; }
        }

        internal SxLiItemType Type
        {
            get { return (SxLiItemType)this._sxli[1]; }
        }

        /// <summary>
        /// True only for Data lines whose every field slot is used. For example, an array of length
        /// 7 has Length 3: it is true with ItemCount 3 and false with ItemCount 2.
        /// </summary>
        internal bool IsDataDetail
        {
            get
            {
                switch (Type)
                {
                    case SxLiItemType.EmptyRow: return false;
                    case SxLiItemType.Data: return this.ItemCount == Length;
                }

                return false;
            }
        }
        /// <summary>
        /// A Data line with every slot used always counts. A partial line counts only when the item
        /// in its last used slot has IsDetailHidden0. For example, with ItemCount 2 the item
        /// checked is fields[1].PivotItems[this[1]].
        /// </summary>
        internal bool IsDataItem(PivotFieldCollection fields)
        {
            switch (Type)
            {
                case SxLiItemType.EmptyRow: return false;
                case SxLiItemType.Data:                    
                    if (this.ItemCount != this.Length)
                    {
                        int itemIndex = this.ItemCount - 1;
                        PivotField field = fields[itemIndex];
                        PivotItem item = field.PivotItems[this[itemIndex]];
                        if (item.IsDetailHidden0) return true;
                    }
                    else
                    {
                        return true;
                    }
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Unlike IsDataItem, this returns true for every type other than EmptyRow and Data. A
        /// partial Data line counts when its last item has IsDetailHidden0, or when that field
        /// shows subtotals at the top.
        /// </summary>
        internal bool HasData(PivotFieldCollection fields)
        {
            switch (Type)
            {
                case SxLiItemType.EmptyRow: return false;
                case SxLiItemType.Data:
                    
                    if (this.ItemCount != this.Length)
                    {
                        int itemIndex = this.ItemCount - 1;
                        PivotField field = fields[itemIndex];
                        PivotItem item = field.PivotItems[this[itemIndex]];
                        if (item.IsDetailHidden0) return true;
                        // This is the subtotals-on, top-of-group case, which is false when the
                        // next field in the collection is the data field. The bounds test keeps
                        // the lookup inside the collection when the last used slot belongs to the
                        // final field.
                        if (field.NoSubtotals == false && field.ShowSubtotalAtTop == true)
                        {
                            if (itemIndex + 1 < fields.Count && fields[itemIndex + 1].IsPivotDataField)
                            {
                                return false;
                            }
                            return true;
                        }
                        return false;
                    }
                    return true;
            }
            return true;
        }

        /// <summary>
        /// CountA maps to CountNums. Types without a match, such as Data, fall back to Sum.
        /// </summary>
        public ConsolidationFunction SubtotalFunction
        {
            get
            {
                switch(this.Type)
                {
                    case SxLiItemType.Sum: return ConsolidationFunction.Sum;
                    case SxLiItemType.Count: return ConsolidationFunction.Count;
                    case SxLiItemType.Average: return ConsolidationFunction.Average;
                    case SxLiItemType.Max: return ConsolidationFunction.Max;
                    case SxLiItemType.Min: return ConsolidationFunction.Min;
                    case SxLiItemType.Product: return ConsolidationFunction.Product;
                    case SxLiItemType.CountA: return ConsolidationFunction.CountNums;
                    case SxLiItemType.SedDev: return ConsolidationFunction.StdDev;
                    case SxLiItemType.StdDevp: return ConsolidationFunction.StdDevp;
                    case SxLiItemType.Var: return ConsolidationFunction.Var;
                    case SxLiItemType.Varp: return ConsolidationFunction.Varp;
                    default: return ConsolidationFunction.Sum;
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as SubtotalFunction, except that unmatched types give Automatic
        /// instead of Sum.
        /// </summary>
        private PivotFieldSubtotalType SxLiItemTypeToSubTotalType(SxLiItemType type)
        {
            switch (type)
            {
                case SxLiItemType.Sum: return PivotFieldSubtotalType.Sum;
                case SxLiItemType.Count: return PivotFieldSubtotalType.Count;
                case SxLiItemType.Average: return PivotFieldSubtotalType.Average;
                case SxLiItemType.Max: return PivotFieldSubtotalType.Max;
                case SxLiItemType.Min: return PivotFieldSubtotalType.Min;
                case SxLiItemType.Product: return PivotFieldSubtotalType.Product;
                case SxLiItemType.CountA: return PivotFieldSubtotalType.CountNums;
                case SxLiItemType.SedDev: return PivotFieldSubtotalType.Stdev;
                case SxLiItemType.StdDevp: return PivotFieldSubtotalType.Stdevp;
                case SxLiItemType.Var: return PivotFieldSubtotalType.Var;
                case SxLiItemType.Varp: return PivotFieldSubtotalType.Varp;
                default: return PivotFieldSubtotalType.Automatic;
            }
        }

        /// <summary>
        /// The result is the localized subtotal name with a single space in front.
        /// </summary>
        internal string GetTypeName(Workbook wb)
        {
            PivotFieldSubtotalType type = this.SxLiItemTypeToSubTotalType(this.Type);        
            return " " + wb.Settings.GlobalizationSettings.GetSubTotalName(type);
        }

        internal int ItemCount
        {
            get { return this._sxli[2]; }
        }

        /// <summary>
        /// Counts every index slot: the array length minus the four header slots. ItemCount may be
        /// smaller than this.
        /// </summary>
        internal int Length
        {
            get { return this._sxli.Length - 4; }
        }

        internal int this[int index]
        {
            get { return this._sxli[index + 4]; }
            set { this._sxli[index + 4] = value; }
        }

        /// <summary>
        /// Needs bit 0x0200 and a type strictly between 1 and 13. This is narrower than IsSubtotal,
        /// which also accepts types 1 and 13. Block and grand lines are ruled out first.
        /// </summary>
        internal bool IsCustomSubtotal
        {
            get
            {
                if (this.IsBlock || this.IsGrand) return false;
                if ((this._sxli[3] & 0x0200) != 0 && (int)Type > 1 && (int)Type < 13)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        internal bool IsTotal
        {
            get { return this.IsSubtotal || this.IsGrand; }
        }

        internal bool IsSubtotal
        {
            get
            {
                if (this.IsBlock || this.IsGrand) return false;
                if ((this._sxli[3] & 0x0200) != 0 && (int)Type >= 1 && (int)Type <= 13)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (value)
                {
                    this._sxli[3] = this._sxli[3] | 0x0200;
                }
                else
                {
                    // The mask 0x7FFFFDFF clears bit 0x0200 and also the top bit 0x80000000 of
                    // slot 3.
                    this._sxli[3] = this._sxli[3] & 0x7FFFFDFF;
                }
            }
        }

        internal bool IsGrand
        {
            get { return (this._sxli[3] & 0x0800) != 0; }
            set
            {
                if (value)
                {
                    this._sxli[3] = this._sxli[3] | 0x0800;
                }
                else
                {
                    // The same kind of mask: 0x7FFFF7FF clears bit 0x0800 together with the top
                    // bit.
                    this._sxli[3] = this._sxli[3] & 0x7FFFF7FF;
                }
            }
        }

        internal bool IsMultiDataOnAxis
        {
            get { return (this._sxli[3] & 0x1000) != 0; }
        }

        internal int DataItemIndex
        {
            // Bits 1 to 8 of slot 3 give the low eight bits, and bits 16 to 30 are shifted down by
            // 8 to form the higher bits. For example, 0x00010006 gives 0x100 | 3, which is 259.
            get { return ((this._sxli[3] & unchecked((int)0x7FFF0000)) >> 8) | ((this._sxli[3] & 0x1FE) >> 1); }
        }

        internal bool IsBlock
        {
            get { return (this._sxli[3] & 0x0400) != 0; }
        }

        /// <summary>
        /// Always returns null when the table has no calculated items. Otherwise it searches from
        /// the last used slot back to the first, and the first calculated item found is stored and
        /// returned. When none is found, the field stays null, so the next call searches again.
        /// </summary>
        internal PivotCalculatedItem GetPivotCalculatedItem(PivotFieldCollection fields, bool hasCalItems)
        {
            if (hasCalItems)
            {
                // Once flagOfCalItem is true, the stored value is returned as it is, even if it is
                // null.
                if (flagOfCalItem)
                {
                    return calculatedItem;
                }
                else if (calculatedItem == null)
                {
                    for (int i = this.ItemCount - 1; i >= 0; i--)
                    {
                        int itemIndex = this[i];
                        PivotItem item = fields[i].PivotItems[itemIndex];
                        PivotCalculatedItem citem = item.GetCalculatedItem();
                        if (citem != null)
                        {
                            calculatedItem = citem;
                            break;
                        }

                    }
                }

                return calculatedItem;

            }
            else return null;
            
        }

        /// <summary>
        /// Compares slots pm down to 0, so pm of -1 returns true without any comparison. Both lines
        /// need at least pm + 1 index slots, or the indexer throws.
        /// </summary>
        internal bool IsSameParent(PivotLine pivotLine, int pm)
        {
            for (int i = pm; i >=0; i--)
            {
                if (this[i] != pivotLine[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
