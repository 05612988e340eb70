internal interface IValidatable
{
/// <summary>
/// This is a method, not a property, so implementations may compute validity on each call.
/// </summary>
bool IsValid();
} // END interface
