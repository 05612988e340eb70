using System;
using System.Reflection;
using log4net.Core;
using log4net.Repository;
using log4net.Util;

namespace log4net.Config
{
	/// <summary>
	/// Assembly level attribute that specifies a <see cref="System.Security.SecurityContext"/>
	/// provider to use with this assembly
	/// </summary>
	/// <remarks>
	/// <para>
	/// This attribute may only be used at the assembly scope and can only 
	/// be used once per assembly. 
	/// </para>
	/// <para>
	/// Use this attribute to specify a type that implements the 
	/// <see cref="SecurityContextProvider"/> interface. That type will be 
	/// used to provide security contexts when impersonating.
	/// </para>
	/// </remarks>
	[Serializable]
	[AttributeUsage(AttributeTargets.Assembly)]
	internal sealed class SecurityContextProviderAttribute : ConfiguratorAttribute
	{
		/// <summary>
		/// Attribute constructor
		/// </summary>
		/// <param name="typ">The type of the provider to use for the assembly.</param>
		/// <remarks>
		/// <para>
		/// The Type must implement the <see cref="SecurityContextProvider"/> interface.
		/// </para>
		/// </remarks>
		public SecurityContextProviderAttribute(Type typ) : base(100)
		{
			// Priority 100 against XmlConfiguratorAttribute's 0, so the provider is set before XML
			// configuration runs when both are applied.
			m_providerType = typ;
		}

		/// <summary>
		/// Gets or sets the type of the <see cref="SecurityContextProvider"/> subclass to create and attach.
		/// </summary>
		/// <value>
		/// The type of <see cref="SecurityContextProvider"/> subclass to create and attach.
		/// </value>
		/// <remarks>
		/// <para>
		/// The Type must implement the <see cref="SecurityContextProvider"/> interface.
		/// </para>
		/// </remarks>
		public Type ProviderType
		{
			get { return m_providerType; }
			set { m_providerType = value; }
		}

		/// <summary>
		/// Configures the SecurityContextProvider for the specified assembly.
		/// </summary>
		/// <param name="sourceAssembly">The assembly that this attribute was defined on.</param>
		/// <param name="targetRepository">The repository to configure.</param>
		/// <remarks>
		/// <para>
		/// Configures the <see cref="SecurityContextProvider"/> for the specified assembly and repository.
		/// </para>
		/// </remarks>
		override public void Configure(Assembly sourceAssembly, ILoggerRepository targetRepository)
		{
			// A missing type is only written to the internal log; no exception reaches the caller.
			if (m_providerType == null)
			{
				LogLog.Error("SecurityContextProviderAttribute: Assembly [" + sourceAssembly.FullName + "] SecurityContextProviderAttribute specified with null ProviderType.");
			}
			else
			{
				LogLog.Debug("SecurityContextProviderAttribute: Creating provider of type [" + m_providerType.FullName + "]");

				// The as-cast yields null for a type not derived from SecurityContextProvider, and
				// that case is logged. Activator still throws for a type without a parameterless
				// constructor.
				SecurityContextProvider provider = Activator.CreateInstance(m_providerType) as SecurityContextProvider;
				if (provider == null)
				{
					LogLog.Error("SecurityContextProviderAttribute: Failed to create SecurityContextProvider instance of type [" + m_providerType.Name + "].");
				}
				else
				{
                    // Replaces the process-wide default, affecting every repository, not just the
                    // one passed in.
                    SecurityContextProvider.DefaultProvider = provider;
				}
			}
		}

		#region Private Instance Fields

		/// <summary>
		/// The provider to use
		/// </summary>
		/// <remarks>
		/// The provider to use
		/// </remarks>
		private Type m_providerType;

		#endregion
	}
}
