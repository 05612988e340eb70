/// <summary>
/// Creates a kjd from an arbitrary object value and blp options.
/// </summary>
internal interface IObjectFactory
{
    kjd Create(object value, blp options);
}
