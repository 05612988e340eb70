/*
 * Exception that can wrap an inner exception; the parameterless form carries neither message nor
 * cause.
 */
using System;

namespace GenericFaults
{
	internal class WrappedError: Exception	{
		public WrappedError() : base() {
		}


		public WrappedError(String message,Exception innerException) : base(message, innerException) {
		}

	}
}
