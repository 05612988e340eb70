/// <summary>
/// Folds an array of other ValidationError values into one given error.
/// </summary>
internal interface IErrorMerger
{
    ValidationError Merge(ValidationError error, ValidationError[] others);
}
