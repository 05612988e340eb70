/*
 * Labeled integer token whose constructor fixes all three base arguments and whose TypeCode
 * override always returns 122.
 */
using Aspose.Diagram;
using System;

#pragma warning disable
namespace Aspose.Diagram
{
	internal sealed class NamedRecord2 : LabeledIntToken
	{
		public NamedRecord2()
			: base(0, StringTable.GetString2(-231454312), 1073741998)
		{
		}

		protected override byte TypeCode()
		{
			return 122;
		}
	}
}
