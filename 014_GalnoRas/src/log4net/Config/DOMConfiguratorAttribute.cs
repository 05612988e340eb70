using System;

namespace log4net.Config
{
	/// <summary>
	/// Configures log4net using a DOM.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This is obsolete. Use the <see cref="XmlConfiguratorAttribute"/> instead.
	/// </para>
	/// </remarks>
	[Serializable]
	[Obsolete("Use XmlConfiguratorAttribute instead of DOMConfiguratorAttribute")]
	[AttributeUsage(AttributeTargets.Assembly)] 
	internal sealed class DOMConfiguratorAttribute : XmlConfiguratorAttribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DOMConfiguratorAttribute() : base()
		{
		}
	}
}
