using System;

namespace log4net.Config
{
	/// <summary>
	/// Assembly level attribute to alias a repository to another name.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Assembly level attribute to alias a repository to another name. 
	/// </para>
	/// </remarks>
	[Serializable]
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)] 
	internal class AliasRepositoryAttribute : Attribute
	{
		/// <summary>
		/// The name to alias the repository to.
		/// </summary>
		private string m_name;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The name of the repository to alias.</param>
		public AliasRepositoryAttribute(string name)
		{
			// Set through the property so the constructor and the named argument share one field.
			// Null is not rejected.
			Alias = name;
		}

		/// <summary>
		/// The name to alias the repository named to.
		/// </summary>
		/// <value>
		/// The name to alias the repository named to.
		/// </value>
		public String Alias
		{
			get { return m_name; }
			set { m_name = value; }
		}
	}
}
