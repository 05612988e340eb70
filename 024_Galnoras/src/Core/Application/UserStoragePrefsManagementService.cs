namespace Galnoras.Core.Application
{
	using Galnoras.Data;
	using Galnoras.Auxiliary;
	using Galnoras.Services;

	/// <summary>
	/// Implements user storage preferences management service.
	/// </summary>
	public class UserStoragePrefsManagementService : IUserStoragePrefsManagementService
	{
		private IStoragePreferencesService _preferencesService;
		private IUserStoragePrefsService _userPreferencesService;

		/// <summary>
		/// User storage preferences management service constructor.
		/// </summary>
		/// <param name="preferencesSvc">The storage preferences service instance.</param>
		/// <param name="userPreferencesSvc">The user preferences service instance.</param>
		public UserStoragePrefsManagementService(IStoragePreferencesService preferencesSvc, IUserStoragePrefsService userPreferencesSvc)
		{
			this._preferencesService = preferencesSvc;
			this._userPreferencesService = userPreferencesSvc;
		}

		/// <summary>
		/// Add new storage preferences for user.
		/// </summary>
		public bool AddUserStoragePreferences(User user, StoragePreferences preferences, bool primary = true)
		{
			Throw.IfNull(user, "Invalid user");
			Throw.IfNull(preferences, "Invalid storage preferences");

			// The preferences are saved before the link to the user; if linking fails, they are
			// removed again so none are left without a user.
			if (!this._preferencesService.AddPreferences(preferences))
			{
				return false;
			}

			if (!this._userPreferencesService.AddUserStoragePrefs(user, preferences, primary))
			{
				this._preferencesService.RemovePreferences(preferences);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Set primary storage for user by storage preferences.
		/// </summary>
		public bool SetUserPrimaryStoragePreferences(User user, StoragePreferences preferences)
		{
			return this._userPreferencesService.SetUserPrimaryStoragePrefs(user, preferences);
		}

		/// <summary>
		/// Update user storage preferences.
		/// </summary>
		public bool UpdatePreferences(StoragePreferences preferences)
		{
			return this._preferencesService.UpdatePreferences(preferences);
		}

		/// <summary>
		/// Get user storage preferences (or null) by user id and storage type.
		/// </summary>
		public StoragePreferences GetUserPreferences(long userId, StorageProvider provider)
		{
			return this._preferencesService.GetUserPreferences(userId, provider);
		}
	}
}
