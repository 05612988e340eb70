/*
 * SetScope stores a context and random source, and it must run before Scope. Scope reads the
 * area's rule and derives bytes from the random source and the rule's seed. It runs those bytes
 * through CurveOperations and returns the pair's first bytes together with aexe resized by bprp.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class EncryptionSession : IScopeHolder
{
	public void SetScope(RecordBase3 record)
	{
		if (record == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301613636));
		}
		// The cast goes through object, so a record that is not a ScopedContext throws
		// InvalidCastException here.
		this.context = (ScopedContext)(object)record;
		this.random = record.bymx();
	}

	public OperandPair Scope()
	{
		TableArea area = this.context.GetInner();
		BitPackerContext rule = area.GetRule();
		byte[] seed = rule.abli();
		byte[] array = RandomSource3.bdvo(this.random, seed);
		CurveOperations curve = new CurveOperations(rule);
		BytePair pair = curve.ComputeSignature(array);
		
		byte[] array2 = pair.First;
		byte[] array3 = ArrayCopier.acro(pair.aexe, rule.bprp());
		
		this.random.alhr(array3, rule.bprm(), rule.bprd());
		
		return new OperandPair(new KeyMaterial(area, array2), new KeyBytesParameter(area, array3));
	}

	private ScopedContext context;

	private RandomSource3 random;
}
