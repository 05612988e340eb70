/*
 * Holds an array of list-level formats for an outline list, sized through Length. Setting Length
 * throws below 1 and fills every slot with a new default ListLevelFormat, which drops any existing
 * entries. The indexer checks bounds against that length. DoubleSize uses Copy to keep the
 * existing levels across a resize.
 */
using System;

namespace DraneZo.Generator
{
    /// <summary>
    /// This class represent format array for outline list (paragraphs)
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class FormatArray
    {        
        private ListLevelFormat[] mFormatArray;
        private int mLength;

        /// <summary>
        /// Representing format array for 
        /// Outline list
        /// </summary>
        public FormatArray()
        {
        }

        /// <summary>
        /// Gets or sets length of array
        /// </summary>
        public int Length
        {
            get { return this.mLength; }
            set
            {
                // Zero or a negative value throws, and the current length and array stay
                // unchanged.
                if (value < 1)
                {
                    throw new System.ApplicationException(StringTable.GetString(1640808803) + value.ToString());
                }
                this.mLength = value;
                // Old entries are dropped on every set, even when the value equals the current
                // length.
                this.mFormatArray = new ListLevelFormat[value];
                for (int i = 0; i < value; i++)
                {
                    this.mFormatArray[i] = new ListLevelFormat();
                }

            }
        }

        /// <summary>
        /// Get or set item for specified index
        /// </summary>
        public ListLevelFormat this[int index]
        {
            get
            {
                if (index < 0 || index >= this.mLength)
                {
                    throw new IndexOutOfRangeException(StringTable.GetString(1640808763));
                }
                return this.mFormatArray[index];
            }
            set
            {
                if (index < 0 || index >= this.mLength)
                {
                    throw new IndexOutOfRangeException(StringTable.GetString(1640808763));
                }
                this.mFormatArray[index] = value;
            }
        }

        internal FormatArray Copy()
        {
            FormatArray fa = new FormatArray();
            // Length must be set first, because its setter allocates the array that the indexer
            // writes into.
            fa.Length = Length;
            for (int i = 0; i < Length; i++)
            {
                fa[i] = this[i].CloneLevel();

            }
            return fa;
        }

        internal void DoubleSize()
        {
            // Copy comes first because setting Length resets all slots. For example, length 3
            // becomes 6: slots 0–2 get clones of the old levels, and slots 3–5 keep new defaults.
            FormatArray old = Copy();
            Length *= 2;
            for (int i = 0; i < old.Length; i++)
            {
                this[i] = old[i].CloneLevel();
            }
        }
    }
}
