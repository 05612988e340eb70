/*
 * Walks every cell of a set of areas in row order, left to right within each row, reading the
 * areas from the last index to the first. The position is the current row and column plus the
 * index of the area holding them. Stepping past an area's right edge triggers a rescan of all
 * areas. The rescan deletes spent areas from the collection itself and picks the area holding the
 * current cell, or else the nearest next start.
 */
namespace Aspose.Cells.CellsSs
{
    internal class AreasAddressEnumerator : IAddressEnumerator
    {
        protected readonly CellAreaCollection mAreas;
        private CellArea mArea;
        private int mRow = -1;
        private int mCol = -1;
        private int mPos = 0;

        /// <summary>
        /// A null collection makes MoveNext return false from the first call.
        /// </summary>
        internal AreasAddressEnumerator(CellAreaCollection descendingAreas)
        {
            if (descendingAreas == null)
            {
                mPos = -1;
            }
            mAreas = descendingAreas;
        }

        internal int CurrentPosition{
            get { return mPos; }
        }

        public int CurrentRow
        {
            get{ return mRow; }
        }

        public int CurrentColumn
        {
            get{ return mCol; }
        }

        public bool MoveNext(){
            if (mPos < 0){
                return false;
            }
            // On the first call, the walk starts at the top-left cell of the last area.
            if (mRow < 0){
                mPos = mAreas.Count - 1;
                if (mPos < 0){
                    return false;
                }
                mArea = mAreas[mPos];
                mRow = mArea.StartRow;
                mCol = mArea.StartColumn;
                return true;
            }
            mArea = mAreas[mPos];
            mCol++;
            if (mCol <= mArea.EndColumn){
                return true;
            }
            // Leaving the area's last row means all its cells were visited, so it is removed.
            if (mRow == mArea.EndRow){
                RemoveArea(mPos);
            }
            mPos = -1;
            // No candidate has been found yet. minStartRow and minStartCol track the earliest next
            // start cell seen so far.
            int minStartRow = 1048576;
            int minStartCol = 0;
            for (int p = mAreas.Count - 1; p > -1; p--){
                CellArea ca = mAreas[p];
                mArea = ca;
                // Scanning from the end, start rows are taken to grow. An area starting below the
                // best candidate therefore ends the search with that candidate.
                if (ca.StartRow > minStartRow){
                    mRow = minStartRow;
                    mCol = minStartCol;
                    return true;
                }
                // Areas ending above the current row are used up and dropped.
                if (ca.EndRow < mRow){
                    RemoveArea(p);
                    continue;
                }
                if (ca.EndRow == mRow){
                    if (ca.EndColumn < mCol){
                        RemoveArea(p);
                    }else if (ca.StartColumn <= mCol){
                        mPos = p;
                        return true;
                    }else if (minStartRow > mRow){
                        mPos = p;
                        minStartRow = mRow;
                        minStartCol = ca.StartColumn;
                    }else if (minStartCol > ca.StartColumn){
                        mPos = p;
                        minStartCol = ca.StartColumn;
                    }
                    continue;
                }
                if (ca.StartRow <= mRow){
                    if (ca.EndColumn < mCol){
                        // The area's part on this row is already behind the cursor, so its next
                        // cell is its first column on the following row.
                        if (minStartRow > mRow + 1 || (minStartRow == mRow + 1 && minStartCol > ca.StartColumn)){
                            mPos = p;
                            minStartRow = mRow + 1;
                            minStartCol = ca.StartColumn;
                        }
                        continue;
                    }
                    // The cursor column lies inside this area, so the walk continues there without
                    // moving.
                    if (ca.StartColumn <= mCol){
                        mPos = p;
                        return true;
                    }
                    if (minStartRow > mRow){
                        mPos = p;
                        minStartRow = mRow;
                        minStartCol = ca.StartColumn;
                    }else if (minStartCol > ca.StartColumn){
                        mPos = p;
                        minStartCol = ca.StartColumn;
                    }
                    continue;
                }
                if (minStartRow > ca.StartRow){
                    mPos = p;
                    minStartRow = ca.StartRow;
                    minStartCol = ca.StartColumn;
                }else if (minStartRow == ca.StartRow && minStartCol > ca.StartColumn){
                    mPos = p;
                    minStartCol = ca.StartColumn;
                }
            }
            if (mPos < 0){
                return false;
            }
            mRow = minStartRow;
            mCol = minStartCol;
            return true;
        }

        private void RemoveArea(int pos)
        {
            mAreas.RemoveAt(pos);
        }

    }
}
