/*
 * Represents a script error object that keeps its message as a string property on itself, created
 * through the engine's realm and read back by GetValue and ToString.
 */
using System;

namespace Aspose.JavaScript.Aspose.JavaScript7561430
{
	[Serializable]
	internal sealed class Error : JObject
	{
		private JsEngine @global;

		public Error(JsEngine engine)
			: this(engine, string.Empty)
		{
		}

		public Error(JsEngine engine, string message)
			: base(engine.GetRealm().GetErrorPrototype())
		{
			// The engine must be stored before SetMessage runs, because SetMessage uses it to
			// create the string value.
			@global = engine;
			SetMessage(message);
		}

		private string GetMessage()
		{
			return ((DictionaryObject)this).Property(StringDecryptor.Decrypt(-101712875)).ToString();
		}

		private void SetMessage(string message)
		{
			Property(StringDecryptor.Decrypt(-101712875), (Instance)@global.GetRealm().CreateString(message));
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override object GetValue()
		{
			return GetMessage();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override string GetClassName()
		{
			return StringDecryptor.Decrypt(-102026121);
		}

		public override string ToString()
		{
			return ((Instance)this).GetValue().ToString();
		}
	}
}
