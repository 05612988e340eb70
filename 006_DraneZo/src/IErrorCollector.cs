internal interface IErrorCollector
{
    /// <summary>
    /// Takes an array of errors plus one separate error and returns an IBase.
    /// </summary>
    IBase Collect(ValidationError[] errors, ValidationError error);
}
