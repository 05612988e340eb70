/// <summary>
/// Turns an error code and an exception into a result object.
/// </summary>
internal 
    interface IErrorHandler2 {
        object HandleError(int  code,System.Exception  exception) ;
    }
