/// <summary>
/// Readable, writable byte value that links to a next one.
/// </summary>
internal 
    interface IByteValue {
        byte GetValue() ;
        void SetValue(byte  value) ;
        
        IByteValue Next() ;
    }
