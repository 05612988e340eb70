namespace DotNetOpenAuth.OpenId.RelyingParty {
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// A description of the mechanism by which the relying party site is to
	/// be notified of a successful log in.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "OnSite", Justification = "Two words intended.")]
	internal enum LogOnSiteNotification {
		/// <summary>
		/// No application setting should be made by the OpenID library.
		/// </summary>
		None,

		/// <summary>
		/// The FormsAuthentication class should be called to authenticate
		/// the identity of the logged in user.
		/// </summary>
		FormsAuthentication,
	}
}
