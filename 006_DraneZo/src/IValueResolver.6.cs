/// <summary>
/// Generic resolver over bjn returning a T for a name in a bfz context.
/// </summary>
internal interface IValueResolver<T> : bjn
{
	T Resolve(bfz context, string name);
}
