/// <summary>
/// Receives values of any type, one object at a time.
/// </summary>
internal 
    interface IValueSink {
        void Accept(object value) ;
    }
