/// <summary>
/// Stores values by object key and carries a page descriptor that can be replaced.
/// </summary>
internal interface IObjectProperties
{
object GetValue(object key);
void SetValue(object key, object value);
IPageDescriptor2 GetMetadata();
void SetMetadata(IPageDescriptor2 value);
} // END interface
