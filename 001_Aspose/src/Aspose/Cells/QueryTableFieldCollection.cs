/*
 * Typed list of query table fields: Add appends a field and returns its zero-based index, and
 * Insert places one at a given position.
 */
using System.Collections;

namespace Aspose.Cells
{
	internal class QueryTableFieldCollection : CollectionBase<QueryTableField>
    {
        

		public int Add(QueryTableField field)
		{
			InnerList.Add(field);
			return InnerList.Count-1;
		}

		public QueryTableField this[int index]
		{
			get
			{
				return (QueryTableField)InnerList[index];
			}
 
		}

		internal void Insert(int index, QueryTableField field)
		{
			InnerList.Insert(index, field);
		}
    }
}
