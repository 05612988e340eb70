/*
 * An Operand2 carrying one int: GetValue boxes it whatever asText says, GetErrorCode returns it as
 * well, and CopyFrom and IsSameAs read the other operand's value through its GetErrorCode.
 */
namespace Aspose.Cells
{
	internal sealed class IntegerValue : Operand2
	{
		internal IntegerValue(int value)
		{
			this.value = value;
		}

		internal override object GetValue(bool asText)
		{
			return this.value;
		}

		internal override ValueKind7 GetKind()
		{
			return ValueKind7.Integer;
		}

		internal override int GetErrorCode()
		{
			return this.value;
		}

		internal override void CopyFrom(Operand2 other)
		{
			base.CopyFrom(other);
			this.value = other.GetErrorCode();
		}

		internal override bool IsSameAs(Operand2 other)
		{
			return base.IsSameAs(other) && this.value == other.GetErrorCode();
		}

		internal int value;
	}
}
