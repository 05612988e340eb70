/*
 * A labelled int token fixed to one StringTable label and set constructor values.
 */
namespace Aspose.Diagram
{
	internal sealed class LocaleRecord : LabeledIntToken
	{
		public LocaleRecord() : base(1, StringTable.GetString2(-231447556), 1073742025)
		{}
	}
}
