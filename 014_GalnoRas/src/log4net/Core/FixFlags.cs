using System;

namespace log4net.Core
{
#region FixFlags

    /// <summary>
	/// Flags that select which parts of a log event are fixed
	/// </summary>
	/// <remarks>
	/// <para>
	/// Parts of the log event can be fixed to prevent deferred rendering
	/// when the log event is serialized or passed outside of the scope of the
	/// the appender use.
	/// </para>
	/// <para>
	/// If values other than <see cref="All"/> or
	/// <see cref="None"/> are used then it indicates that the event stream has already
	/// been serialized and only the fixed fields will be available for logging.
	/// </para>
	/// </remarks>
	[System.Flags]
	internal enum FixFlags
	{
		/// <summary>
		/// The key value pair properties of the mapped context.
		/// </summary>
		/// <remarks>Both the Mdc and Ndc are deprecated; the composite properties should be used instead.</remarks>
		[System.Obsolete("Replaced by composite Properties")]
		Mdc			= 0x00000001,

		/// <summary>
		/// Flag to indicate the fixing of the nested diagnostic context
		/// </summary>
		Ndc         = 0x00000002,

		/// <summary>
		/// Flag to indicate the fixing of the message object
		/// </summary>
		Message		= 0x00000004,

		/// <summary>
		/// Flag to indicate the fixing of the thread name
		/// </summary>
		ThreadName	= 0x00000008,

		/// <summary>
		/// Flag to indicate the fixing of the location information
		/// </summary>
		LocationInfo= 0x00000010,

		/// <summary>
		/// Flag to indicate the fixing of the user name
		/// </summary>
		UserName	= 0x00000020,

		/// <summary>
		/// Flag to indicate the fixing of the domain
		/// </summary>
		Domain		= 0x00000040,

		/// <summary>
		/// Flag to indicate the fixing of the identity
		/// </summary>
		Identity	= 0x00000080,

		/// <summary>
		/// Flag to indicate the fixing of the exception
		/// </summary>
		Exception	= 0x00000100,

		/// <summary>
		/// Flag to indicate the fixing of all the key pair properties
		/// </summary>
		Properties	= 0x00000200,

		/// <summary>
		/// Flag to indicate that none of the information should be fixed and that
		/// the event stream will not be serialized.
		/// </summary>
		None		= 0x00000000,

		/// <summary>
		/// Flag to indicate that all information should be fixed
		/// </summary>
		All			= 0x0FFFFFFF,

		/// <summary>
		/// Partial fix
		/// </summary>
		/// <remarks>
		/// <para>
		/// The Message, ThreadName, Exception, Domain and Properties are fixed, all other information is lost.
		/// </para>
		/// </remarks>
		Partial		= Message | ThreadName | Exception | Domain | Properties,
	}

    #endregion

}
