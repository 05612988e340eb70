/*
 * Holds the logger and license that a Merger reads through GetSettings. Every other constructor
 * chains to the parameterless one, which first sets EmptyMetadata.Instance as the license and
 * NullLogger.Instance as the logger. The chaining constructor then overwrites these with its
 * non-null arguments.
 */
using System;
using System.Security.AccessControl;
using System.Xml.XPath;

namespace GalnoRas.Merger
{
	public class MergerSettings
	{
		private GalnoRas.Merger.Logging.ILogger currentLogger;

		private License2 license;

		public MergerSettings() {
			SetLicense((License2)EmptyMetadata.Instance);
			Logger = NullLogger.Instance;
		}

		public MergerSettings(GalnoRas.Merger.Logging.ILogger logger) : this() {
			if (logger == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934680012));
			}
			Logger = logger;
		}

		internal MergerSettings(License2 license) : this() {
			if (license == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934680029));
			}
			SetLicense(license);
		}

		/// <summary>
		/// The logger is checked before the license, so when both are null the logger's
		/// ArgumentNullException is the one thrown.
		/// </summary>
		internal MergerSettings(License2 license, GalnoRas.Merger.Logging.ILogger logger) : this() {
			if (logger == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934680018));
			}
			if (license == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679595));
			}
			SetLicense(license);
			Logger = logger;
		}

		public GalnoRas.Merger.Logging.ILogger Logger {
			get {
				return currentLogger;
			}
			set {
				currentLogger = value;
			}
		}

		internal License2 GetLicense() {
			return license;
		}

		internal void SetLicense(License2 value) {
			license = value;
		}
	}
}
