/// <summary>
/// Exposes one static error entry with code 1000 and a table-looked-up message.
/// </summary>
internal sealed class ErrorCodes
	{
		public static zza Code1000 = new zza(1000u, StringTable2.GetString2(2122156343));
	}
