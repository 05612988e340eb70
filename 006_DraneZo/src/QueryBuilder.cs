/// <summary>
/// Builds a query through a chain of steps.
/// </summary>
internal sealed partial class QueryBuilder : BuilderBase
{
	/// <summary>
	/// A fluent step that passes values on to the query builder.
	/// </summary>
	internal sealed class QueryStep : BuilderBase.IBuilderStep<QueryBuilder>
	{
		/// <summary>
		/// Passes the text on to the builder.
		/// </summary>
		public QueryBuilder.QueryStep AddText(string value)
		{
			// The step returns itself so calls can be chained; every value goes straight to the
			// same target builder.
			QueryBuilder.QueryStep step = this;
			step.Target.SetText(value);
			return step;
		}

		/// <summary>
		/// Passes the filter on to the builder.
		/// </summary>
		public QueryBuilder.QueryStep AddFilter(IFilter value)
		{
			QueryBuilder.QueryStep step = this;
			step.Target.SetFilter(value);
			return step;
		}

		/// <summary>
		/// Passes the flag on to the builder.
		/// </summary>
		public QueryBuilder.QueryStep AddFlag(bool value)
		{
			QueryBuilder.QueryStep step = this;
			step.Target.SetFlag(value);
			return step;
		}

		/// <summary>
		/// Creates a filter for the value and passes it on to the builder.
		/// </summary>
		public QueryBuilder.QueryStep AddValue<T>(byte value)
		{
			// The byte goes through the resolver from ServiceHost, so the filter type depends on T
			// and on whichever resolver is current.
			return this.AddFilter(ServiceHost.GetResolver().CreateFilter<T>(value));
		}
	}
}
