using System;

namespace log4net.Config
{
	/// <summary>
	/// Assembly level attribute that specifies a repository to be a named repository.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Specifies the name of a repository.
	/// </para>
	/// </remarks>
	[Serializable]
	[AttributeUsage(AttributeTargets.Assembly)] 
	internal class RepositoryAttribute : Attribute
	{
		#region Public Instance Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <remarks>
		/// <para>
		/// Default constructor.
		/// </para>
		/// </remarks>
		public RepositoryAttribute() 
		{
		}

		/// <summary>
		/// Construct a repository attribute with a name.
		/// </summary>
		/// <param name="name">The name of the repository.</param>
		/// <remarks>
		/// <para>
		/// Construct a repository attribute with a name.
		/// </para>
		/// </remarks>
		public RepositoryAttribute(string name) 
		{
			// The default constructor leaves the name null. It can also be set later through Name.
			m_name = name;
		}

		#endregion Public Instance Constructors

		#region Public Instance Properties

		/// <summary>
		/// The name of the repository.
		/// </summary>
		/// <value>
		/// The string name to use as the name of the repository and its hashtable key.
		/// </value>
		/// <remarks>
		/// <para>
		/// The name of the repository.
		/// </para>
		/// </remarks>
		public string Name 
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// The repository implementation type.
		/// </summary>
		/// <value>
		/// The type of the repository to create for this assembly.
		/// </value>
		/// <remarks>
		/// <para>
		/// The type of the repository to create for the assembly. 
		/// </para>
		/// </remarks>
		public Type RepositoryType
		{
			// Null unless set. This attribute only carries the type; it does not create the
			// repository.
			get { return m_repositoryType; }
			set { m_repositoryType = value; }
		}

        #endregion Public Instance Properties

        #region Private Instance Fields

        /// <summary>
        /// The name of the repository
        /// </summary>
        private string m_name;

        /// <summary>
        /// The type of the repository
        /// </summary>
        private Type m_repositoryType;

		#endregion Private Instance Fields
	}
}
