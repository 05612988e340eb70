/*
 * Keeps the open table elements, each tagged with a nesting level, and records which rows finished
 * tables covered. ExpandTable finds the newest element at a level and widens its columns when the
 * sheet has merge areas. It then marks the element's rows as done in DealedRows and removes it
 * from the list.
 */
using System.Collections;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.HTML
{
	class HtmlTableElementCollection	
	{
		[Internal.Porting.CXXRawPointerMember]
		Cells _cells;

        ArrayList _innerList = null;
        /// <summary>
        /// Maps a row index to true for each row of an expanded table; other rows are absent.
        /// </summary>
        Hashtable _dealedRows = null;

		public HtmlTableElementCollection(Cells cells)
		{
            _innerList = new ArrayList();
			_cells = cells;
            _dealedRows = new Hashtable();
		}

        internal Hashtable DealedRows
        {
            get
            {
                return this._dealedRows;
            }
        }

        /// <summary>
        /// Searching from the end means the latest element at that level is used; an unknown level
        /// does nothing.
        /// </summary>
        internal void ExpandTable(int level)
        {
            HtmlTableElement ele = this.GetElementByLevel(level);
            if (ele == null)
            {
                return;
            }            
            if (this._cells.mergeAreaList.Count > 0)
            {
                ele.ExpandColsAutomatically(this._cells);
            }
            this.ChangeDealedRows(ele);
            this.Remove(ele);
        }
        /// <summary>
        /// Bounds are inclusive: a table spanning rows 3 to 5 adds keys 3, 4 and 5.
        /// </summary>
        private void ChangeDealedRows(HtmlTableElement ele)
        {
            for (int i = ele.TableStartRowIndex; i <= ele.TableEndRowIndex; i++)
            {
                this._dealedRows[i] = true;
            }
        }
        /// <summary>
        /// Removes the last element whose level matches element's level, which is the one
        /// GetElementByLevel returns for that level.
        /// </summary>
        internal void Remove(HtmlTableElement element)
        {
            int countOf = GetCount();
            for (int i = countOf - 1; i >= 0; i--)
            {
                HtmlTableElement temp = this.GetElementByIndex(i);
                if (temp.TableLevel == element.TableLevel)
                {
                    _innerList.RemoveAt(i);
                    return;
                }
            }
        }
        internal HtmlTableElement GetElementByIndex(int index)
        {
            return (HtmlTableElement)_innerList[index];
        }
        internal int GetCount()
        {
            return _innerList.Count;
        }
        internal HtmlTableElement GetElementByLevel(int level)
        {
            int countOf = GetCount();
            for (int i = countOf - 1; i >= 0; i--)
            {
                HtmlTableElement temp = this.GetElementByIndex(i);
                if (temp.TableLevel == level)
                {
                    return temp; ;
                }
            }
            return null;
        }

       

        /// <summary>
        /// The new element receives this collection as its owner.
        /// </summary>
        internal void Add(int level)
        {
            HtmlTableElement element = new HtmlTableElement(level,this);
            _innerList.Add(element);
        }
        internal void Add(HtmlTableElement ele)
            {
                _innerList.Add(ele);
            }
	}
}
