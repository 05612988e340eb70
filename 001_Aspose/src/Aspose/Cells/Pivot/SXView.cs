using Aspose.Cells.Pivot.Brt;
using Aspose.Cells.Pivot.Record;
using System;

namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// Represents a view of the entire PivotTable. This class stores configuration details.
    /// </summary>
    class SxView
	{
        /// <summary>
        /// Gets or sets the multiplie item rule.
        /// </summary>
        internal PivotAllocationMethod allocationMethod = PivotAllocationMethod.Equal;

        /// <summary>
        /// Minimum version of the PivotTable cache that can support this record.
        /// </summary>
        internal int _updatedVersion = 8;

        /// <summary>
        /// Minimum version of the PivotTable cache that can create this record
        /// </summary>
        internal int _createdVersion = 8;

        /// <summary>
        /// Minimum version of the PivotTable cache that can refresh this record. 
        /// </summary>
        internal int _minRefreshableVersion = 3;

        /// <summary>
        /// Default constructor for Sxview class, that takes a name of pivottabel
        /// </summary>
        /// <param name="tableName"></param>
        internal SxView(string tableName)
        {
            // The constructor sets the name, the data caption, the sheet number and all three
            // packed flag words to fixed defaults. Every flag property below reads grbit1, grbit2
            // or grbit3, so these assignments decide each property's starting value.
            _name = tableName;
            _dataName = "Data";
            _number = 1;
            _autoFormatType = PivotTableAutoFormatType.Classic;
            // These packed words set the defaults of every flag property at once. Changing one
            // constant can flip several properties, so adjust single settings through the
            // properties.
            grbit1 = -268353471;
            grbit2 = -652211355;
            grbit3 = 2;
            // Both counters start at zero. Copy carries them over as stored and never recounts
            // them.
            _sizeOfFormats = 0;
            _sizeOfRTSxSelects = 0;
        }

        /// <summary>
        /// Name of the PivotTable
        /// </summary>
        internal string _name;

        /// <summary>
        /// Name of the data i.e., "Data"
        /// </summary>
        internal string _dataName;

        /// <summary>
        /// Sheet number on which PivotTable resides +1
        /// </summary>
        internal short _number;

        /// <summary>
        /// The autoformat of the PivotTable else custom
        /// </summary>
        internal PivotTableAutoFormatType _autoFormatType;

        /// <summary>
        /// name for the column and row area 
        /// </summary>
        internal string _grandTotalName;
        /// <summary>
        /// Number of Cell Formatting Rules stored in SXFORMAT record
        /// </summary>
        internal short _sizeOfFormats;

        /// <summary>
        /// Error string to display instead of error
        /// </summary>
        internal string _errorString;

        /// <summary>
        /// String to display in place of Null
        /// </summary>
        internal string _nullString;

        /// <summary>
        /// custom PivotTable description
        /// </summary>
        internal string _tag;

        /// <summary>
        /// User caption for field type Values
        /// </summary>
        internal string _columnHeaderCaption;

        /// <summary>
        /// User caption for the field type Column
        /// </summary>
        internal string _rowHeaderCaption;

        /// <summary>
        /// Nothing in this class changes this after construction; Copy takes the source's value
        /// unchanged.
        /// </summary>
        internal short _sizeOfRTSxSelects;

        /// <summary>
        /// page Field style
        /// </summary>
        internal string _pageFieldStyle;

        /// <summary>
        /// PivotTable Style
        /// </summary>
        internal string _tableStyle;

        /// <summary>
        /// style name for auto vacate region
        /// </summary>
        internal string _vacateStyle;

        /// <summary>
        /// keep the other extensions.
        /// </summary>
        internal System.Collections.ArrayList SxEXkept;

        //*******************************
        // grbit 1 
        //*******************************
        /// <summary>
        /// If set,causes PivotTable to display immediate item preview under the heading
        /// </summary>
        internal bool DisplayImmediateItems
        {
            get
            {
                return ((grbit1 & 0x1) != 0);
            }

            set
            {
                // Each flag setter ORs its own bit in or ANDs it out. All other bits of the word
                // are left untouched, so flags can be set in any order.
                if (value)
                {
                    grbit1 |= 0x1;
                }
                else { grbit1 &= ~0x1; }
            }
        }
        /// <summary>
        /// If set, PivotTable allows users to double-click a data area value to view the source detail
        /// </summary>
        internal bool EnableDataValueEditing
        {
            get
            {
                return ((grbit1 & 0x2) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x2;
                }
                else { grbit1 &= ~0x2; }
            }
        }
        /// <summary>
        /// If set, PivotTable hides field list button and disables the ply visibility of icon
        /// </summary>
        internal bool DisableFieldList
        {
            get
            {
                return ((grbit1 & 0x4) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x4;
                }
                else { grbit1 &= ~0x4; }
            }
        }
        /// <summary>
        /// If set, PivotTable loads the sreen in the refreshed state. 
        /// </summary>
        internal bool UpdateOnLoading
        {
            get
            {
                return ((grbit1 & 0x8) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x8;
                }
                else { grbit1 &= ~0x8; }
            }
        }
        /// <summary>
        /// If set, OLAP calculated formulas are not created
        /// </summary>
        internal bool NotViewOlapCalculatedMembers
        {
            get
            {
                return ((grbit1 & 0x10) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x10;
                }
                else { grbit1 &= ~0x10; }
            }
        }
        /// <summary>
        /// if set, totals without visible items are hidden
        /// </summary>
        internal bool NotVisualTotals
        {
            get
            {
                return ((grbit1 & 0x20) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x20;
                }
                else { grbit1 &= ~0x20; }
            }
        }
        /// <summary>
        /// If set, at least one page field item was a multiple-item selection
        /// </summary>
        internal bool IsPageMultipleItemLabel
        {
            get
            {
                return ((grbit1 & 0x40) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x40;
                }
                else { grbit1 &= ~0x40; }
            }
        }
        /// <summary>
        /// If set, the item and field labels user interface (UI) is displayed within the
        /// PivotTable view
        /// </summary>
        internal bool HideDropDownButton
        {
            get
            {
                return ((grbit1 & 0x100) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x100;
                }
                else { grbit1 &= ~0x100; }
            }
        }
        /// <summary>
        /// If set, the PivotTable displays multi dimensional expansion/collapsed buttons.
        /// </summary>
        internal bool ShowDrill
        {
            get
            {
                // Stored inverted: a cleared 0x1000 bit means true. A word with this bit zero
                // reads as showing drill buttons.
                return ((grbit1 & 0x1000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit1 &= ~0x1000;
                }
                else
                {
                    grbit1 |= 0x1000;
                }
            }
        }

        /// <summary>
        /// If set, the PivotTable displays Print expand to details. 
        /// </summary>
        internal bool PrintDrill
        {
            get
            {
                return ((grbit1 & 0x2000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x2000;
                }
                else
                {
                    grbit1 &= ~0x2000;
                }
            }
        }
        /// <summary>
        /// If set property names are shown in PivotTable
        /// </summary>
        internal bool ShowMemberPropertyTips
        {
            get
            {
                return ((grbit1 & 0x4000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x4000;
                }
                else { grbit1 &= ~0x4000; }
            }
        }
        /// <summary>
        /// If set, tool tips are shown for pivot table data areas and page fields.
        /// </summary>
        internal bool ShowDataTips
        {
            get
            {
                // Stored inverted: a cleared 0x8000 bit means true, and setting true clears it.
                return ((grbit1 & 0x8000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit1 &= ~0x8000;
                }
                else { grbit1 |= 0x8000; }
            }
        }

        /// <summary>
        /// Returns 7-BIT unsigned integer that specifies the indentation increment for inner group 
        /// row labels
        /// </summary>
        internal int Indent
        {
            get
            {
                // Bits 16-22 hold the indent. For example, grbit1 = 0x00140000 gives 0x14 = 20.
                return ((grbit1 & 0x7F0000) >> 16);
            }

            set
            {
                // The old indent must be cleared first. OR-ing alone would merge old and new
                // values: setting 3 and then 4 would read back 7.
                grbit1 &= ~0x7F0000;
                // Callers must pass 0 to 127, because the value is shifted without a mask. For
                // example, 128 << 16 is 0x800000, which is the ShowHeaders bit.
                grbit1 |= (value << 16);
            }
        }

        /// <summary>
        /// If set, PivotTable displays header rows.
        /// </summary>
        internal bool ShowHeaders
        {
            get
            {
                // Stored inverted: a cleared 0x800000 bit means headers are shown.
                return ((grbit1 & 0x800000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit1 &= ~0x800000;
                }
                else { grbit1 |= 0x800000; }
            }
        }

        /// <summary>
        /// If set, the drop zones hit the zone is restricted to the the edge text(30 pixels)
        /// </summary>
        internal bool OnlyShowSmallDropZones
        {
            get
            {
                // Stored inverted: a cleared 0x1000000 bit reads true.
                return ((grbit1 & 0x1000000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit1 &= ~0x1000000;
                }
                else { grbit1 |= 0x1000000; }
            }
        }

        /// <summary>
        /// If set, pivotTable asterisk when no items are not displayed in report filter fields
        /// </summary>
        internal bool ShowAsterisks
        {
            get
            {
                // Stored inverted: a cleared 0x2000000 bit reads true.
                return ((grbit1 & 0x2000000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit1 &= ~0x2000000;
                }
                else { grbit1 |= 0x2000000; }
            }
        }

        /// <summary>
        /// If set, empty cells are displayed in each data field
        /// </summary>
        internal bool ShowEmptyRow
        {
            get
            {
                return ((grbit1 & 0x4000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x4000000;
                }
                else { grbit1 &= ~0x4000000; }
            }
        }

        /// <summary>
        /// If set, pivot table allows user to display empty cells in the column edge.
        /// </summary>
        internal bool ShowEmptyColumn
        {
            get
            {
                return ((grbit1 & 0x8000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x8000000;
                }
                else { grbit1 &= ~0x8000000; }
            }
        }

        /// <summary>
        /// If set, PivotTable shows pivot table wizard on double click.
        /// </summary>
        internal bool EnableWizard
        {
            get
            {
                return ((grbit1 & 0x10000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x10000000;
                }
                else { grbit1 &= ~0x10000000; }
            }
        }

        /// <summary>
        /// If set, pivot table allows user to drill down.
        /// </summary>
        internal bool EnableDrilldown
        {
            get
            {
                return ((grbit1 & 0x20000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x20000000;
                }
                else { grbit1 &= ~0x20000000; }
            }
        }

        /// <summary>
        /// If set, pivot table allows user to open help dialog box
        /// </summary>
        internal bool EnableFieldDialog
        {
            get
            {
                return ((grbit1 & 0x40000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit1 |= 0x40000000;
                }
                else { grbit1 &= ~0x40000000; }
            }
        }

        /// <summary>
        /// If set, pivot table preserves the cell formatting while refreshing the data and layout
        /// </summary>
        internal bool PreserveFormatting
        {
            get
            {
                // The long mask keeps this test on bit 31. grbit1 is sign-extended to long, so a
                // set sign bit gives 0xFFFFFFFF80000000 & 0x80000000 = 0x80000000, which is
                // non-zero.
                return ((grbit1 & 0x80000000L) != 0);
            }

            set
            {
                if (value)
                {
                    // 0x80000000 is above int.MaxValue, so it is cast unchecked to int.MinValue to
                    // reach the sign bit.
                    grbit1 |= (unchecked((int)0x80000000));
                }
                else { grbit1 &= ~(unchecked((int)0x80000000)); }
            }
        }

        //*******************************
        // grbit 2
        //*******************************
        /// <summary>
        /// If set auto formatting has been applied to the PivotTable
        /// </summary>
        internal bool IsAutoFormat
        {
            get
            {
                return ((grbit2 & 1) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 1;
                }
                else { grbit2 &= ~1; }
            }
        }

        /// <summary>
        /// If set, a string is displayed whenever an error value is displayed in the PivotTable. 
        /// </summary>
        internal bool DisplayErrorString
        {
            get
            {
                return ((grbit2 & 2) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 2;
                }
                else { grbit2 &= ~2; }
            }
        }

        /// <summary>
        /// If set, a string is displayed whenever a null value is displayed in the PivotTable. 
        /// </summary>
        internal bool DisplayNullString
        {
            get
            {
                return ((grbit2 & 4) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 4;
                }
                else { grbit2 &= ~4; }
            }
        }

        /// <summary>
        /// Determines the order that items are displayed when multiple page fields are used.
        /// </summary>
        internal PrintOrderType PageFieldOrder
        {
            get
            {
                int v;

                // Only bit 0x8 is consulted, so the result is always enum value 0 or 1.
                if ((grbit2 & 0x8) == 0)
                {
                    v = 0;
                }
                else
                {
                    v = 1;
                }

                return (PrintOrderType)v;
            }

            set
            {
                // The getter maps a set bit to value 1, while this setter tests for OverThenDown.
                // A round trip therefore holds only when OverThenDown has the value 1. Any other
                // value clears the bit.
                if (value == PrintOrderType.OverThenDown)
                {
                    grbit2 |= 0x8;
                }
                else { grbit2 &= ~0x8; }
            }
        }

        /// <summary>
        /// If set, PivotTable subtotals hidden page items
        /// </summary>
        internal bool SubtotalHiddenPageItems
        {
            get
            {
                return ((grbit2 & 0x10) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x10;
                }
                else { grbit2 &= ~0x10; }
            }
        }

        /// <summary>
        /// If set, the PivotTable has a grand total for rows.
        /// </summary>
        internal bool ShowRowGrand
        {
            get
            {
                return ((grbit2 & 0x20) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x20;
                }
                else { grbit2 &= ~0x20; }
            }
        }

        /// <summary>
        /// If set, the PivotTable has a grand total for columns.
        /// </summary>
        internal bool ShowColumnGrand
        {
            get
            {
                return ((grbit2 & 0x40) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x40;
                }
                else { grbit2 &= ~0x40; }
            }
        }

        /// <summary>
        /// If set, print titles currectly specified for row and column labels when printing the pivot.
        /// </summary>
        internal bool SetPrintTitles
        {
            get
            {
                return ((grbit2 & 0x80) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x80;
                }
                else { grbit2 &= ~0x80; }
            }
        }

        /// <summary>
        /// If set, print titles currently specified for row and column labels are repeated 
        /// on every printed page.
        /// </summary>
        internal bool RepeatItemsOnEachPrintedPage
        {
            get
            {
                return ((grbit2 & 0x200) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x200;
                }
                else { grbit2 &= ~0x200; }
            }
        }

        /// <summary>
        /// If set, consecutive row or column labels with same values are merged into a single label
        /// </summary>
        internal bool MergeLabels
        {
            get
            {
                return ((grbit2 & 0x400) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x400;
                }
                else { grbit2 &= ~0x400; }
            }
        }

        /// <summary>
        /// Pivottable displays a user defined column caption to fields of field type Values
        /// </summary>
        internal bool ContainsCaptionOfValuesField
        {
            get
            {
                return ((grbit2 & 0x800) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x800;
                }
                else { grbit2 &= ~0x800; }
            }
        }

        /// <summary>
        /// If set, the PivotTable displays a user defined caption caption for rows or columns
        /// </summary>
        internal bool ContainsCaptionOfGrand
        {
            get
            {
                return ((grbit2 & 0x1000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x1000;
                }
                else { grbit2 &= ~0x1000; }
            }
        }

        /// <summary>
        /// If set, a user-defined page field style has been applied to the PivotTable
        /// </summary>
        internal bool ContainsPageFieldStyle
        {
            get
            {
                return ((grbit2 & 0x2000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x2000;
                }
                else { grbit2 &= ~0x2000; }
            }
        }

        /// <summary>
        /// If set, a user-defined style has been applied to the PivotTable.
        /// </summary>
        internal bool ContainsTableStyle
        {
            get
            {
                return ((grbit2 & 0x4000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x4000;
                }
                else { grbit2 &= ~0x4000; }
            }
        }

        /// <summary>
        /// If set, a user-defined PivotTable Empty cell style has been applied to the PivotTable.
        /// </summary>
        internal bool ContainsVacateStyle
        {
            get
            {
                return ((grbit2 & 0x8000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x8000;
                }
                else { grbit2 &= ~0x8000; }
            }
        }

        /// <summary>
        /// If set, number formatting is applied to the PivotTable.
        /// </summary>
        internal bool ApplyNumberFormats
        {
            get
            {
                return ((grbit2 & 0x10000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x10000;
                }
                else { grbit2 &= ~0x10000; }
            }
        }

        /// <summary>
        /// If set, font formatting is applied to the PivotTable.
        /// </summary>
        internal bool ApplyFontFormats
        {
            get
            {
                return ((grbit2 & 0x20000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x20000;
                }
                else { grbit2 &= ~0x20000; }
            }
        }

        /// <summary>
        /// If set, alignment formatting is applied to the itmes in the PivotTable
        /// </summary>
        internal bool ApplyAlignmentFormats
        {
            get
            {
                return ((grbit2 & 0x40000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x40000;
                }
                else { grbit2 &= ~0x40000; }
            }
        }

        /// <summary>
        /// If set, border format is applied to the items in the PivotTable.
        /// </summary>
        internal bool ApplyBorderFormats
        {
            get
            {
                return ((grbit2 & 0x80000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x80000;
                }
                else { grbit2 &= ~0x80000; }
            }
        }

        /// <summary>
        /// If set, pattern formatting is applied to the items in the PivotTable.
        /// </summary>
        internal bool ApplyPatternFormats
        {
            get
            {
                return ((grbit2 & 0x100000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x100000;
                }
                else { grbit2 &= ~0x100000; }
            }
        }

        /// <summary>
        /// If set, width and height formatting are applied to the items in the PivotTable.
        /// </summary>
        internal bool ApplyWidthHeightFormats
        {
            get
            {
                return ((grbit2 & 0x200000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x200000;
                }
                else { grbit2 &= ~0x200000; }
            }
        }

        /// <summary>
        /// If set, the value of the ssqir field is set to the last 0 based index into the SXSTRING
        /// </summary>
        internal bool ContainsTag
        {
            get
            {
                return ((grbit2 & 0x400000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x400000;
                }
                else { grbit2 &= ~0x400000; }
            }
        }

        /// <summary>
        /// If set, the drop zones are displayed in compact mode where the row edge items are combined
        /// in one drop zone instead of one per row item
        /// </summary>
        internal bool IsCompact
        {
            get
            {
                return ((grbit2 & 0x1000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x1000000;
                }
                else { grbit2 &= ~0x1000000; }
            }
        }

        /// <summary>
        /// If set, the drop zones are displayed in the outline mode 
        /// </summary>
        internal bool IsOutline
        {
            get
            {
                return ((grbit2 & 0x2000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x2000000;
                }
                else { grbit2 &= ~0x2000000; }
            }
        }

        /// <summary>
        /// If set, the drop zones are displayed in the data outline mode
        /// </summary>
        internal bool IsDataOutline
        {
            get
            {
                return ((grbit2 & 0x4000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x4000000;
                }
                else { grbit2 &= ~0x4000000; }
            }
        }

        /// <summary>
        /// If set, the data area items are displayed in the same column with separate rows.
        /// </summary>
        internal bool IsCompactData
        {
            get
            {
                return ((grbit2 & 0x8000000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit2 |= 0x8000000;
                }
                else { grbit2 &= ~0x8000000; }
            }
        }

        /// <summary>
        /// If set, the pivottable displays drop zones for each data area
        /// </summary>
        internal bool IsDropZones
        {
            get
            {
                // Stored inverted: a cleared 0x10000000 bit means drop zones are shown.
                return ((grbit2 & 0x10000000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit2 &= ~0x10000000;
                }
                else { grbit2 |= 0x10000000; }
            }
        }
        /// <summary>
        /// If set, the pivottable item tool tips are published in the server format 
        /// </summary>
        internal bool IsPublished
        {
            get
            {
                // Stored inverted: a cleared 0x20000000 bit reads true.
                return ((grbit2 & 0x20000000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit2 &= ~0x20000000;
                }
                else { grbit2 |= 0x20000000; }
            }
        }

        internal bool ContainsErrorString
        {
            get
            {
                // Stored inverted: a cleared 0x40000000 bit reads true.
                return ((grbit2 & 0x40000000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit2 &= ~0x40000000;
                }
                else { grbit2 |= 0x40000000; }
            }
        }

        /// <summary>
        /// If set, the pivottable item tooltips displays the Null Values 
        /// </summary>
        internal bool ContainsNullString
        {
            get
            {
                // Stored inverted, and on the sign bit. The long mask works because grbit2 is
                // sign-extended, so the test is true only when bit 31 is clear.
                return ((grbit2 & 0x80000000L) == 0);
            }

            set
            {
                if (value)
                {
                    // The unchecked cast turns 0x80000000 into int.MinValue, the only int with
                    // just bit 31 set.
                    grbit2 &= ~(unchecked((int)0x80000000));
                }
                else { grbit2 |= (unchecked((int)0x80000000)); }
            }
        }

        //*******************************
        // grbit 3
        //*******************************
        internal bool TurnOffImmersive
        {
            get
            {
                return ((grbit3 & 0x1) != 0);
            }

            set
            {
                if (value)
                {
                    grbit3 |= 0x1;
                }
                else { grbit3 &= ~0x1; }
            }
        }

        /// <summary>
        /// If set, the PivotTable allows a single filter per field
        /// </summary>
        internal bool IsSingleFilterPerField
        {
            get
            {
                return ((grbit3 & 0x2) != 0);
            }

            set
            {
                if (value)
                {
                    grbit3 |= 0x2;
                }
                else { grbit3 &= ~0x2; }
            }
        }

        /// <summary>
        /// If set, the PivotTable displays a row heading caption
        /// </summary>
        internal bool ContainsRowHeaderCaption
        {
            get
            {
                return ((grbit3 & 0x4) != 0);
            }

            set
            {
                if (value)
                {
                    grbit3 |= 0x4;
                }
                else { grbit3 &= ~0x4; }
            }
        }

        /// <summary>
        /// If set, the PivotTable displays a column heading caption
        /// </summary>
        internal bool ContainsColumnHeaderCaption
        {
            get
            {
                return ((grbit3 & 0x8) != 0);
            }

            set
            {
                if (value)
                {
                    grbit3 |= 0x8;
                }
                else { grbit3 &= ~0x8; }
            }
        }

        /// <summary>
        /// If set, the PivotTable allows customsorting for lists, otherwise, will sort according to the ByValue setting
        /// </summary>
        internal bool CustomListSort
        {
            get
            {
                return ((grbit3 & 0x40) == 0);
            }

            set
            {
                if (value)
                {
                    grbit3 &= ~0x40;
                }
                else { grbit3 |= 0x40; }
            }
        }

        /// <summary>
        /// If set, the PivotTable sorts the field list in ascending order.
        /// </summary>
        internal bool FieldListSortAscending
        {
            get
            {
                return ((grbit3 & 0x10) != 0);
            }

            set
            {
                if (value)
                {
                    grbit3 |= 0x10;
                }
                else { grbit3 &= ~0x10; }
            }
        }

        /// <summary>
        /// If set, item labels are filled down by default
        /// </summary>
        internal bool FillDownLabelsDefault
        {
            get
            {
                return ((grbit3 & 0x100) != 0);
            }

            set
            {
                if (value) grbit3 |= 0x100;
                else grbit3 &= ~0x100;
            }
        }

        /// <summary>
        /// If set, only visual totals are shown for sets
        /// </summary>
        internal bool OnlyVisualTotalsForSets
        {
            get
            {
                return ((grbit3 & 0x200) != 0);
            }

            set
            {
                if (value) grbit3 |= 0x200;
                else grbit3 &= ~0x200;
            }
        }

        /// <summary>
        /// If set, the pivottable shows what if analysis
        /// </summary>
        internal bool EnableWhatIfAnalysis
        {
            get
            {
                return ((grbit3 & 0x400) != 0);
            }

            set
            {
                if (value) grbit3 |= 0x400;
                else grbit3 &= ~0x400;
            }
        }

        /// <summary>
        /// If set, what if analysis changes are applied automatically
        /// </summary>
        internal bool AutoApplyWhatIfAnalysis
        {
            get
            {
                return ((grbit3 & 0x800) != 0);
            }

            set
            {
                if (value) grbit3 |= 0x800;
                else grbit3 &= ~0x800;
            }
        }

        /// <summary>
        /// If set, the values row is hidden
        /// </summary>
        internal bool HideValuesRow
        {
            get
            {
                return ((grbit3 & 0x1000) != 0);
            }

            set
            {
                if (value) grbit3 |= 0x1000;
                else grbit3 &= ~0x1000;
            }
        }

        /// <summary>
        /// If set, calculated members are shown in filters
        /// </summary>
        internal bool IsCalcMembersInAdvFilters
        {
            get
            {
                return ((grbit3 & 0x2000) != 0);
            }

            set
            {
                if (value) grbit3 |= 0x2000;
                else grbit3 &= ~0x2000;
            }
        }

        /// <summary>
        /// If set, the PivotTable displays subtotals by default
        /// </summary>
        internal bool EnabledSubtotalsDefault
        {
            get
            {
                // Stored inverted: a cleared 0x10000 bit reads true. A zero grbit3, as set by
                // InitXlsOption, enables default subtotals.
                return ((grbit3 & 0x10000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit3 &= ~0x10000;
                }
                else { grbit3 |= 0x10000; }
            }
        }

        /// <summary>
        /// If set, the item subtotal should be displayed at the top of the group by default
        /// </summary>
        internal bool SubtotalsOnTopDefault
        {
            get
            {
                // Stored inverted: a cleared 0x20000 bit reads true. This bit also lies in the
                // range HasExt16 tests.
                return ((grbit3 & 0x20000) == 0);
            }

            set
            {
                if (value)
                {
                    grbit3 &= ~0x20000;
                }
                else { grbit3 |= 0x20000; }
            }
        }

        /// <summary>
        /// If set, a blank row is inserted after each item by default
        /// </summary>
        internal bool InsertBlankRowDefault
        {
            get
            {
                return ((grbit3 & 0x40000) != 0);
            }

            set
            {
                if (value)
                {
                    grbit3 |= 0x40000;
                }
                else { grbit3 &= ~0x40000; }
            }
        }

        /// <summary>
        /// Set specified read PivotTableAutoFormatType to a PivotTable.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="type"></param>
        internal void SetRead03AutoFormatType(PivotTable pt, PivotTableAutoFormatType type)
        {
            // The table's _isSet07Style is cleared together with storing the type, so the two
            // change as a pair.
            pt._isSet07Style = false;
            _autoFormatType = type;
        }

        /// <summary>
        /// The pivottable auto format type
        /// </summary>
        internal PivotTableAutoFormatType AutoFormatType
        {
            // Read-only here. Within this class the type changes through the constructor,
            // SetRead03AutoFormatType, CopyEx9 and Copy.
            get
            {
                return this._autoFormatType;
            }
        }

        /// <summary>
        /// Copy ex9 of Sxview
        /// </summary>
        /// <param name="record"></param>
        internal void CopyEx9(SxView record)
        {
            // Only the autoformat type and three grbit2 bits (0x80, 0x200, 0x2000000) are taken.
            // All other flags, strings and versions of this view keep their values.
            this._autoFormatType = record._autoFormatType;
            SetPrintTitles = record.SetPrintTitles;
            IsOutline = record.IsOutline;
            RepeatItemsOnEachPrintedPage = record.RepeatItemsOnEachPrintedPage;
        }

        /// <summary>
        /// Copy SXview
        /// </summary>
        internal void Copy(SxView source, CopyOptions options)
        {
            // Strings are immutable, so sharing references with the source is enough. Only the
            // kept byte arrays below need new buffers.
            this._columnHeaderCaption = source._columnHeaderCaption;
            this._rowHeaderCaption = source._rowHeaderCaption;
            this.pageWrap = source.pageWrap;
            this._autoFormatType = source._autoFormatType;
            this._grandTotalName = source._grandTotalName;
            this._name = source._name;
            this._dataName = source._dataName;
            this._number = source._number;

            // Copying whole words moves every flag property at once, including the indent and any
            // bits no property exposes.
            this.grbit1 = source.grbit1;
            this.grbit2 = source.grbit2;
            this.grbit3 = source.grbit3;
            this._altText = source._altText;
            this.allocationMethod = source.allocationMethod;
            this._altTextSummary = source._altTextSummary;
            this._weightExpression = source._weightExpression;

            // Versions are copied as stored. A source cleared by ClearVersions passes on zeros,
            // which SetSxTag later raises to its minimums.
            _minRefreshableVersion = source._minRefreshableVersion;
            _updatedVersion = source._updatedVersion;
            _createdVersion = source._createdVersion;
            _sizeOfFormats = source._sizeOfFormats;
            _errorString = source._errorString;
            _nullString = source._nullString;
            _tag = source._tag;
            _sizeOfRTSxSelects = source._sizeOfRTSxSelects;
            _pageFieldStyle = source._pageFieldStyle;
            _tableStyle = source._tableStyle;
            _vacateStyle = source._vacateStyle;
            
            // Each kept block is duplicated, so later edits to one table's bytes do not appear in
            // the other. Every element must be a byte array, or the foreach cast throws
            // InvalidCastException. When the source holds none, this view's own list is left as it
            // is.
            if (source.SxEXkept != null && source.SxEXkept.Count > 0)
            {
                this.SxEXkept = new System.Collections.ArrayList();
                foreach (byte[] data in source.SxEXkept)
                {
                    byte[] bs = new byte[data.Length];
                    Array.Copy(data, bs, bs.Length);
                    this.SxEXkept.Add(bs);
                }
            }
        }

        internal void ClearVersions()
        {
            // Zero is below the floor of 3 that SetSxTag checks. The tag record then writes 8 for
            // the updated version and 3 for the refreshable version.
            _minRefreshableVersion = _createdVersion = _updatedVersion = 0;
        }

        /// <summary>
        /// Copy carries this over from the source table.
        /// </summary>
        internal int pageWrap;//Numbers of page fields per column or row 
        /// <summary>
        /// Packed flags. Each property above owns a fixed bit, and Indent owns bits 16-22.
        /// </summary>
        internal int grbit1;
        internal int grbit2;
        /// <summary>
        /// Bits 8-15 feed HasExt14 and bits 16-23 feed HasExt16, so flag changes here also change
        /// those results.
        /// </summary>
        internal int grbit3;
        internal string _altText;
        internal string _altTextSummary;
        internal string _weightExpression;

        internal bool HasExt16()
        {
            // True when any of bits 16-23 is set. Among the properties above, that happens when
            // EnabledSubtotalsDefault or SubtotalsOnTopDefault reads false, or when
            // InsertBlankRowDefault is true. For example, grbit3 = 0x40000 gives true.
            return (((grbit3) >> 16) & 0xFF) != 0;
        }

        /// <summary>
        /// Three-way result. It returns the number of x14 conditional formats when that is
        /// positive. Otherwise it returns 0 if any grbit3 bit 8-15 is set, and -1 if none is.
        /// </summary>
        internal int HasExt14(PivotTable pt)
        {
            int count = 0;
            PivotConditionalFormatCollection fills = pt.conditionalFormats;
            // A null or empty collection skips counting and leaves count at 0.
            if (fills != null && fills.Count != 0)
            {
                count = PivotUtil.CountOfX14PivotConditionalFormats(pt.conditionalFormats);
            }

            // Conditional formats take priority; the flag bits are consulted only when none are
            // counted.
            if(count > 0) return count;


            // Bits 8-15 include FillDownLabelsDefault (0x100) through IsCalcMembersInAdvFilters
            // (0x2000). For example, grbit3 = 0x100 gives v = 1 and a result of 0.
            int v = ((grbit3) >> 8) & 0xFF;

            if(v != 0) return 0; 
           
            else return -1;
        }

        internal void InitXlsOption()
        {
            // Replaces all three words with another packed set. With grbit3 at zero, every plain
            // grbit3 flag reads false, every inverted one reads true, and HasExt16 returns false.
            this.grbit1 = -268369855;
            this.grbit2 = -803206555;
            this.grbit3 = 0;
        }
    }
}
