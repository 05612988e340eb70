/*
 * Exception carrying an ErrorContext given at construction; the parameterless constructor leaves
 * Context() at the field's default value.
 */
using System;

namespace ContextualErrors
{
	internal class ContextualException : Exception
	{
		private ErrorContext context;

		public ErrorContext Context()
		{
			return context;
		}

		public ContextualException()
		{
		}

		public ContextualException(ErrorContext errorContext)
		{
			context = errorContext;
		}
	}
}
