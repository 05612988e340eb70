namespace DraneZo.Generator
{
	using System;
    using System.Collections;
    
    /// <summary>
	/// PDF Bookmarks class
	/// </summary>
	public class Bookmarks : CollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the Bookmarks class
		/// </summary>
		public Bookmarks()
		{
		}

		/// <summary>
		/// bookmarks indexer
		/// </summary>
        public Bookmark this[int index]
        {
            get
            {
                if(index >= 0 && index < this.Count)
                {
                    // The cast assumes every entry is a Bookmark.
                    return (Bookmark) this.List[index];
                }
                else
                {
                    // Out-of-range indexes raise ArgumentException, not
                    // ArgumentOutOfRangeException, and the message runs the index straight on with
                    // no space.
                    throw new ArgumentException("index out of range" + index);
                }
            }
            set
            {
                // The setter only replaces existing entries; an index equal to Count does not
                // append, so use Add.
                if(index >= 0 && index < this.Count)
                {
                    this.List[index] = value;
                }
                else
                {
                    throw new ArgumentException("index out of range" + index);
                }
            }
        }

		/// <summary>
		/// adds bookmark
		/// </summary>
		/// <param name="bookmark">bookmark</param>
		public void Add(Bookmark bookmark)
		{
			this.List.Add(bookmark);
		}
	}
}
