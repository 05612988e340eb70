/*
 * A labeled integer token built only from fixed constructor arguments.
 */
namespace Aspose.Diagram
{
	internal sealed class DefaultRecord8 : LabeledIntToken
	{
		public DefaultRecord8() : base(9, StringTable.GetString2(-231465624), 1073741942)
		{
		}
	}
}
