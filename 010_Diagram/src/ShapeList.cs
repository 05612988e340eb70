/*
 * Keeps an ordered list of ShapeSet entries and looks them up by the IDs of their first and third
 * shapes; ToShapeCollection builds a page's ShapeCollection from first shapes that are not any
 * set's third shape.
 */
using Aspose.Diagram;
using System.Collections.Generic;

	internal sealed class ShapeList : Collection<ShapeSet>
	{
		public ShapeList()
		{

		}
        public int AddShape(ShapeSet e)
		{
            this.InnerList.Add(e);

            // The new item is last, so its index is Count - 1; the first add returns 0.
            int f = this.InnerList.Count - 1;
            return f;
		}

        public void RemoveShape(ShapeSet e)
		{
            this.InnerList.Remove(e);
		}
        public ShapeCollection ToShapeCollection(Page e)
		{
			ShapeCollection f = new ShapeCollection(e.PageSheet.aesq());
			long v;
		    foreach (var i in this.InnerList)
		    {
                v = i.FirstShape().ID;
                // Example: sets A (first 5, third 7) and B (first 7, third 9) yield only shape 5,
                // since 7 is A's third ID; an ID for which afqf returns true is skipped as well.
                if (!this.ContainsThirdShapeId(v) && !f.afqf(v))
                    f.Add(i.FirstShape());
            }

            return f;
        }
		public int IndexOfId(long e)
		{
		    for (int f = 0; f < this.InnerList.Count; f++)
		    {
		        ShapeSet i = this.InnerList[f];
                if (e == i.ThirdShape().ID)
                    return f;
            }

            return -1;
        }
        private bool ContainsThirdShapeId(long e)
		{
		    foreach (var f in this.InnerList)
		    {
		        if (e == f.ThirdShape().ID)
                    return true;
		    }

            return false;
        }
        public ShapeList SelectByShapeId(long e)
		{
			ShapeList f = new ShapeList();
		    foreach (var i in this.InnerList)
		    {
                if (i.FirstShape().ID == e)
                    f.AddShape(i);
		    }

            return f;
        }

        public ShapeList SelectByAnyId(long e)
		{
			ShapeList f = new ShapeList();
		    foreach (var i in this.InnerList)
		    {
		        if (i.FirstShape().ID == e || i.ThirdShape().ID == e)
                    f.AddShape(i);
            }

            return f;
		}

	}
