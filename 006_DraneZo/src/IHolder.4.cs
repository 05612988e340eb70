/// <summary>
/// Gives access to the error log kept by the implementing object.
/// </summary>
internal interface IHolder {
    IErrorLog GetErrorLog();
}
