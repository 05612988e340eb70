/*
 * Labeled integer token starting at 0 under one string-table label and code 1073741999, whose
 * TypeCode override always returns 122.
 */
using System;

namespace Aspose.Diagram
{
	internal sealed class MarkerRecord3 : LabeledIntToken
	{
		public MarkerRecord3() : base(0, StringTable.GetString2(-231447751), 1073741999)
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override byte TypeCode()
		{
			return 122;
		}
	}
}
