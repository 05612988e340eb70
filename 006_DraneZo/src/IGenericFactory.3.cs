/// <summary>
/// Creates typed builders and describes values, optionally with aaed options.
/// </summary>
internal interface IGenericFactory
{
	IGenericSource<T> CreateBuilder<T>();

	string Describe<T>(T value);

	string Describe<T>(T value, aaed options);
}
