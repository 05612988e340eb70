/// <summary>
/// Marks a type that offers one parameterless Flush operation.
/// </summary>
internal 
    interface IFlushable3 {
        void  Flush() ;
    }
