/*
 * Adds saving to Facade: both overloads check that a document is bound, then hand the path or
 * stream to Document.Save.
 */
using System.IO;

namespace DraneZo.Facades
{
	public abstract class SaveableFacade : Facade, ISaveableFacade, IFacade, global::System.IDisposable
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
