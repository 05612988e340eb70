/*
 * Adds saving to a facade: both overloads check that a document is bound, then call Document.Save.
 */
using DraneZo;
using System.IO;

namespace DraneZo.Facades
{
	public abstract class SaveableFacade : Facade, ISaveableFacade, IFacade, System.IDisposable
	{
		public virtual void Save(string destFile)
		{
			AssertDocument();
			Document.Save(destFile);
		}

		public virtual void Save(Stream destStream)
		{
			AssertDocument();
			Document.Save(destStream);
		}
	}
}
