/*
 * Adds overridable saving of the facade's Document to a file path or a stream, each calling
 * AssertDocument first.
 */
using System.IO;
using DraneZo;
namespace DraneZo.Facades;

public abstract class SaveableFacade : Facade, ISaveableFacade
{
    public virtual void Save(string destFile)
    {
        this.AssertDocument();
        this.Document.Save(destFile);
    }

    public virtual void Save(Stream destStream)
    {
        this.AssertDocument();
        this.Document.Save(destStream);
    }
}
