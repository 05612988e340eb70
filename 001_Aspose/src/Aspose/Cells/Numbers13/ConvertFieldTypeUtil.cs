/*
 * Maps a protobuf scalar type name, compared case-insensitively, to the FieldType enum. Names that
 * start with a dot are treated as enum types, and any other name raises a CellsException.
 */
using System;
using Aspose.Cells;

namespace Aspose.Cells.Numbers13
{
	internal class ConvertFieldTypeUtil
	{
		internal static FieldType Convert(string strType)
		{
			// ToLower uses the current culture, and a null strType throws here before any case is
			// tried.
			string lowerType = strType.ToLower();
			switch (lowerType)
			{
			case "double":
				return FieldType.Double;
			case "float":
				return FieldType.Float;
			case "int64":
				return FieldType.Int64;
			case "uint64":
				return FieldType.UInt64;
			case "int32":
				return FieldType.Int32;
			case "fixed64":
				return FieldType.Fixed64;
			case "fixed32":
				return FieldType.Fixed32;
			case "bool":
				return FieldType.Bool;
			case "string":
				return FieldType.String;
			case "group":
				return FieldType.Group;
			case "message":
				return FieldType.Message;
			case "bytes":
				return FieldType.Bytes;
			case "uint32":
				return FieldType.UInt32;
			case "sfixed32":
				return FieldType.SFixed32;
			case "sfixed64":
				return FieldType.SFixed64;
			case "sint32":
				return FieldType.SInt32;
			case "sint64":
				return FieldType.SInt64;
			default:
				// The prefix check uses the original string, so a name like ".X.Y" returns Enum,
				// while an unknown name without a dot is reported with its original casing.
				if (strType.StartsWith("."))
				{
					return FieldType.Enum;
				}
				throw new CellsException(ExceptionType.DataType, "Invalid field type: " + strType);
			}
		}
	}
}
