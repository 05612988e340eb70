/// <summary>
/// Validates a named string value against a format, an ovv field and minimum and maximum lengths.
/// </summary>
internal interface IFieldValidator
{
    bool Validate(string name, string value, string format, ovv field, int minLength, int maxLength);
}
