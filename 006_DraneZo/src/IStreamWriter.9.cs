/// <summary>
/// Writes to a stream, with an optional name and content type.
/// </summary>
internal 
    interface IStreamWriter {
        void Write(System.IO.Stream  stream) ;
        void Write(string  name,string  contentType,System.IO.Stream  stream) ;
    }
