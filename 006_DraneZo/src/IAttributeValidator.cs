/// <summary>
/// Single-method contract that tests an aaat value and answers true or false.
/// </summary>
internal interface IAttributeValidator
{
    bool Validate(aaat p0);
}
