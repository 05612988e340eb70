using System.Runtime.Serialization;

	/// <summary>
	/// Exception type with message, parameterless and serialization constructors.
	/// </summary>
	internal sealed class DiagramException2 : ReaderException3
	{

		///<summary>
		///Initializes a new instance of the <see cref="DiagramException2"/> class.
		///</summary>
		/// <param name="e">The message that describes the error.</param>
		public DiagramException2(string e) : base(e)
		{

		}
		/// <summary>
		///Initializes a new instance of the <see cref="DiagramException2"/> class.
		///</summary>
		public DiagramException2()
		{

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="DiagramException2"/> class with serialized data.
		/// </summary>
		/// <param name="e">The System.Runtime.Serialization.SerializationInfo that
		/// holds the serialized object data about the exception being thrown.</param>
		/// <param name="f">The System.Runtime.Serialization.StreamingContext that
		/// contains contextual information about the source or destination.</param>
		private DiagramException2(SerializationInfo e, StreamingContext f)
			: base(e, f)
		{
		}

	}
