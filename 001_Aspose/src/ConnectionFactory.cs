/*
 * Translates the numeric codes and lowercase strings stored for workbook external connections into
 * the Aspose.Cells.ExternalConnections enums and back, and picks the connection class for a
 * data-source code. Every Parse method has a fallback arm, so unmatched or null input gives a
 * default value instead of an exception, and each Format or Get...Code method has a default arm as
 * well. Readers go through CreateExternalConnection, which calls ParseDataSourceType, while
 * writers use the Format and Get...Code methods. All members are static and share no state.
 */
using Aspose.Cells.ExternalConnections;

internal sealed class ConnectionFactory
{
	public ConnectionFactory()
	{
	}

	/// <summary>
	/// String == compares ordinally and case-sensitively, so anything other than the four exact
	/// words, including null or "Integrated", falls through to Integrated.
	/// </summary>
	internal static CredentialsMethodType ParseCredentialsMethod(string value)
	{
		if (!(value == "integrated"))
		{
			if (value == "none")
			{
				return CredentialsMethodType.None;
			}
			if (value == "prompt")
			{
				return CredentialsMethodType.Prompt;
			}
			if (value == "stored")
			{
				return CredentialsMethodType.Stored;
			}
		}
		return CredentialsMethodType.Integrated;
	}

	internal static string FormatCredentialsMethod(CredentialsMethodType type)
	{
		switch (type)
		{
		case CredentialsMethodType.Integrated:
			return "integrated";
		case CredentialsMethodType.None:
			return "none";
		case CredentialsMethodType.Prompt:
			return "prompt";
		case CredentialsMethodType.Stored:
			return "stored";
		// Any value outside the four named members writes as "integrated", the same default the
		// parser uses, so reading it back gives Integrated.
		default:
			return "integrated";
		}
	}

	/// <summary>
	/// Codes 1 to 3 map directly; 0, negatives and anything above 3 become Required, which
	/// GetReConnectionMethodCode writes back as 1.
	/// </summary>
	internal static ReConnectionMethodType ParseReConnectionMethod(int code)
	{
		return code switch
		{
			1 => ReConnectionMethodType.Required, 
			2 => ReConnectionMethodType.Always, 
			3 => ReConnectionMethodType.Never, 
			_ => ReConnectionMethodType.Required, 
		};
	}

	internal static int GetReConnectionMethodCode(ReConnectionMethodType type)
	{
		return type switch
		{
			ReConnectionMethodType.Required => 1, 
			ReConnectionMethodType.Always => 2, 
			ReConnectionMethodType.Never => 3, 
			_ => 1, 
		};
	}

	/// <summary>
	/// Every arm assigns result, so the method never returns null. The six database-style sources
	/// share DBConnection, and the four data-model types (codes 100 to 103) share
	/// DataModelConnection. Any code ParseDataSourceType does not know, such as 0 or 9, gets an
	/// UnknownExternalConnection. The collection is passed to each constructor unchanged.
	/// </summary>
	internal static ExternalConnection CreateExternalConnection(int code, ExternalConnectionCollection collection)
	{
		ExternalConnection result = null;
		switch (ParseDataSourceType(code))
		{
		case ConnectionDataSourceType.ODBCBasedSource:
		case ConnectionDataSourceType.DAOBasedSource:
		case ConnectionDataSourceType.FileBasedDataBaseSource:
		case ConnectionDataSourceType.OLEDBBasedSource:
		case ConnectionDataSourceType.ADORecordSet:
		case ConnectionDataSourceType.DSP:
			result = new DBConnection(collection);
			break;
		case ConnectionDataSourceType.WebQuery:
			result = new WebQueryConnection(collection);
			break;
		case ConnectionDataSourceType.TextBasedSource:
			result = new ConnectionDefinition(collection);
			break;
		case ConnectionDataSourceType.OLEDBDataModel:
		case ConnectionDataSourceType.DataFeedDataModel:
		case ConnectionDataSourceType.WorksheetDataModel:
		case ConnectionDataSourceType.TextDataModel:
			result = new DataModelConnection(collection);
			break;
		default:
			result = new UnknownExternalConnection(collection);
			break;
		}
		return result;
	}

	/// <summary>
	/// Codes 9 to 99 form a gap: they and every other unlisted value become Unknown.
	/// </summary>
	internal static ConnectionDataSourceType ParseDataSourceType(int code)
	{
		return code switch
		{
			1 => ConnectionDataSourceType.ODBCBasedSource, 
			2 => ConnectionDataSourceType.DAOBasedSource, 
			3 => ConnectionDataSourceType.FileBasedDataBaseSource, 
			4 => ConnectionDataSourceType.WebQuery, 
			5 => ConnectionDataSourceType.OLEDBBasedSource, 
			6 => ConnectionDataSourceType.TextBasedSource, 
			7 => ConnectionDataSourceType.ADORecordSet, 
			8 => ConnectionDataSourceType.DSP, 
			100 => ConnectionDataSourceType.OLEDBDataModel, 
			101 => ConnectionDataSourceType.DataFeedDataModel, 
			102 => ConnectionDataSourceType.WorksheetDataModel, 
			103 => ConnectionDataSourceType.TextDataModel, 
			_ => ConnectionDataSourceType.Unknown, 
		};
	}

	/// <summary>
	/// Unknown and any unlisted member write as 255, which ParseDataSourceType reads back as
	/// Unknown, so a round trip keeps an unknown source unknown; a listed type round-trips exactly,
	/// for example 4 → WebQuery → 4.
	/// </summary>
	internal static int GetDataSourceTypeCode(ConnectionDataSourceType type)
	{
		return type switch
		{
			ConnectionDataSourceType.ODBCBasedSource => 1, 
			ConnectionDataSourceType.DAOBasedSource => 2, 
			ConnectionDataSourceType.FileBasedDataBaseSource => 3, 
			ConnectionDataSourceType.WebQuery => 4, 
			ConnectionDataSourceType.OLEDBBasedSource => 5, 
			ConnectionDataSourceType.TextBasedSource => 6, 
			ConnectionDataSourceType.ADORecordSet => 7, 
			ConnectionDataSourceType.DSP => 8, 
			ConnectionDataSourceType.OLEDBDataModel => 100, 
			ConnectionDataSourceType.DataFeedDataModel => 101, 
			ConnectionDataSourceType.WorksheetDataModel => 102, 
			ConnectionDataSourceType.TextDataModel => 103, 
			_ => 255, 
		};
	}

	/// <summary>
	/// Negative codes run from -22 to -1 with gaps at -21 and -19 to -12, ordinary types run from 0
	/// to 12, and interval types from 101 to 113; a gap code such as -21 or 13 becomes
	/// SqlUnknownType.
	/// </summary>
	internal static SqlDataType ParseSqlDataType(int code)
	{
		return code switch
		{
			-22 => SqlDataType.SqlUnsignedOffset, 
			-20 => SqlDataType.SqlSignedOffset, 
			-11 => SqlDataType.SqlGUID, 
			-10 => SqlDataType.SqlWLongVarchar, 
			-9 => SqlDataType.SqlWVarchar, 
			-8 => SqlDataType.SqlWChar, 
			-7 => SqlDataType.SqlBit, 
			-6 => SqlDataType.SqlTinyInt, 
			-5 => SqlDataType.SqlBigInt, 
			-4 => SqlDataType.SqlLongVarBinary, 
			-3 => SqlDataType.SqlVarBinary, 
			-2 => SqlDataType.SqlBinary, 
			-1 => SqlDataType.SqlLongVarChar, 
			0 => SqlDataType.SqlUnknownType, 
			1 => SqlDataType.SqlChar, 
			2 => SqlDataType.SqlNumeric, 
			3 => SqlDataType.SqlDecimal, 
			4 => SqlDataType.SqlInteger, 
			5 => SqlDataType.SqlSmallInt, 
			6 => SqlDataType.SqlFloat, 
			7 => SqlDataType.SqlReal, 
			8 => SqlDataType.SqlDouble, 
			9 => SqlDataType.SqlTypeDate, 
			10 => SqlDataType.SqlTypeTime, 
			11 => SqlDataType.SqlTypeTimestamp, 
			12 => SqlDataType.SqlVarChar, 
			101 => SqlDataType.SqlIntervalYear, 
			102 => SqlDataType.SqlIntervalMonth, 
			103 => SqlDataType.SqlIntervalDay, 
			104 => SqlDataType.SqlIntervalHour, 
			105 => SqlDataType.SqlIntervalMinute, 
			106 => SqlDataType.SqlIntervalSecond, 
			107 => SqlDataType.SqlIntervalYearToMonth, 
			108 => SqlDataType.SqlIntervalDayToHour, 
			109 => SqlDataType.SqlIntervalDayToMinute, 
			110 => SqlDataType.SqlIntervalDayToSecond, 
			111 => SqlDataType.SqlIntervalHourToMinute, 
			112 => SqlDataType.SqlIntervalHourToSecond, 
			113 => SqlDataType.SqlIntervalMinuteToSecond, 
			_ => SqlDataType.SqlUnknownType, 
		};
	}

	/// <summary>
	/// SqlUnknownType and anything unlisted write as 0, so a gap code such as 13 that was read as
	/// SqlUnknownType is written back as 0, not 13.
	/// </summary>
	internal static int GetSqlDataTypeCode(SqlDataType type)
	{
		return type switch
		{
			SqlDataType.SqlUnsignedOffset => -22, 
			SqlDataType.SqlSignedOffset => -20, 
			SqlDataType.SqlGUID => -11, 
			SqlDataType.SqlWLongVarchar => -10, 
			SqlDataType.SqlWVarchar => -9, 
			SqlDataType.SqlWChar => -8, 
			SqlDataType.SqlBit => -7, 
			SqlDataType.SqlTinyInt => -6, 
			SqlDataType.SqlBigInt => -5, 
			SqlDataType.SqlLongVarBinary => -4, 
			SqlDataType.SqlVarBinary => -3, 
			SqlDataType.SqlBinary => -2, 
			SqlDataType.SqlLongVarChar => -1, 
			SqlDataType.SqlUnknownType => 0, 
			SqlDataType.SqlChar => 1, 
			SqlDataType.SqlNumeric => 2, 
			SqlDataType.SqlDecimal => 3, 
			SqlDataType.SqlInteger => 4, 
			SqlDataType.SqlSmallInt => 5, 
			SqlDataType.SqlFloat => 6, 
			SqlDataType.SqlReal => 7, 
			SqlDataType.SqlDouble => 8, 
			SqlDataType.SqlTypeDate => 9, 
			SqlDataType.SqlTypeTime => 10, 
			SqlDataType.SqlTypeTimestamp => 11, 
			SqlDataType.SqlVarChar => 12, 
			SqlDataType.SqlIntervalYear => 101, 
			SqlDataType.SqlIntervalMonth => 102, 
			SqlDataType.SqlIntervalDay => 103, 
			SqlDataType.SqlIntervalHour => 104, 
			SqlDataType.SqlIntervalMinute => 105, 
			SqlDataType.SqlIntervalSecond => 106, 
			SqlDataType.SqlIntervalYearToMonth => 107, 
			SqlDataType.SqlIntervalDayToHour => 108, 
			SqlDataType.SqlIntervalDayToMinute => 109, 
			SqlDataType.SqlIntervalDayToSecond => 110, 
			SqlDataType.SqlIntervalHourToMinute => 111, 
			SqlDataType.SqlIntervalHourToSecond => 112, 
			SqlDataType.SqlIntervalMinuteToSecond => 113, 
			_ => 0, 
		};
	}

	/// <summary>
	/// Only code 0 gives None; any other unlisted code, such as 6 or -1, gives SqlStatement.
	/// </summary>
	internal static OLEDBCommandType ParseOledbCommandType(int code)
	{
		return code switch
		{
			0 => OLEDBCommandType.None, 
			1 => OLEDBCommandType.CubeName, 
			2 => OLEDBCommandType.SqlStatement, 
			3 => OLEDBCommandType.TableName, 
			4 => OLEDBCommandType.DefaultInformation, 
			5 => OLEDBCommandType.WebBasedList, 
			_ => OLEDBCommandType.SqlStatement, 
		};
	}

	/// <summary>
	/// No arm matches None, so None takes the default and is written as 2, the same code
	/// SqlStatement gets.
	/// </summary>
	internal static int GetOledbCommandTypeCode(OLEDBCommandType type)
	{
		return type switch
		{
			OLEDBCommandType.CubeName => 1, 
			OLEDBCommandType.SqlStatement => 2, 
			OLEDBCommandType.TableName => 3, 
			OLEDBCommandType.DefaultInformation => 4, 
			OLEDBCommandType.WebBasedList => 5, 
			_ => 2, 
		};
	}

	/// <summary>
	/// Matching is exact and case-sensitive; only "cell" and "value" pick their own members, while
	/// "prompt", null and any other string all give Prompt.
	/// </summary>
	internal static ConnectionParameterType ParseConnectionParameterType(string value)
	{
		if (!(value == "cell"))
		{
			if (value == "prompt")
			{
				return ConnectionParameterType.Prompt;
			}
			if (value == "value")
			{
				return ConnectionParameterType.Value;
			}
			return ConnectionParameterType.Prompt;
		}
		return ConnectionParameterType.Cell;
	}

	/// <summary>
	/// Unlisted values write as "prompt", matching the parser's fallback.
	/// </summary>
	internal static string FormatConnectionParameterType(ConnectionParameterType type)
	{
		switch (type)
		{
		case ConnectionParameterType.Cell:
			return "cell";
		case ConnectionParameterType.Prompt:
			return "prompt";
		case ConnectionParameterType.Value:
			return "value";
		default:
			return "prompt";
		}
	}

	/// <summary>
	/// "all" and "rtf" are the only strings with members of their own; null, "RTF" or any other
	/// string reaches the final return and gives None.
	/// </summary>
	internal static HtmlFormatHandlingType ParseHtmlFormatHandling(string value)
	{
		if (!(value == "all"))
		{
			if (value == "rtf")
			{
				return HtmlFormatHandlingType.Rtf;
			}
		}
		else
		{
			return HtmlFormatHandlingType.All;
		}
		return HtmlFormatHandlingType.None;
	}

	/// <summary>
	/// Anything other than All or Rtf, None included, writes as "none", which the parser reads back
	/// as None.
	/// </summary>
	internal static string FormatHtmlFormatHandling(HtmlFormatHandlingType type)
	{
		return type switch
		{
			HtmlFormatHandlingType.All => "all", 
			HtmlFormatHandlingType.Rtf => "rtf", 
			_ => "none", 
		};
	}
}
