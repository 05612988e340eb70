using System;

namespace MFiles.ComplianceKit.Common
{
	/// <summary>
	/// Version information.
	/// </summary>
	public class VersionInfo
	{
		/// <summary>
		/// Major version.
		/// </summary>
		public const int MAJOR_VERSION = 24;
		/// <summary>
		/// Minor version.
		/// </summary>
		public const int MINOR_VERSION = 10;
		/// <summary>
		/// Build number.
		/// </summary>
		public const int BUILD_NUMBER = 1232;
		/// <summary>
		/// Patch number, 0 for the initial release, 1 for the first patch, etc.
		/// </summary>
		public const int PATCH_NUMBER = 2;
		/// <summary>
		/// The version string.
		/// </summary>
		public const String VERSION_STRING = "24.10.1232.2";
		/// <summary>
		/// The version string, with underscores instead of dots.
		/// </summary>
		public const String VERSION_STRING_WITH_UNDERSCORES = "24_10_1232_2";
		/// <summary>
		/// The build year.
		/// </summary>
		public const int BUILD_YEAR = 2024;
		/// <summary>
		/// The build month (11=November).
		/// </summary>
		public const int BUILD_MONTH = 11;
		/// <summary>
		/// The build day.
		/// </summary>
		public const int BUILD_DAY = 5;
		/// <summary>
		/// Comments.
		/// </summary>
		public const String COMMENTS = @"";
		/// <summary>
		/// Company name.
		/// </summary>
		public const String COMPANY_NAME = @"Northwind Software";
		/// <summary>
		/// Legal copyright.
		/// </summary>
		public const String LEGAL_COPYRIGHT = @"Copyright Northwind Software";
		/// <summary>
		/// Legal trademarks.
		/// </summary>
		public const String LEGAL_TRADEMARKS = @"M-Files is a registered trademark of Northwind Software.";
		/// <summary>
		/// Whether this was a private build or not.
		/// </summary>
		public const String PRIVATE_BUILD = @"";
		/// <summary>
		/// Product name.
		/// </summary>
		public const String PRODUCT_NAME = @"M-Files Compliance Kit";
		/// <summary>
		/// The custom build reference.
		/// </summary>
		public const String SPECIAL_BUILD = @"";
	}
}
