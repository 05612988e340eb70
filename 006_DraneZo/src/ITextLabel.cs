/// <summary>
/// Any type can expose its text through this one method, with no base class needed.
/// </summary>
internal interface ITextLabel
{
    //
    // Instance methods
    //
    string GetText();
}
