/*
 * Script error object that keeps its message as a dictionary property instead of a field, so Value
 * and ToString read back whatever that property currently holds.
 */
using System;

namespace Aspose.JavaScript.Aspose.JavaScript7076828
{
	[Serializable]
	internal sealed class Error : JObject
	{
		private ScriptEngine @global;

		public Error(ScriptEngine engine)
			: this(engine, string.Empty)
		{
		}

		public Error(ScriptEngine engine, string message)
			: base(engine.bvwp().efxz())
		{
			// The engine must be stored before SetMessage runs, because SetMessage uses it to wrap
			// the string.
			@global = engine;
			SetMessage(message);
		}

		private string GetMessage()
		{
			return ((DictionaryObject)this).crof(Strings.cbsy(-1500227299)).ToString();
		}

		private void SetMessage(string message)
		{
			((DictionaryObject)this).crof(Strings.cbsy(-1500227299), (Instance)@global.bvwp().dkmt(message));
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override object Value()
		{
			return GetMessage();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override string ClassName()
		{
			return Strings.cbsy(-1500432714);
		}

		public override string ToString()
		{
			// Goes through Value, so the text follows the stored message property.
			return ((Instance)this).Value().ToString();
		}
	}
}
