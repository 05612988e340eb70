/// <summary>
/// Builds a command through a chain of steps.
/// </summary>
internal sealed partial class CommandBuilder : ChainBase
{
	/// <summary>
	/// A fluent step that passes values on to the command builder.
	/// </summary>
	internal sealed class CommandStep : BuilderBase.IBuilderStep<CommandBuilder>
	{
		/// <summary>
		/// Passes the text on to the builder.
		/// </summary>
		public CommandBuilder.CommandStep AddText(string value)
		{
			// Returns this step so the next call can follow.
			CommandBuilder.CommandStep ltagLanguageResult = this;
			this.Target.SetText(value);
			return ltagLanguageResult;
		}

		/// <summary>
		/// Creates a filter for the value and passes it on to the builder.
		/// </summary>
		public CommandBuilder.CommandStep AddValue<T>(byte value)
		{
			// The filter comes from the current ServiceHost resolver and then goes through
			// AddFilter.
			return this.AddFilter(ServiceHost.GetResolver().CreateFilter<T>(value));
		}

		/// <summary>
		/// Passes the filter on to the builder.
		/// </summary>
		public CommandBuilder.CommandStep AddFilter(IFilter format)
		{
			this.Target.SetFilter(format);
			return this;
		}

		/// <summary>
		/// Marks the builder as finished.
		/// </summary>
		public CommandBuilder.CommandStep Finish()
		{
			// The builder's state is set only here; no step sets it back.
			this.Target.SetFinished(true);
			return this;
		}

		/// <summary>
		/// Passes the object on to the builder.
		/// </summary>
		public CommandBuilder.CommandStep AddObject(object value)
		{
			this.Target.SetObject(value);
			return this;
		}
	}
}
