using System;
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	/// <summary>
	/// This is COM-visible but carries no JsName attributes, unlike the script-facing DOM
	/// interfaces.
	/// </summary>
	[ComVisible(true)]
	[InterfaceVersion(VersionKind.V3)]
	internal interface IStyleSheetNode
    {
		/// <summary>
		/// Gets the style sheet type.
		/// </summary>
		string Type
        {
            get;
        }

		/// <summary>
		/// Gets or sets a value indicating whether this style sheet is disabled.
		/// </summary>
		bool Disabled
        {
			get;
			set;
        }

		/// <summary>
		/// Gets a reference to the node where this style sheet is owned.
		/// </summary>
		DomNode OwnerNode
		{
			get;
		}

		/// <summary>
		/// A copy comes back as the interface type, not as a concrete class.
		/// </summary>
		IStyleSheetNode Clone();

		string GetHref();

		/// <summary>
		/// Gets a style sheet title.
		/// </summary>
		string Title
		{
			get;
		}

		/// <summary>
		/// Gets a media object that specifies which media used the styles.
		/// </summary>
		IStringList2 Media
		{
			get;
		}
    }
}
