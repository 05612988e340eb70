/*
 * A named, typed disposable resource offering byte and text content, saving to a full file path,
 * and equality.
 */
namespace GalnoRas.Editor.HtmlCss.Resources
{
    using System;
    using System.IO;

    public interface IHtmlResource : IAuxDisposable, IEquatable<IHtmlResource>
    {
        string Name { get; }
        string FilenameWithExtension { get; }

        IResourceType Type { get; }

        Stream ByteContent { get; }

        string TextContent { get; }

        void Save(string fullPathToFile);
    }

}
