/*
 * Writes style data through an IBinaryWriter: operands, operand arrays, string-keyed maps, flags,
 * ints, strings, doubles and ymg values, plus Reset. Some calls also take an INodeBase. GetStyle
 * reads a value back from an IBinaryReader.
 */
using System.Collections.Generic;

internal interface IStyleSetter
{
	void SetStyle(IBinaryWriter writer, OperatorOperand operand, INodeBase node);

	void SetStyles(IBinaryWriter writer, OperatorOperand[] operands, INodeBase node);

	void SetFlag(IBinaryWriter writer, bool value);

	void SetStyleMap(IBinaryWriter writer, Dictionary<string, OperatorOperand> map, INodeBase node);

	void SetInt(IBinaryWriter writer, int value);

	void SetString(IBinaryWriter writer, string value);

	void Reset(IBinaryWriter writer);

	void SetDouble(IBinaryWriter writer, double value);

	void SetValue(IBinaryWriter writer, ymg value, INodeBase node);

	/// <summary>
	/// Returns a nullable OperatorOperand, so the caller must check HasValue before using the
	/// result.
	/// </summary>
	OperatorOperand? GetStyle(IBinaryReader reader);
}
