/// <summary>
/// Walks a character buffer one position at a time, keeping a 1-based line and a column that
/// restarts after each newline, and lets callers peek ahead of or behind the current position.
/// GetCount saves the position, line and column as a numbered mark, and SetCount or Increment moves
/// back or forward to a saved mark. The line and column are also exposed through the capacity and
/// size accessors.
/// </summary>
internal class CharScanner: IIntegerCollection, ICounterState {

    protected internal char[] buffer;
    protected int length;
    protected internal int position;
    protected internal int line = 1;
    protected internal int column;
    protected internal int markIndex;
    protected internal System.Collections.Generic.IList<Dimensions5> marks;
    /// <summary>
    /// Index of the mark most recently created by GetCount; Increment returns to it.
    /// </summary>
    protected int lastMark;
    protected string text;

    protected CharScanner() {
    }

    public CharScanner(string input) {
        buffer = input.ToCharArray ();
        length = input.Length;
    }

    public CharScanner(char[] data, int count) {
        buffer = data;
        length = count;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetCapacity () {
        int result = line;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetCapacity (int value) {
        line = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetSize () {
        int result = column;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetSize (int value) {
        column = value;
    }

    public virtual void Reset () {

        position = 0;
        line = 1;
        column = 0;
        markIndex = 0;
    }

    public virtual void Clear () {
        if (position < length) {
            // The column counts characters on the current line; a newline bumps the line and sets
            // the column to zero, so the character after it gets column 1.
            column++;
            if (buffer[position] == '\n') {
                line++;
                column = 0;
            }
            position++;
        }
    }

    /// <summary>
    /// Offsets are 1-based: offset 1 is the character at position and -1 the one before it. With
    /// position 3, offset 1 reads buffer[3] and -1 reads buffer[2]; an index outside the buffer
    /// yields -1, and offset 0 yields 0.
    /// </summary>
    public virtual int LookAhead (int offset) {
        if (offset == 0) {
            return 0;
        }

        if (offset < 0) {
            offset ++;
            if (position + offset - 1 < 0) {
                return -1;
            }
        }

        if (position + offset - 1 >= length) {
            return -1;
        }

        return buffer[position + offset - 1];
    }

    public virtual int IndexOf (int offset) {
        int result = LookAhead (offset);
        return result;
    }

    public virtual int GetTotal () {
        int result = position;
        return result;
    }

    public virtual int GetValue () {
        int result = length;
        return result;
    }

    public virtual int GetCount () {
        if (marks == null) {

            // Slot 0 holds null so mark numbers start at 1; slots are reused once a rewind lowers
            // markIndex.
            marks = new System.Collections.Generic.List<Dimensions5> ();
            marks.Add (null);
        }

        markIndex++;
        Dimensions5 mark = null;
        if (markIndex >= marks.Count) {
            mark = new Dimensions5 ();
            marks.Add (mark);
        } else {
            mark = marks[markIndex];
        }

        mark.Width = position;
        mark.Height = line;
        mark.Depth = column;
        lastMark = markIndex;
        return markIndex;
    }

    public virtual void SetCount (int index) {
        Dimensions5 mark = marks[index];
        // Subtract moves backwards without recounting lines, so line and column are restored from
        // the mark afterwards; Add then drops this mark and any later ones.
        Subtract (mark.Width);
        line = mark.Height;
        column = mark.Depth;
        Add (index);
    }

    public virtual void Increment () {
        SetCount (lastMark);
    }

    public virtual void Add (int index) {
        markIndex = index;
        markIndex--;
    }

    public virtual void Subtract (int target) {

        if (target <= position) {
            position = target;
            return;
        }

        do
{
            Clear ();
}
while (!(position >= target));
    }

    public virtual string GetRange (int start, int stop) {
        // stop is inclusive: start 2 and stop 4 give three characters.
        string result = new string (buffer, start, stop - start + 1);
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual string GetLabel () {
        string result = text;
        return result;
    }

    public virtual void SetText (string value) {
        text = value;
    }
}
