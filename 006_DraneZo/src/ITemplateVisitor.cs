/// <summary>
/// Visits a type descriptor with a repository and a context that share one generic type.
/// </summary>
internal interface ITemplateVisitor
{
	void Visit<TContext>(ITypeDescriptor descriptor, IEntityRepository<TContext> repository, TContext context);
}
