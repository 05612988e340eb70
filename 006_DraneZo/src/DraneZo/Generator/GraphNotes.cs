/*
 * Keeps an ordered list of GraphNote objects on top of CollectionBase, with typed add, remove,
 * index and copy operations. Indexed get, set and insert check the index against Count and throw
 * ArgumentException when it is out of range. Notes can also be placed right after an existing
 * note. deepCopy builds a new list from copies made by each note's own deepCopy.
 */
namespace DraneZo.Generator
{
	using System;
	using System.Collections;
	
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class GraphNotes : CollectionBase
	{
		public GraphNotes()
		{
		}
		
		public void Add (GraphNote graphNote ) 
		{
			List.Add(graphNote);
		}
		
		public GraphNote this[int index]
		{
			get
			{
				if (index >= 0 && index < Count)
				{
					return (GraphNote)List[index];
				}
				else
				{
					throw(new ArgumentException("Wrong index parameter:" + index.ToString()));
				}
			}
			set
			{
				if (index >= 0 && index < Count)
				{
					List[index] = value;
				}
				else
				{
					throw(new ArgumentException("Wrong index parameter:" + index.ToString()));
				}
			}
		}
		
		public void Remove (GraphNote noteToRemove)
		{
			List.Remove (noteToRemove);
		}
		
	
		/// <summary>
		/// The index must be below Count, so Insert(Count, note) throws and appending has to go
		/// through Add.
		/// </summary>
		public void Insert(int index,GraphNote graphNote)
		{
			if(index >= 0 && index < Count)
			{
				List.Insert(index, graphNote);	
			}
			else
			{ 
				throw (new ArgumentException("Wrong index parameter in Insert method:" + index.ToString()));
			}
			
		}
		
		public void Insert(GraphNote noteToInsertAfter,GraphNote newNote)
		{
			// IndexOf gives -1 for a note not in the list, which fails the range check; if the
			// note appears twice, the first match is used.
			int index = List.IndexOf(noteToInsertAfter);
			
			if(index >= 0 && index < Count)
			{
				// For example, if the found note sits at 2, the new note goes to 3 and later notes
				// shift up one.
				List.Insert(index + 1, newNote);	
			}
			else
			{ 
				throw (new ArgumentException("Requested note wasn't found for insert opperation"));
			}
			
		}
		
		public void CopyTo(GraphNote[] graphNoteArray,int index)
		{
			List.CopyTo(graphNoteArray,index);	
		}	
		
		/// <summary>
		///     Procedure returns a deep copy of the object.
		/// </summary> 
		internal virtual object deepCopy()
		{
			GraphNotes newObject = new GraphNotes();
			int      i;
		
			for (i = 0; i < this.Count; i ++)
			{
				// Each note is copied through its own deepCopy and cast with as, so a copy that is
				// not a GraphNote is added as null.
				GraphNote newGraphNote = ((GraphNote)List[i]).deepCopy() as GraphNote;
				newObject.Add(newGraphNote);
			}
			
			return newObject;
		}
	}
}
