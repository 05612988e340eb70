using System;
using System.Diagnostics.CodeAnalysis;

namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// Represents the options of the field to be grouped by.
    /// </summary>
    public class PivotFieldGroupOptions
    {
        /// <summary>
        /// The start number of the numeric
        /// </summary>
        double m_StartNumber;
        /// <summary>
        /// The end number of the numeric.
        /// </summary>
        double m_EndNumber;
        /// <summary>
        /// Whether the start number is automatically detected.
        /// </summary>
        bool m_bAutoStart = true; 
        /// <summary>
        /// Whether the end number is automatically detected.
        /// </summary>
        bool m_bAutoEnd = true;
        /// <summary>
        /// The interval number.
        /// </summary>
        double m_interval = 1;
        /// <summary>
        /// Combination of PivotGroupByType flags; several date parts can be set at once.
        /// </summary>
        PivotGroupByType m_GroupType;
        /// <summary>
        /// Set through NewPivotField so that the matching explicit flag in m_Items is also raised.
        /// </summary>
        bool m_bNewField = false;
        /// <summary>
        /// Flags of the explicitly set options.
        /// </summary>
        int m_Items = 0;
        /// <summary>
        /// The custom defined discrete group names.
        /// </summary>
        DiscreteGroupItem[] m_DiscreteGroupItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotFieldGroupOptions"/> class.
        /// </summary>
        public PivotFieldGroupOptions()
        {
        }
        
        /// <summary>
        /// Whether the start number is automatically detected.
        /// </summary>
        public bool IsAutoStart { get { return m_bAutoStart; } set { m_bAutoStart = value; } }
        /// <summary>
        /// Whether the end number is automatically detected.
        /// </summary>
        public bool IsAutoEnd { get { return m_bAutoEnd; } set { m_bAutoEnd = value; } }
        /// <summary>
        /// Gets and sets the the start number of the numeric.
        /// </summary>
        public double StartNumber
        {
            get { return m_StartNumber; }
            set 
            { 
                // Shares storage with StartDate, so the last of the two setters called wins.
                m_StartNumber = value; 
                // An explicit start turns off auto-detection; set IsAutoStart back to true
                // afterwards to restore it.
                m_bAutoStart = false;
                SetStartValueFlag(true); 
            }
        }
        /// <summary>
        /// Gets and sets the end number of the numeric.
        /// </summary>
        public double EndNumber
        {
            get { return m_EndNumber; }
            set 
            { 
                // Shares storage with EndDate; an explicit end turns off auto-detection.
                m_EndNumber = value;
                m_bAutoEnd = false;
                SetEndValueFlag(true); 
            }
        }
        /// <summary>
        /// Gets and sets the start date and time for the field to be grouped by.
        /// </summary>
        public DateTime StartDate
        {
            get 
            {
                // Reads the same stored number as StartNumber, interpreted as a date serial value.
                return CellsHelper.GetDateTimeFromDouble(m_StartNumber, false);
            }
            set 
            {
                // Converted to a serial number so numeric and date grouping keep one
                // representation.
                m_StartNumber = CellsHelper.GetDoubleFromDateTime(value, false);
                m_bAutoStart = false;
                SetStartValueFlag(true);
            }
        }
        /// <summary>
        /// Gets and sets the end date and time for the field to be grouped by.
        /// </summary>
        public DateTime EndDate
        {
            get 
            {
                return CellsHelper.GetDateTimeFromDouble(m_EndNumber, false);
            }
            set 
            {
                // Same conversion as StartDate, stored in the shared end number.
                m_EndNumber = CellsHelper.GetDoubleFromDateTime(value, false);
                m_bAutoEnd = false;
                SetEndValueFlag(true);
            }
        }

        /// <summary>
        /// Gets and sets the interval when grouping numberic field.
        /// </summary>
        public double Interval
        {
            get { return m_interval; }
            set
            {
                // No range check is done here; the value is kept as given.
                m_interval = value;
                SetIntervalFlag(true);
            }
        }

        /// <summary>
        /// Gets and sets the type of the group.
        /// </summary>
        public PivotGroupByType GroupType
        {
            get { return m_GroupType; }
            set
            {
                // Replaces every previous flag, so set all wanted date parts together.
                m_GroupType = value;
                SetGroupTypeFlag(true);
            }
        }

        /// <summary>
        /// Gets and sets the discrete groups to group by the discrete field.
        /// </summary>
        public DiscreteGroupItem[] DiscreteGroupItems
        {
            get { return m_DiscreteGroupItems; }
            set { m_DiscreteGroupItems = value; }
        }

        /// <summary>
        /// ORs the array into one flag value, e.g. {2, 8} gives 10. A null or empty array yields
        /// RangeOfValues.
        /// </summary>
        internal static PivotGroupByType CombineGroupTypes(PivotGroupByType[] pivotGroupByTypes)
        {
            if (pivotGroupByTypes != null && pivotGroupByTypes.Length > 0)
            {
                PivotGroupByType pivotGroupByType = pivotGroupByTypes[0];
                for (int i = 1; i < pivotGroupByTypes.Length; i++)
                {
                    pivotGroupByType = pivotGroupByType | pivotGroupByTypes[i];
                }
                return pivotGroupByType;
            }
            else
            {
                return PivotGroupByType.RangeOfValues;
            }
        }
        /// <summary>
        /// Returns one single-bit entry for each set bit from 2 through 128, ascending, e.g. 10
        /// gives {2, 8}. Bits outside 1 &lt;&lt; 1 .. 1 &lt;&lt; 7 are never returned, so a value
        /// with none of them gives an empty array.
        /// </summary>
        internal static PivotGroupByType[] SplitGroupTypes(PivotGroupByType pivotGroupByType)
        {
            int j = 0;
            // The first pass only counts, so the array can be allocated at its exact size.
            for (int i = 1; i <= 7; i++)
            {
                PivotGroupByType pt = (PivotGroupByType)(1 << i);
                if ((pivotGroupByType & pt) != 0)
                {
                    j++;
                }
            }
            PivotGroupByType[] groups = new PivotGroupByType[j];
            j = 0;
            for (int i = 1; i <= 7; i++)
            {
                PivotGroupByType pt = (PivotGroupByType)(1 << i);
                if ((pivotGroupByType & pt) != 0)
                {
                    groups[j++] = pt;
                }
            }
            return groups;
        }
        /// <summary>
        /// Gets and sets the array of GroupByType when grouping by dates.
        /// </summary>
        public PivotGroupByType[] GroupTypes
        {
            get { return SplitGroupTypes(m_GroupType); }
            set
            {
                // Goes through GroupType so that the group type flag is also recorded.
                GroupType = CombineGroupTypes(value);
            }
        }
        
        internal bool HasDateTimeGrouping()
        {
            // True when any date-related bit is present, even if numeric bits are set too.
            return (m_GroupType & PivotGroupByType.DateTimes) != 0;
        }
        /// <summary>
        /// Whether it is to create a new pivot field when grouing.
        /// </summary>
        public bool NewPivotField { get { return m_bNewField; } set { m_bNewField = value; SetNewPivotFieldFlag(true); } }

        internal bool HasStartValue()
        {
            return (m_Items & 0x0001) != 0;
        }
        internal void SetStartValueFlag(bool value)
        {
            // Clears the bit first, then sets it again only when value is true.
            m_Items &= ~0x0001; if (value) m_Items |= 0x0001;
        }
        internal bool HasEndValue()
        {
            return (m_Items & 0x0002) != 0;
        }
        internal void SetEndValueFlag(bool value)
        {
            m_Items &= ~0x0002; if (value) m_Items |= 0x0002;
        }
        internal bool HasNewPivotField()
        {
            return (m_Items & 0x0004) != 0;
        }
        internal void SetNewPivotFieldFlag(bool value)
        {
            m_Items &= ~0x0004; if (value) m_Items |= 0x0004;
        }
        internal bool HasGroupType()
        {
            return (m_Items & 0x0008) != 0;
        }
        internal void SetGroupTypeFlag(bool value)
        {
            m_Items &= ~0x0008; if (value) m_Items |= 0x0008;
        }
        internal bool HasInterval()
        {
            return (m_Items & 0x0010) != 0;
        }
        internal void SetIntervalFlag(bool value)
        {
            m_Items &= ~0x0010; if (value) m_Items |= 0x0010;
        }
    }
}
