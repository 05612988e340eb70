using System;

namespace log4net.Config
{
	/// <summary>
	/// Assembly level attribute that specifies a domain to be a named repository.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Specifies the name of a domain. This is obsolete use the <see cref="RepositoryAttribute"/> instead.
	/// </para>
	/// </remarks>
	[Serializable]
	[Obsolete("Use RepositoryAttribute instead of DomainAttribute")]
	[AttributeUsage(AttributeTargets.Assembly)] 
	internal sealed class DomainAttribute : RepositoryAttribute
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <remarks>
		/// <para>
		/// Default constructor.
		/// </para>
		/// </remarks>
		public DomainAttribute() : base()
		{
		}
		/// <summary>
		/// Construct a domain attribute with a name.
		/// </summary>
		/// <param name="name">The name of the repository.</param>
		/// <remarks>
		/// <para>
		/// Construct a repository attribute with a name.
		/// </para>
		/// </remarks>
		public DomainAttribute(string name) : base(name)
		{
		}
	}
}
