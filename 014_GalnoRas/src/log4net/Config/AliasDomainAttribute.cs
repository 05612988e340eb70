using System;

namespace log4net.Config
{
	/// <summary>
	/// Assembly level attribute to alias a repository to another name.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Assembly level attribute to alias a repository to another name. 
	/// This is obsolete. Use the <see cref="AliasRepositoryAttribute"/> instead.
	/// </para>
	/// </remarks>
	[Serializable]
	[Obsolete("Use AliasRepositoryAttribute instead of AliasDomainAttribute")]
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)] 
	internal sealed class AliasDomainAttribute : AliasRepositoryAttribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The name of the repository to alias.</param>
		public AliasDomainAttribute(string name) : base(name)
		{
		}
	}
}
