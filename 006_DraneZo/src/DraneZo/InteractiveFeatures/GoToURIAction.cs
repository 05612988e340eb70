using System;
namespace DraneZo.InteractiveFeatures
{
	/// <summary>
	/// Action to specified URI.
	/// </summary>
	public sealed class GoToURIAction : PdfAction
	{
		/// <summary>
		/// Gets or sets the URI to open.
		/// </summary>
		/// <value>URI to open.</value>
		public string URI
		{
			get
			{
				// Reads the URI entry of the action dictionary; a new value replaces the existing
				// one.
				return PdfConversion.PdfDictionaryHelper.smethod_0(this.method_0(), "URI");
			}
			set
			{
				this.method_0().imethod_46("URI", new DorroNix.PdfString((PdfModel.IPdfContext)this.method_0(), value));
			}
		}
		internal GoToURIAction(PdfModel.IPdfDictionary dictionary)
		{
			this.method_1(dictionary);
		}
		/// <summary>
		/// Creates a standalone dictionary with action type URI and the given address.
		/// </summary>
		public GoToURIAction(string uri)
		{
			PdfModel.IPdfContext context = new DorroNix.PdfContext();
			this.method_1(new PdfModel.PdfDictionary(context));
			this.method_0().imethod_50("S", new DorroNix.PdfName("URI"));
			this.method_0().imethod_50("URI", new DorroNix.PdfString(context, uri));
		}
	}
}
