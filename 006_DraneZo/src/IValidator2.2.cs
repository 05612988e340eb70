/// <summary>
/// Reports validity and validates a string, returning a string.
/// </summary>
internal interface IValidator2 {
    bool IsValid();
    string Validate(string value);
}
