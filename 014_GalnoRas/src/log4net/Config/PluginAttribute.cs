using System;
using log4net.Core;
using log4net.Plugin;
using log4net.Util;

namespace log4net.Config
{
	/// <summary>
	/// Assembly level attribute that specifies a plugin to attach to
	/// the repository.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This attribute may only be used at the assembly scope. 
	/// </para>
	/// <para>
	/// Specifies the type of a plugin to create and attach to the
	/// assemblies repository. The plugin type must implement the
	/// <see cref="IPlugin"/> interface.
	/// </para>
	/// </remarks>
	[Serializable]
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	internal sealed class PluginAttribute : Attribute, IPluginFactory
	{
		#region Public Instance Constructors

		/// <summary>
		/// Attribute constructor
		/// </summary>
		/// <param name="typeName">The type name of the plugin to create.</param>
		/// <remarks>
		/// <para>
		/// Where possible use the constructor that takes a <see cref="Type"/>.
		/// </para>
		/// </remarks>
		public PluginAttribute(string typeName)
		{
			// Only the name is stored, so CreatePlugin resolves the type when it runs, not when
			// the attribute is read.
			m_typeName = typeName;
		}

		/// <summary>
		/// Attribute constructor
		/// </summary>
		/// <param name="type">The type of the plugin to create.</param>
		/// <remarks>
		/// <para>
		/// The Type must implement the <see cref="IPlugin"/> interface.
		/// </para>
		/// </remarks>
		public PluginAttribute(Type type)
		{
			// A Type given here takes precedence over TypeName in both CreatePlugin and ToString.
			m_type = type;
		}

		#endregion Public Instance Constructors

		#region Public Instance Properties

		/// <summary>
		/// The type of the plugin to create
		/// </summary>
		/// <value>
		/// The type of the plugin to create
		/// </value>
		/// <remarks>
		/// <para>
		/// The Type must implement the <see cref="IPlugin"/> interface.
		/// </para>
		/// </remarks>
		public Type Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		/// <summary>
		/// The type name of the plugin to create.
		/// </summary>
		/// <value>
		/// The type name of the plugin to create
		/// </value>
		/// <remarks>
		/// <para>
		/// The type name may include a comma separated assembly name, in which
		/// case the plugin type will be loaded from the specified assembly.
		/// </para>
		/// </remarks>
		public string TypeName
		{
			get { return m_typeName; }
			set { m_typeName = value; }
		}

		#endregion Public Instance Properties

		#region Implementation of IPluginFactory

		/// <summary>
		/// Creates the concrete <see cref="IPlugin"/> implementation to attach.
		/// </summary>
		/// <returns>The concrete <see cref="IPlugin"/> implementation to attach.</returns>
		public IPlugin CreatePlugin()
		{
			Type typeObj = m_type;

			// The name is resolved only when no Type was given. Throwing on error and ignoring
			// case means a missing type fails here, and the name matches regardless of letter
			// case.
			if (m_type == null)
			{
				// Get the type
				typeObj = SystemInfo.GetTypeFromString(m_typeName, true, true);
			}

			// Checked before instantiation so a wrong type fails with a LogException that names
			// the type, rather than with a cast error.
			if (!typeof(IPlugin).IsAssignableFrom(typeObj))
			{
				throw new LogException("The plugin type [" + typeObj.FullName + "] does not implement the log4net.IPlugin interface");
			}

			// The type needs a public parameterless constructor; otherwise Activator throws.
			IPlugin plugin = (IPlugin)Activator.CreateInstance(typeObj);

			return plugin;
		}

		#endregion Implementation of IPluginFactory

		#region Override implementation of Object

		/// <summary>
		/// Returns a representation of the attribute
		/// </summary>
		/// <returns>a representation of the attribute</returns>
		/// <remarks>
		/// <para>
		/// Overrides base class <see cref="Object.ToString"/> method.
		/// </para>
		/// </remarks>
		public override string ToString()
		{
			// The full type name is used when a Type is set; otherwise the raw TypeName string,
			// which may be null.
			if (m_type != null)
			{
				return "PluginAttribute[Type=" + m_type.FullName + "]";
			}
			return "PluginAttribute[Type=" + m_typeName + "]";
		}
		#endregion Override implementation of Object

		#region Private Instance Fields

		/// <summary>
		/// The type name of the plugin
		/// </summary>
		private string m_typeName = null;

		/// <summary>
		/// The type of the plugin
		/// </summary>
		private Type m_type = null;

		#endregion Private Instance Fields
	}
}
