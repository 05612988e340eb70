/*
 * Workspace accessor that returns a container, a writer and several builder objects. It also
 * returns container views filtered by a default flag or built for a given list of content streams.
 */
using System.Collections.Generic;
using DraneZo;

namespace DraneZo
{
    internal interface IWorkspace
    {
        IContainerNode GetContainer();

        IGraphicsWriter GetWriter();

        IPathBuilder5 GetTemplates();

        IPathBuilder GetProfiles();

        IContentStreamWriter GetFolders();

        IElementBuilder GetHistory();

        ITextRunBuilder GetSessions();

        IClassListBuilder GetLinks();

        IContainerNode GetSettingsFiltered(bool useDefault);

        IContainerNode GetSettingsFor(global::System.Collections.Generic.List<IContentStream> streams);
    }
}
