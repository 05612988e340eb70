/*
 * Walks the TypedValue items of a ChunkedWriter chunk by chunk, following each ChunkNode's GetNext
 * link. TryMoveNext reads the item at the current index into current and reports whether it is
 * non-null. Advance moves the index and, at the end of a chunk, loads the next one. Callers
 * alternate the two calls, since TryMoveNext itself does not move.
 */
using System.Collections.Generic;

internal sealed class ListCursor
{
    #region Fields
    private IList<TypedValue> items;
    private ChunkNode chunk;
    private int index;
    private int count;
    private TypedValue current;

    #endregion

    #region Constructors
    public ListCursor(ChunkedWriter story)
    {
        this.chunk = story.GetFirstNode();
        // Without a first node, items stays null, so TryMoveNext returns false at once.
        if (story.GetFirstNode() != null)
        {
            this.items = chunk.GetItems();

            this.count = chunk.GetCount();
        }
        else
        {
            this.items = null;
            this.count = 0;
        }
    }
    #endregion

    #region Properties
    internal TypedValue GetCurrent()
    {
        return this.current;
    }

    internal void SetCurrent(TypedValue value)
    {
        this.current = value;
    }
    #endregion

    #region Methods
    public void Advance()
    {
        int next;

        next = (this.index += 1);

        // Example: a chunk with count 3 serves indexes 0, 1 and 2. Advancing from 2 gives 3, which
        // loads the next chunk and resets index to 0.
        if (next == this.count)
        {
            this.LoadNextChunk();
        }
    }

    public bool TryMoveNext()
    {
        if (this.items != null)
        {
            this.SetCurrent(this.items[this.index]);
            return this.GetCurrent() != null;
        }

        return false;
    }

    private void LoadNextChunk()
    {
        ChunkNode textParagraphCollection = this.chunk.GetNext();
        // Past the last chunk, items becomes null, which makes TryMoveNext return false.
        this.items = textParagraphCollection == null ? null : textParagraphCollection.GetItems();

        this.count = textParagraphCollection == null ? 0 : textParagraphCollection.GetCount();

        this.chunk = textParagraphCollection;
        this.index = 0;
    }
    #endregion
}
