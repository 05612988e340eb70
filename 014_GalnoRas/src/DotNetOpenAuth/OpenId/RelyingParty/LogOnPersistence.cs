namespace DotNetOpenAuth.OpenId.RelyingParty {
	/// <summary>
	/// The possible ways a page visitor may be logged in.
	/// </summary>
	internal enum LogOnPersistence {
		/// <summary>
		/// The logged-in session lasts until the user closes their browser.
		/// </summary>
		Session,

		/// <summary>
		/// The logged-in session lasts until the use closes their browser, but they are recognized next time they sign in as the same OpenID Identity.
		/// </summary>
		SessionAndPersistentIdentifier,

		/// <summary>
		/// The page visitor remains logged in even if they close their browser.
		/// </summary>
		PersistentAuthentication,
	}
}
