/// <summary>
/// Validates a source against a schema, with an output, options and a first-to-last range, and
/// returns success as a bool.
/// </summary>
internal interface IDocumentValidator
{
    bool Validate(string source, string schema, string output, qhd options, int first, int last);
}
