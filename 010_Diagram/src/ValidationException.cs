using Aspose.Diagram;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

	/// <summary>
	/// Fixed Guid attribute for this exception type.
	/// </summary>
	[System.Runtime.InteropServices.Guid("EBC25CF6-9120-4283-B972-0E5520D00007")]
	internal sealed class ValidationException : DiagramException4
	{

		///<summary>
		///Initializes a new instance of the <see cref="ValidationException"/> class.
		///</summary>
		/// <param name="e">The message that describes the error.</param>
		public ValidationException(string e) : base(e)
		{
		}
		/// <summary>
		///Initializes a new instance of the <see cref="ValidationException"/> class.
		///</summary>
		public ValidationException()
		{
		}
		/// <summary>
		///Initializes a new instance of the <see cref="ValidationException"/> class.
		///</summary>
		/// <param name="e">The error message that explains the reason for the exception.</param>
		/// <param name="f">The exception that is the cause of the current exception.</param>
		public ValidationException(string e, Exception f) : base(e, f)
		{

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationException"/> class with serialized data.
		/// </summary>
		/// <param name="e">The System.Runtime.Serialization.SerializationInfo that holds the serialized
		/// object data about the exception being thrown.</param>
		/// <param name="f">The System.Runtime.Serialization.StreamingContext that contains contextual
		/// information about the source or destination.</param>
		private ValidationException(SerializationInfo e, StreamingContext f)
			: base(e, f)
		{
		}

	}
