/// <summary>
/// Validates a named string value against a rule, given its line and column.
/// </summary>
internal interface IValidator
{
    bool Validate(string value, string name, string context, ValidationRule rule, int line, int column);
}
