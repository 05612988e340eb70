/*
 * Reads an algorithm record from an ASN element, and defines a stack operator that pops a value
 * and pushes e raised to it.
 */
using System;

internal sealed class AlgorithmInfo : AsnElement
{
	internal readonly int version;

	internal readonly string algorithmId;

	internal readonly TaggedOperand parameters;

	internal readonly byte[] content;

	internal AlgorithmInfo(AsnElement element)
		: base(element)
	{
		// Version is the first content byte of child 0.
		version = element[0].EncodeContent()[0];
		AsnElement algorithm = element[1];
		algorithmId = algorithm[0].DecodeObjectIdentifier();
		parameters = new TaggedOperand(algorithm[1]);
		content = algorithm[2].EncodeContent();
	}
}
internal sealed class ExpOperator : ValidatedArgumentBase
{
	public override void Execute(OperandStack stack)
	{
		stack.Push((StackValue)Math.Exp((double)stack.Pop()));
	}
}
