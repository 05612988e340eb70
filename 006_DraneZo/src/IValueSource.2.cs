/// <summary>
/// Collection and parameter reader that returns an object from a generic GetValue of T.
/// </summary>
internal interface IValueSource : ICollectionOps, IParameterReader

{
	object GetValue<T>();

}
