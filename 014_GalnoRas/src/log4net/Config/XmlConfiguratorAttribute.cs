using System;
using System.IO;
using System.Reflection;

using log4net.Core;
using log4net.Repository;
using log4net.Util;

namespace log4net.Config
{
	/// <summary>
	/// Assembly level attribute that configures the repository from an XML configuration file.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This attribute can be applied to an assembly to configure its repository.
	/// </para>
	/// </remarks>
	[Serializable]
	[AttributeUsage(AttributeTargets.Assembly)]
	internal class XmlConfiguratorAttribute : ConfiguratorAttribute
	{
		#region Public Instance Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// <para>
		/// Default constructor.
		/// </para>
		/// </remarks>
		public XmlConfiguratorAttribute() : base(0) 
		{
		}

		#endregion Public Instance Constructors

		#region Public Instance Properties

		/// <summary>
		/// Gets or sets the filename of the configuration file.
		/// </summary>
		/// <value>
		/// The filename of the config file to load, or <see cref="String.Empty"/> to load
		/// the config file for the application domain.
		/// </value>
		/// <remarks>
		/// <para>
		/// If specified this is the filename of the configuration file to use with
		/// the XmlConfigurator. This file path is relative to the 
		/// <b>application base directory</b>.
		/// </para>
		/// </remarks>
		public string ConfigFile 
		{
			get { return m_configFile; }
			set { m_configFile = value; }
		}
		
		/// <summary>
		/// Gets or sets the extension of the configuration file.
		/// </summary>
		/// <value>
		/// If specified this is the extension for the configuration file. 
		/// </value>
		/// <remarks>
		/// <para>
		/// If this is specified each assembly that utilizes this configurator
		/// will check to see if an assembly specific configuration file exists.
		/// For example, if the <see cref="ConfigFileExtension"/> property is set 
		/// to <c>log4net.config</c> then for an assembly <c>MyAssembly.exe</c>
		/// the file <c>MyAssembly.exe.log4net.config</c> will be looked for. 
		/// </para>
		/// </remarks>
		public string ConfigFileExtension 
		{
			get { return m_configFileExtension; }
			set { m_configFileExtension = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to watch the configuration file.
		/// </summary>
		/// <value>
		/// <c>true</c> to watch the configuration file; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// <para>
		/// If this flag is specified and set to <c>true</c> then the framework 
		/// will watch the configuration file and will reload the config each time
		/// the file is modified.
		/// </para>
		/// </remarks>
		public bool Watch 
		{
			get { return m_configureAndWatch; }
			set { m_configureAndWatch = value; }
		}

		#endregion Public Instance Properties

		#region Implementation of IConfiguratorAttribute

		/// <summary>
		/// Configures the specified repository from the configuration file.
		/// </summary>
		/// <param name="sourceAssembly">The assembly that this attribute was defined on.</param>
		/// <param name="targetRepository">The repository to configure.</param>
		override public void Configure(Assembly sourceAssembly, ILoggerRepository targetRepository)
		{
			// Failure to read the base directory leaves it null, which sends configuration down
			// the file path.
			string applicationBaseDirectory = null;

			try
			{
				applicationBaseDirectory = SystemInfo.ApplicationBaseDirectory;
			}
			catch
			{
				// Ignore exception when can't determine application base directory, will just not use it if it is not working. 
			}

			// A null base or a file: base loads a local file. Any other base, such as an http one,
			// loads through a URI.
			if (applicationBaseDirectory == null || new Uri(applicationBaseDirectory).IsFile)
			{
				// If not using URL based paths then assume file exists and that user has full access rights to it and let XmlConfigurator attempt to load it
				ConfigureFromFile(sourceAssembly, targetRepository);
			}
			else
			{
				// If using URI based paths it is harder to work out what location the configuration file should be in so 
				// we defer to the XmlConfigurator to work out the remote Uri location and make a web request for it.
				ConfigureFromUri(sourceAssembly, targetRepository);
			}
		}

		/// <summary>
		/// Tries to resolve config path from specified values
		/// </summary>
		/// <param name="sourceAssembly">Current assembly</param>
		/// <param name="targetRepository">Repository</param>
		private void ConfigureFromFile(Assembly sourceAssembly, ILoggerRepository targetRepository)
		{
			// Resolution order: ConfigFile relative to the base directory, then
			// ConfigFileExtension appended to the assembly file name, then the AppDomain
			// configuration file.
			string fullPath = null;
			if (m_configFile == null || m_configFile.Length == 0)
			{
				if (m_configFileExtension == null || m_configFileExtension.Length == 0)
				{
					try
					{
						fullPath = SystemInfo.ConfigurationFileLocation;
					}
					catch (Exception ex)
					{
						LogLog.Error("XmlConfiguratorAttribute: .config file location cannot be determined from an AppDomain.", ex);
					}
				}
				else
				{
					// Adds the missing leading dot, so log4net.config becomes .log4net.config. The
					// field is updated, so later calls see the dotted form.
					if (m_configFileExtension[0] != '.')
					{
						m_configFileExtension = @"." + m_configFileExtension;
					}

					string applicationBaseDirectory = null;

					try
					{
						applicationBaseDirectory = SystemInfo.ApplicationBaseDirectory;
					}
					catch (Exception ex)
					{
						LogLog.Error("XmlConfiguratorAttribute: ApplicationBaseDirectory could not be determined from an AppDomain.", ex);
					}

					if (applicationBaseDirectory != null)
					{
						// Example: base C:\app\, assembly MyApp.exe and extension .log4net give
						// C:\app\MyApp.exe.log4net.
						fullPath = Path.Combine(applicationBaseDirectory, SystemInfo.AssemblyFileName(sourceAssembly) + m_configFileExtension);
					}
				}
			}
			else
			{
				string applicationBaseDirectory = null;

				try
				{
					applicationBaseDirectory = SystemInfo.ApplicationBaseDirectory;
				}
				catch (Exception ex)
				{
					LogLog.Warn("XmlConfiguratorAttribute: ApplicationBaseDirectory could not be determined from an AppDomain for ConfigFile [" + m_configFile + "]", ex);
				}

				if (applicationBaseDirectory != null)
				{
					// Path.Combine returns an absolute ConfigFile unchanged.
					fullPath = Path.Combine(applicationBaseDirectory, m_configFile);
				}
				else
				{
					// With no base directory, a relative ConfigFile resolves against the current
					// directory.
					fullPath = m_configFile;
				}
			}

			// When no location could be found, the repository is left unconfigured. Only the
			// internal log records why.
			if (fullPath != null)
			{
				ConfigureFromFile(targetRepository, new FileInfo(fullPath));
			}
		}

		/// <summary>
		/// Loads the config file
		/// </summary>
		/// <param name="targetRepository">Repository</param>
		/// <param name="fileInfo">Config file</param>
		private void ConfigureFromFile(ILoggerRepository targetRepository, FileInfo fileInfo)
		{
			// Watching reloads the configuration whenever the file changes.
			if (m_configureAndWatch)
			{
				XmlConfigurator.ConfigureAndWatch(targetRepository, fileInfo);
			}
			else
			{
				XmlConfigurator.Configure(targetRepository, fileInfo);
			}
		}

		/// <summary>
		/// Tries to configure repository using config in URI based path
		/// </summary>
		/// <param name="sourceAssembly">Calling assembly</param>
		/// <param name="targetRepository">Repository</param>
		private void ConfigureFromUri(Assembly sourceAssembly, ILoggerRepository targetRepository)
		{
			Uri fullPath = null;

			string applicationBaseDirectory = null;

			if (m_configFile == null || m_configFile.Length == 0)
			{
				if (m_configFileExtension == null || m_configFileExtension.Length == 0)
				{
					try
					{
						// This variable holds the configuration file location here, not a
						// directory.
						applicationBaseDirectory = SystemInfo.ConfigurationFileLocation;
					}
					catch (Exception ex)
					{
						LogLog.Error("XmlConfiguratorAttribute: .config file location cannot be determined from an AppDomain.", ex);
					}

                    if (applicationBaseDirectory != null)
                    {
                        Uri fullPathUri = new Uri(applicationBaseDirectory);
                        fullPath = fullPathUri;
                    }
				}
				else
				{
					// ConfigFileExtension is in effect. The path is now the current context with a changed extension
					if (m_configFileExtension[0] != '.')
					{
						m_configFileExtension = @"." + m_configFileExtension;
					}

					string baseDirectory = null;

					try
					{
						baseDirectory = SystemInfo.ConfigurationFileLocation;
					}
					catch (Exception ex)
					{
						LogLog.Error("XmlConfiguratorAttribute: ApplicationBaseDirectory could not be determined from an AppDomain.", ex);
					}

					if (baseDirectory != null)
					{
						// Unlike the file case, the extension replaces the last extension of the
						// configuration file. Example: /app/web.config with .log4net becomes
						// /app/web.log4net.
						UriBuilder builder = new UriBuilder(new Uri(baseDirectory));
						string fileName = builder.Path;
						int lastIndexOf = fileName.LastIndexOf(@".");
						if (lastIndexOf >= 0)
						{
							fileName = fileName.Substring(0, lastIndexOf);
						}
						fileName += m_configFileExtension;
						builder.Path = fileName;

						fullPath = builder.Uri;
					}
				}
			}
			else
			{
				string baseDirectory = null;

				try
				{
					baseDirectory = SystemInfo.ApplicationBaseDirectory;
				}
				catch (Exception ex)
				{
					LogLog.Warn("XmlConfiguratorAttribute: ApplicationBaseDirectory could not be determined from an AppDomain for ConfigFile [" + m_configFile + "]", ex);
				}

				if (baseDirectory != null)
				{
					// A relative ConfigFile resolves against the base URI. Example: /app/ with
					// log.config gives /app/log.config.
					fullPath = new Uri(new Uri(baseDirectory), m_configFile);
				}
				else
				{
					// Without a base, ConfigFile must be an absolute URI; otherwise the Uri
					// constructor throws UriFormatException.
					fullPath = new Uri(m_configFile);
				}
			}

			if (fullPath != null)
			{
				// A file: result goes through the file loader, so Watch still works.
				if (fullPath.IsFile)
				{
					ConfigureFromFile(targetRepository, new FileInfo(fullPath.LocalPath));
				}
				else
				{
					// A remote configuration cannot be watched. The request is logged and then
					// ignored, and the configuration is loaded once.
					if (m_configureAndWatch)
					{
						LogLog.Warn("XmlConfiguratorAttribute: Unable to watch config file when not using a FileSystem URI.");
					}

					XmlConfigurator.Configure(targetRepository, fullPath);
				}
			}
		}

        #endregion

		#region Private Instance Fields

		/// <summary>
		/// The filename of the configuration file
		/// </summary>
		private string m_configFile = null;
		
		/// <summary>
		/// The extension of the configuration file
		/// </summary>
		private string m_configFileExtension = null;
		
		/// <summary>
		/// Whether or not to watch the configuration file
		/// </summary>
		private bool m_configureAndWatch = false;

		#endregion Private Instance Fields
	}
}
