/*
 * Resolves a name as the file base name of the session title.
 */
namespace Aspose.Diagram;

internal sealed class TextFormatter : INameResolver
{
    public string ResolveName(SessionInfo session)
    {
        return DiagramValueConverter.GetFileBaseName(session.GetTitle());
    }
}
