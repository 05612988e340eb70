using System.Collections;

namespace Aspose.Cells
{
	/// <summary>
	/// Keeps formula-to-cell and cell-to-formula links in step; inner Hashtables act as sets, with
	/// true as the value.
	/// </summary>
	internal sealed class BidirectionalMap
	{
		internal Hashtable formulaToCells=new Hashtable();
		internal Hashtable cellToFormulas=new Hashtable();
		internal BidirectionalMap(){			
		}

		///log all cells assumed in formula, each key is a formula, value is a cell list in formula
		internal void AddMapping(string formula,ArrayList cells)
		{
			Hashtable r;
			if(this.formulaToCells.ContainsKey(formula))
				r=(Hashtable)formulaToCells[formula];
			else
			{
				r=new Hashtable();
				formulaToCells[formula]=r;
			}
            // cells must hold only strings, or the foreach cast throws; duplicates are stored
            // once.
            foreach (string c in cells)
			{
				if(!r.ContainsKey(c))
				{
					r[c]=true;
				}
				Hashtable r2;
				if(this.cellToFormulas.ContainsKey(c))
					r2=(Hashtable)cellToFormulas[c];
				else
				{
					r2=new Hashtable();
					cellToFormulas[c]=r2;
				}
				if(!r2.ContainsKey(formula))
				{
					r2[formula]=true;
				}
			}
		}
	}
}
