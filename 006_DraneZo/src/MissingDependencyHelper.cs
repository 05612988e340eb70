/*
 * Wraps a failure in a MissingOptionalDependencyException. Its multi-line message carries the
 * failure's own message plus guidance on referencing the optional drawing library, and the
 * original exception is kept as the inner exception.
 */
using System;
using System.Text;
using DraneZo;

internal static class MissingDependencyHelper
{
	internal static MissingOptionalDependencyException CreateMissingDependencyException(Exception exception)
	{
		// Checked first because building the message reads exception.Message.
		if (exception == null)
		{
			throw new ArgumentNullException("exception");
		}

		StringBuilder stringBuilder = new StringBuilder("One or more required optional libraries are not available to the application (last exception: " + exception.Message + ")");
		stringBuilder.AppendLine();
		stringBuilder.AppendLine("If you are using a Nuget package, use of an optional library can be enabled by referencing the relevant Nuget package");
		stringBuilder.AppendLine(string.Format("or referencing a third party library that includes the Nuget package as a dependency ({0}).", "DraneZo.Drawing"));
		stringBuilder.AppendLine(string.Format("It is also possible to load and depend on a local library distribution of DraneZo - e.g. {0}.", "DraneZo.Drawing"));
		stringBuilder.AppendLine(string.Format("Ensure that the library is referenced.", StringTable5.Lookup(-844188445)));
		// The inner exception keeps the original stack trace for callers.
		return new MissingOptionalDependencyException(stringBuilder.ToString(), exception);
	}
}
