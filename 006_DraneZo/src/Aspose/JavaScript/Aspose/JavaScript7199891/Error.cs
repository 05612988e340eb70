/*
 * A script object holding a message: constructors store it as a property converted through the
 * shared context, and Value and ToString read that property back as text.
 */
using System;
using cpg = Aspose.JavaScript.Aspose.JavaScript5284636;
using Aspose.JavaScript.Aspose.JavaScript7199891;
namespace Aspose.JavaScript.Aspose.JavaScript7199891
{
	[Serializable()]
	internal sealed class Error : JObject
	{

		private Context @global;

		/// <summary>
		/// Chains to the other constructor with an empty string, so the property is set on every
		/// instance.
		/// </summary>
		public Error(Context @global) : this(@global, string.Empty)
		{
		}

		public Error(Context @global, string message) : base(@global.zae().ejto())
		{
			this.@global = @global;
			SetMessage(message);
		}

		private string GetMessage()
		{
			return this.akpm(cpg.akjf(-2066780559)).ToString();
		}

		private void SetMessage(string value)
		{
			// Uses the same key GetMessage reads.
			this.akpm(cpg.akjf(-2066780559), @global.zae().domq(value));
		}

		public override object Value()
		{
			return GetMessage();
		}

		public override string ClassName()
		{
			return cpg.akjf(-2067028461);
		}

		public override string ToString()
		{
			return Value().ToString();
		}
	}
}
