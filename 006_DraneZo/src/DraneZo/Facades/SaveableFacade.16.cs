using System.IO;

namespace DraneZo.Facades
{
    #region SaveableFacade

    //
    // Summary:
    //     Represents a saveable facade.
    public abstract class  SaveableFacade : Facade, ISaveableFacade, IFacade, System.IDisposable
    {
        //
        // Summary:
        //     Saves a facade.
        //
        // Parameters:
        //   destFile:
        //     A string containing the destination file name.
        public virtual void Save(string destFile)
        {
            // Both overloads call AssertDocument before delegating to Document.Save. Overrides
            // should keep that order so nothing is written for an unbound facade.
            AssertDocument();
            Document.Save(destFile);
        }

        //
        // Summary:
        //     Saves a facade.
        //
        // Parameters:
        //   destStream:
        //     A destination stream.
        public virtual void Save(Stream destStream)
        {
            AssertDocument();
            Document.Save(destStream);
        }
        #endregion
    }
}
