using System.IO;

namespace DraneZo.Facades;

/// <summary>
/// Represent a helper class which supports *Document.Save methods.
/// </summary>
#pragma warning disable 1591
public abstract class SaveableFacade : Facade, ISaveableFacade
#pragma warning restore 1591
{
    /// <summary>
    /// Saves processed PDF document to specified file.
    /// </summary>
    /// <param name="destFile">Full name of destination file. If the file already exists, it will be overwritten.</param>
    public virtual void Save(string destFile)
    {
        // Both Save overloads check the document first. An override only keeps that check if it
        // calls the base method.
        AssertDocument();
        Document.Save(destFile);
    }

    /// <summary>
    /// Save updated PDF document.
    /// </summary>
    /// <param name="destStream">Destination stream.</param>
    public virtual void Save(Stream destStream)
    {
        AssertDocument();
        Document.Save(destStream);
    }
}
