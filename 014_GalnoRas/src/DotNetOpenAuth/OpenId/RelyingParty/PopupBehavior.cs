namespace DotNetOpenAuth.OpenId.RelyingParty {
	/// <summary>
	/// Determines how the OpenID login page should behave with respect to popup windows.
	/// </summary>
	internal enum PopupBehavior {
		/// <summary>
		/// The login session will always take place in a top-level window, navigated
		/// away from the relying party web site.
		/// </summary>
		Never,

		/// <summary>
		/// The user agent session will always take place in a popup window so that 
		/// the relying party site may remain active in its current state.
		/// </summary>
		Always,

		/// <summary>
		/// If the OpenID Provider supports the popup user agent experience, it will be
		/// used in the login process.  Otherwise a top-level navigation will take place.
		/// </summary>
		IfProviderSupported,
	}
}
