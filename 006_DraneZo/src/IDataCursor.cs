/// <summary>
/// Cursor over a sequence of objects. It moves forward and back, resets, and appends or inserts
/// named values with an optional type.
/// </summary>
internal 
    interface IDataCursor {
        long GetLength() ;
        object Current() ;
        void Reset() ;
        void Reset(int  position) ;
        void MoveNext() ;
        void MovePrevious() ;
        void Append(object  value,string  name) ;
        void Append(object  value,string  name,string  type) ;
        void Insert(object  value,string  name) ;
        void Insert(object  value,string  name,string  type) ;
    }
