/// <summary>
/// Linked range node with a start, an end and a next link. It adds list operations (indexed get,
/// add, insert, remove, replace), capacity and offset, copying, and plain and debug text.
/// </summary>
internal interface IRangeList
    {
        int GetStart();

        IRangeList GetNext();

        void SetNext(IRangeList next);

        int GetEnd();

        void SetEnd(int end);

        void Clear();

        bool GetIsEmpty();

        int GetLength();

        string GetText();

        int GetFirst();

        int GetLast();

        IRangeList GetAt(int index);

        void Add(IRangeList range);

        void Insert(int index, IRangeList range);

        IRangeList RemoveAt(int index);

        void Replace(int start, int length, object value);

        int GetCapacity();

        void SetCapacity(int capacity);

        int GetOffset();

        void SetOffset(int offset);

        IRangeList Copy();

        string GetDebugText();

        string ToString();
    }
