/// <summary>
/// Keeps a fixed-capacity char array with a cursor (position) and an end mark (limit), which start
/// at 0 and at capacity. Append and Read move the cursor one slot per char, slices share the same
/// backing array, and DeletePrevious shifts the tail left in place. No index is checked here, so
/// callers must keep position inside the array.
/// </summary>
internal sealed class CharBuffer2 : ICharSource {
    private int originalLength;
    private char[] buffer;
    private int position;
    private int limit;
    private CharBuffer2(int capacity) {
        limit = capacity;
        originalLength = capacity;
        buffer = new char[capacity];
        position = 0;
    }
    internal static CharBuffer2 Wrap(int capacity) {
        return new CharBuffer2(capacity);
    }
    internal int GetPosition() {
        return position;
    }
    internal void SetPosition(int value) {
        position = value;
    }
    internal int GetOriginalLength() {
        return originalLength;
    }
    internal void Reset() {
        position = 0;
    }
    internal void Append(char value) {
        buffer[position++] = value;
    }
    /// <summary>
    /// Moves the cursor to index first, so the next sequential Append continues right after it.
    /// </summary>
    internal void Append(int index, char value) {
        position = index;
        Append(value);
    }
    internal void Append(char[] source, int offset, int count) {
        System.Array.Copy(source, offset, buffer, position, count);
        position += count;
    }
    /// <summary>
    /// Copies the source's unread span, from its position up to its limit, then moves this cursor
    /// past the copied chars.
    /// </summary>
    internal void Append(CharBuffer2 source) {
        int count = source.GetRemaining();
        System.Array.Copy(source.buffer, source.position, buffer, position, count);
        source.position = source.limit - 1;
        position += count;
    }
    internal char Read() {
        return buffer[position++];
    }
    internal char Read(int index) {
        position = index;
        return Read();
    }
    internal void MoveBack() {
        position--;
    }
    public int GetRemaining() {
        return limit - GetPosition();
    }
    public int GetLength() {
        return GetRemaining();
    }
    public char GetCharAt(int index) {
        position += index;
        return buffer[position];
    }
    public ICharSource SubSequence(int start, int end) {
        return CreateSlice(start, end);
    }
    /// <summary>
    /// The slice shares this array rather than copying it, and its bounds are relative to the
    /// current position. For example, position 3 with start 1 and end 4 gives slice position 4 and
    /// limit 7.
    /// </summary>
    internal CharBuffer2 CreateSlice(int start, int end) {
        CharBuffer2 slice = new CharBuffer2(originalLength);
        slice.buffer = buffer;
        slice.position = GetPosition() + start;
        slice.limit = GetPosition() + end;
        return slice;
    }
    internal void SetLimit(int value) {
        limit = value;
        if (position > limit) {
            position = limit;
        }
    }
    internal int GetLimit() {
        return limit;
    }
    /// <summary>
    /// For example, with "abcd" at position 2 and limit 4, the tail "cd" moves to index 1, giving
    /// "acd" within the new limit 3.
    /// </summary>
    internal void DeletePrevious() {
        char[] rest = new char[GetRemaining()];
        System.Array.Copy(buffer, GetPosition(), rest, 0, rest.Length);
        position--;
        System.Array.Copy(rest, 0, buffer, GetPosition(), rest.Length);
        limit--;
        originalLength--;
    }
    internal bool HasRemaining() {
        return GetRemaining() > 0;
    }
    /// <summary>
    /// Builds the string from the whole array and ignores position and limit.
    /// </summary>
    public string GetText() {
        return new string(buffer);
    }
    public override string ToString() {
        return GetText();
    }
}
