/*
 * Base of all JSON node types, each reporting its kind and raw Value; Column starts at -1.
 */
using System;

namespace Aspose.Cells.Json
{
	internal abstract class JsonValue
	{
		internal int Column = -1;

		internal abstract JsonValueType Type
		{
			get;
		}

		internal abstract object Value
		{
			get;
		}

		protected JsonValue()
		{
		}
	}
}
