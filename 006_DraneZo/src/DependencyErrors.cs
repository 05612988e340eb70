/*
 * Builds the exception raised when the optional Microsoft.ML.Tokenizers dependency cannot be
 * loaded. It keeps the load failure as the inner exception and adds install instructions to the
 * message.
 */
using System;
using System.Text;

internal static class DependencyErrors
{
    internal static DraneZo.MissingOptionalDependencyException CreateMissingDependencyException(Exception innerException)
    {
        // A null cause is rejected before any text is built, so the exception always keeps the
        // original failure.
        if (innerException == null)
            throw new ArgumentNullException("innerException");

        StringBuilder message = new StringBuilder("Optional dependency is missing.")
            .AppendLine()
            .AppendLine(string.Format("Please reference the dependency NuGet package for {0} running the following command:", "Microsoft.ML.Tokenizers"))
            .AppendLine("Install-Package Microsoft.ML.Tokenizers")
            .AppendLine("For more information, visit https://docs.vendor.example/pdf/net/docs/compliance/pdfa-conversion/additional-dependencies");

        return new DraneZo.MissingOptionalDependencyException(message.ToString(), innerException);
    }
}
