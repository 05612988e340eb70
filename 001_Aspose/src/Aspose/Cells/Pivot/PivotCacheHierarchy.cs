/*
 * Holds one hierarchy of an OLAP pivot cache: its names and captions, its field-usage indexes, its
 * group levels and two packed flag words. Options holds the base flags, with one bit per boolean
 * property from 0x0001 up to 0x1000. X14Options holds the flags of the 2010 extension and starts
 * at 5. HasExt14, HasExt15 and HasExt report whether either extension holds anything besides its
 * defaults, judged by X14Options, setLevels and aggregatedColumn. Copy takes over another
 * hierarchy's values, building new group-level objects but sharing its arrays.
 */
using System.Collections.Generic;

using Aspose.Cells.BinaryRecord;
using Aspose.Cells.BinaryRecord.Pivot;
using Aspose.Cells.Internal;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Serialization;
using Aspose.Cells.Properties;
using Aspose.Cells.Date;
using Aspose.Cells.Internal.Comparers;
using Aspose.Cells.Utility;
using Aspose.Cells.Charts;
using Aspose.Cells.Query;
using Aspose.Cells.Settings;

namespace Aspose.Cells.Pivot
{
    internal class PivotCacheHierarchy
    {
        internal int[] fieldUsages;
        internal List<PivotOlapGroupLevel> groupLevels;
        internal short Options;
        internal string uniqueName;
        internal string caption;
        internal string defaultMemberUniqueName;
        internal string allUniqueName;
        internal string allCaption;
        internal string dimensionUniqueName;
        internal string displayFolder;
        internal string measureGroup;
        internal int levelCount;
        
        internal int parentSet = -1;
        internal int memberValueDatatype = 0;
        internal int iconSet = 0;

        //pivotHierarchy 2010 extension
        internal short X14Options;
        internal int aggregatedColumn = -1;
        internal int[] setLevels;
        /// <summary>
        /// The value 5 sets bits 0x0001 and 0x0004, so IsFlattenHierarchies and
        /// IsHierarchizeDistinct start true. HasExt14 treats exactly this value as no extension.
        /// </summary>
        internal PivotCacheHierarchy()
        {
            X14Options = 5;
        }
        internal void Copy(PivotCacheHierarchy source)
        {
            // fieldUsages, and later setLevels, are assigned by reference, so a change to an
            // element shows on both hierarchies. levelCount, parentSet, memberValueDatatype and
            // iconSet are not assigned and keep this object's values.
            fieldUsages = source.fieldUsages;
            Options = source.Options;
            uniqueName = source.uniqueName;
            caption = source.caption;
            defaultMemberUniqueName = source.defaultMemberUniqueName;
            allUniqueName = source.allUniqueName;
            allCaption = source.allCaption;
            dimensionUniqueName = source.dimensionUniqueName;
            displayFolder = source.displayFolder;
            measureGroup = source.measureGroup;
            // Group levels are copied deeply through PivotOlapGroupLevel.Copy. When the source has
            // no list, this object's existing list is kept.
            if (source.groupLevels != null)
            {
                this.groupLevels = new List<PivotOlapGroupLevel>();
                foreach (PivotOlapGroupLevel sourceLevel in source.groupLevels)
                {
                    PivotOlapGroupLevel destLevel = new PivotOlapGroupLevel();
                    destLevel.Copy(sourceLevel);
                    this.groupLevels.Add(destLevel);
                }
            }
            this.X14Options = source.X14Options;
            this.aggregatedColumn = source.aggregatedColumn;
            this.setLevels = source.setLevels;
        }
        /// <summary>
        /// Each boolean property from here to IsHidden reads or sets a single bit of Options. The
        /// setters clear a bit by AND-ing with its complement cast to short.
        /// </summary>
        internal bool IsMeasure
        {
            get { return ((Options & 0x0001) != 0); }
            set { if (value) Options |= 0x0001; else Options &= unchecked((short)~0x0001); }
        }
        internal bool IsSet
        {
            get { return ((Options & 0x0002) != 0); }
            set { if (value) Options |= 0x0002; else Options &= unchecked((short)~0x0002); }
        }
        internal bool IsAttributeHierarchy
        {
            get { return ((Options & 0x0004) != 0); }
            set { if (value) Options |= 0x0004; else Options &= unchecked((short)~0x0004); }
        }
        internal bool IsMeasuresHierarchy
        {
            get { return ((Options & 0x0008) != 0); }
            set { if (value) Options |= 0x0008; else Options &= unchecked((short)~0x0008); }
        }
        internal bool IsOnlyOneField
        {
            get { return ((Options & 0x0010) != 0); }
            set { if (value) Options |= 0x0010; else Options &= unchecked((short)~0x0010); }
        }
        internal bool IsTimeHierarchy
        {
            get { return ((Options & 0x0020) != 0); }
            set { if (value) Options |= 0x0020; else Options &= unchecked((short)~0x0020); }
        }
        internal bool IsKeyHierarchy
        {
            get { return ((Options & 0x0040) != 0); }
            set { if (value) Options |= 0x0040; else Options &= unchecked((short)~0x0040); }
        }
        internal bool IsAttributeMemberValueTypeKnown
        {
            get { return ((Options & 0x0080) != 0); }
            set { if (value) Options |= 0x0080; else Options &= unchecked((short)~0x0080); }
        }
        internal bool IsUnbalancedSet
        {
            get { return ((Options & 0x0100) != 0); }
            set { if (value) Options |= 0x0100; else Options &= unchecked((short)~0x0100); }
        }
        /// <summary>
        /// The setter also turns on IsUnbalancedSet (0x0100) whether the value is true or false.
        /// For example, setting false on Options 0 leaves 0x0100 on and 0x0200 off.
        /// </summary>
        internal bool IsUnbalanced
        {
            get { return ((Options & 0x0200) != 0); }
            set { IsUnbalancedSet = true; if (value) Options |= 0x0200; else Options &= unchecked((short)~0x0200); }
        }
        internal bool IsUnbalancedGroupSet
        {
            get { return ((Options & 0x0400) != 0); }
            set { if (value) Options |= 0x0400; else Options &= unchecked((short)~0x0400); }
        }
        /// <summary>
        /// IsUnbalancedGroup works the same way: any write also turns on IsUnbalancedGroupSet
        /// (0x0400) next to its own bit, 0x0800.
        /// </summary>
        internal bool IsUnbalancedGroup
        {
            get { return ((Options & 0x0800) != 0); }
            set { IsUnbalancedGroupSet = true; if (value) Options |= 0x0800; else Options &= unchecked((short)~0x0800); }
        }
        internal bool IsHidden
        {
            get { return ((Options & 0x1000) != 0); }
            set { if (value) Options |= 0x1000; else Options &= unchecked((short)~0x1000); }
        }

        /// <summary>
        /// Writing a data type also turns on IsAttributeMemberValueTypeKnown (bit 0x0080). The
        /// getter only returns the field.
        /// </summary>
        internal int MemberValueDatatype
        {
            get { return memberValueDatatype; }
            set
            {
                memberValueDatatype = value; this.IsAttributeMemberValueTypeKnown = true;
            }
        }

        //pivotHierarchy 2010 extension

        internal bool IsFlattenHierarchies
        {
            // The X14Options bits are 0x0001 for this property, 0x0002 for IsMeasureSet, 0x0004
            // for IsHierarchizeDistinct and 0x0008 for Ignorable.
            get { return ((X14Options & 0x0001) != 0); }
            set { if (value) X14Options |= 0x0001; else X14Options &= unchecked((short)~0x0001); }
        }
        internal bool IsMeasureSet
        {
            get { return (X14Options & 0x0002) != 0; }
            set { if (value) X14Options |= 0x0002; else X14Options &= unchecked((short)~0x0002); }
        }
        internal bool IsHierarchizeDistinct
        {
            get { return ((X14Options & 0x0004) != 0); }
            set { if (value) X14Options |= 0x0004; else X14Options &= unchecked((short)~0x0004); }
        }

        /// <summary>
        /// Setting true replaces all of X14Options with 0x0008 rather than OR-ing the bit in. For
        /// example, the default 5 becomes 8, so IsFlattenHierarchies and IsHierarchizeDistinct then
        /// read false. Setting false clears only bit 0x0008.
        /// </summary>
        internal bool Ignorable
        {
            get { return ((X14Options & 0x0008) != 0); }
            set 
            {
                if (value)
                {
                    this.X14Options = 0x0008;
                }
                else X14Options &= unchecked((short)~0x0008); 
            }
        }

        /// <summary>
        /// True as soon as X14Options is not exactly 5 or setLevels is set. For example, clearing
        /// IsFlattenHierarchies turns 5 into 4, and this becomes true.
        /// </summary>
        internal bool HasExt14
        {
            get
            {
                return  X14Options != 5 || setLevels != null;
            }
        }
        /// <summary>
        /// True only when aggregatedColumn has been moved from its default of -1.
        /// </summary>
        internal bool HasExt15
        {
            get
            {
                return aggregatedColumn != -1;
            }
        }

        internal bool HasExt
        {
            get { return HasExt14 || HasExt15; }
        }
    }
}
