/// <summary>
/// Fluent helpers that append a default NullVisitor4 to a type list and register NodeFactory9 as a
/// transient filter factory.
/// </summary>
internal static class TypeExtensions2
{
	public static TypeList AppendDefaultItem(this TypeList list)
	{
		list.Add(default(NullVisitor4));
		return list;
	}

	public static ServiceCollection GetDefaultService(this ServiceCollection services)
	{
		return ServiceCollectionExtensions.AddTransient<IFilterFactory>(services, provider => new NodeFactory9());
	}
}
