/*
 * Declares two internal enumerations: column data types with fixed numeric codes, and the two
 * header source fields of the Config_1 namespace.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	#region Defines

	internal enum SQLTypeEnum
	{
		VarChar = 12,
		Char = 1,
		SmallInt = 5,
		Integer = 4,
		Decimal = 3,
		Numeric = 2,
		Double = 8,
		Float = 6,
		Real = 7,
		Date = 9,
		Time = 10
	}
	#endregion
}

namespace Galtarix.PRINOLOR.ImportConnector.Config.Config_1
{
	internal enum SourceFields
	{
		HeaderTSI = 0,
		HeaderCSI = 1
	}
}
