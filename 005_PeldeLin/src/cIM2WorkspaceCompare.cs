/*
 * Five IComparer<cIM2WorkSpace> classes for sorting workspaces, for example with List.Sort: by id
 * and by name in both directions, and by edit date ascending. The string comparers lower-case both
 * values, treat null and empty as the empty string, and compare them ordinally, so records without
 * a value come first when ascending and last when descending. The descending classes swap the
 * signs of the result instead of swapping the arguments, so equal keys still compare as 0. None of
 * them accepts a null workspace; passing one throws.
 */
using System;
using System.Collections.Generic;

namespace PeldeLin
{
    /// <summary>
    /// Sorts ascending by id, ignoring case.
    /// </summary>
    public class cIM2WorkspaceCompareidasc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceCompareidasc()
        {
        }

        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            int iResult;
            string sX;
            string sY;
            if (string.IsNullOrEmpty(x.id))
            {
                sX = string.Empty;
            }
            else
            {
                // ToLower uses the current culture, and the ordinal compare that follows then
                // compares character codes. So "b10" sorts before "b9" because '1' is lower than
                // '9', and "Zed" sorts after "apple" once both are lower-cased.
                sX = x.id.ToLower();
            }
            if (string.IsNullOrEmpty(y.id))
            {
                sY = string.Empty;
            }
            else
            {
                sY = y.id.ToLower();
            }
            // Reduces the ordinal difference, which can be any size, to exactly -1, 0 or 1.
            if (string.CompareOrdinal(sX, sY) < 0)
            {
                iResult = -1;
            }
            else
            {
                if (string.CompareOrdinal(sX, sY) > 0)
                {
                    iResult = 1;
                }
                else
                {
                    iResult = 0;
                }
            }
            return iResult;
        }

    }

    /// <summary>
    /// Mirrors the ascending id comparer with -1 and 1 swapped. For example, "a" against "b"
    /// returns 1, so "b" comes first.
    /// </summary>
    public class cIM2WorkspaceCompareiddesc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceCompareiddesc()
        {
        }

        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            int iResult;
            string sX;
            string sY;
            if (string.IsNullOrEmpty(x.id))
            {
                sX = string.Empty;
            }
            else
            {
                sX = x.id.ToLower();
            }
            if (string.IsNullOrEmpty(y.id))
            {
                sY = string.Empty;
            }
            else
            {
                sY = y.id.ToLower();
            }
            if (string.CompareOrdinal(sX, sY) < 0)
            {
                iResult = 1;
            }
            else
            {
                if (string.CompareOrdinal(sX, sY) > 0)
                {
                    iResult = -1;
                }
                else
                {
                    iResult = 0;
                }
            }
            return iResult;
        }

    }

    /// <summary>
    /// Sorts ascending by name, with the same lower-casing and ordinal rules as the id comparer.
    /// </summary>
    public class cIM2WorkspaceComparenameasc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceComparenameasc()
        {
        }

        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            int iResult;
            string sX;
            string sY;
            if (string.IsNullOrEmpty(x.name))
            {
                sX = string.Empty;
            }
            else
            {
                sX = x.name.ToLower();
            }
            if (string.IsNullOrEmpty(y.name))
            {
                sY = string.Empty;
            }
            else
            {
                sY = y.name.ToLower();
            }
            if (string.CompareOrdinal(sX, sY) < 0)
            {
                iResult = -1;
            }
            else
            {
                if (string.CompareOrdinal(sX, sY) > 0)
                {
                    iResult = 1;
                }
                else
                {
                    iResult = 0;
                }
            }
            return iResult;
        }

    }

    /// <summary>
    /// Mirrors the ascending name comparer with -1 and 1 swapped, so unnamed records end up last.
    /// </summary>
    public class cIM2WorkspaceComparenamedesc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceComparenamedesc()
        {
        }

        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            int iResult;
            string sX;
            string sY;
            if (string.IsNullOrEmpty(x.name))
            {
                sX = string.Empty;
            }
            else
            {
                sX = x.name.ToLower();
            }
            if (string.IsNullOrEmpty(y.name))
            {
                sY = string.Empty;
            }
            else
            {
                sY = y.name.ToLower();
            }
            if (string.CompareOrdinal(sX, sY) < 0)
            {
                iResult = 1;
            }
            else
            {
                if (string.CompareOrdinal(sX, sY) > 0)
                {
                    iResult = -1;
                }
                else
                {
                    iResult = 0;
                }
            }
            return iResult;
        }

    }

    /// <summary>
    /// Sorts by edit date ascending only; there is no descending edit-date comparer here.
    /// </summary>
    public class cIM2WorkspaceCompareeditasc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceCompareeditasc()
        {
        }

        /// <summary>
        /// DateTime.Compare looks only at ticks, so Kind is ignored. An unset edit_date
        /// (DateTime.MinValue) sorts first.
        /// </summary>
        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            int iResult;
            if (DateTime.Compare(x.edit_date, y.edit_date) < 0)
            {
                iResult = -1;
            }
            else
            {
                if (DateTime.Compare(x.edit_date, y.edit_date) > 0)
                {
                    iResult = 1;
                }
                else
                {
                    iResult = 0;
                }
            }
            return iResult;
        }

    }
}
