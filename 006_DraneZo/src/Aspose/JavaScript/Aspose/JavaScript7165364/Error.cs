using Aspose.JavaScript.Objects;
using ScriptPortable.Engine;

namespace Aspose.JavaScript.Aspose.JavaScript7165364 
{
	/// <summary>
	/// Repesents error object present in JavaScript.
	/// </summary>
	[System.Serializable]
	internal sealed class Error : JObject
	{
		
		GlobalObject @global;
		
		/// <summary>
		/// Initializes a new instance of Error.
		/// </summary>
		public Error(GlobalObject globalObject) : this(globalObject, string.Empty)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of Error.
		/// </summary>
		public Error(GlobalObject globalObject, string messageParameter) : base(globalObject.GetEngine().GetErrorPrototype())
		{
			// Must be assigned before Message is called, because the setter creates the script
			// string through this engine.
			@global = globalObject;
			Message(messageParameter);
		}
		
		/// <summary>
		/// Gets the error message.
		/// </summary>
		private string Message()
		{
			return this.DefineProperty("message").ToString();
		}
		
		/// <summary>
		/// Sets the error message.
		/// </summary>
		private void Message(string message)
		{
			DefineProperty("message", @global.GetEngine().CreateString(message));
		}
		
		public override object GetValue()
		{
			// The value of this object is its stored message text.
			return Message();
		}
		
		public override string GetClassName()
		{
			return "Error";
		}
		
		public override string ToString()
		{
			// Turns into the message text, not the class name.
			return this.GetValue().ToString();
		}
	}
}
