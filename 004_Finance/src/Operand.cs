	/// <summary>
	/// Each static factory picks one ConditionKind and passes it with the file name to the base
	/// constructor, then fills only the fields that kind uses: an index, a source FileEntry, or an
	/// offset and length taken from the two long arguments. The name-based and text-based kinds
	/// carry only the file name and kind.
	/// </summary>
	internal sealed class Operand : NotificationArgs
	{
		internal Operand()
		{

		}

		private Operand(string filename, ConditionKind type) : base(filename, type)
		{
		}

		internal static Operand ForInt(string filename, int excelPositionIndex)
		{
			Operand el = new Operand(filename, ConditionKind.PRESENTATIONELEMENT);
			el.SetIndex(excelPositionIndex);
			return el;
		}

		internal static Operand ForIntAndItem(string filename, FileEntry pseudoSchemaAddr, int excelPositionIndex)
		{
			Operand el = new Operand(filename, ConditionKind.PRESENTATIONARRIERELEMENT);
			el.SetIndex(excelPositionIndex);
			el.SetSource(pseudoSchemaAddr);
			return el;

		}

		internal static Operand ForName(string xbrliFile)
		{
			Operand el = new Operand(xbrliFile, ConditionKind.CONTEXTELEMENT);
			return el;
		}

		internal static Operand ForRange(string xbrliFile, FileEntry pseudoSchemaAddr, long startRo, long startCol)
		{
			Operand el = new Operand(xbrliFile, ConditionKind.CONTEXTARRIERELEMENT);
			el.SetSource(pseudoSchemaAddr);
			el.SetOffset(startRo);
			el.SetLength(startCol);
			return el;
		}

		internal static Operand ForText(string xbrliArrierFile)
		{
			Operand el = new Operand(xbrliArrierFile, ConditionKind.UNITELEMENT);
			return el;
		}
	}
