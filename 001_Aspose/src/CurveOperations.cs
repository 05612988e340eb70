/*
 * Runs coefficient arithmetic on BitPackerBase values created by the shared BitPackerContext,
 * whose betq arrays hold ushort coefficients that wrap modulo 65536. ComputeSignature derives two
 * values from a seed through CurveHelper and packs three results into one buffer, at offsets 0,
 * bprj and 2·bprj. Accumulate combines two values with packed data. ComputeWithFlags works an
 * input against a key and returns the output together with a flag. Each private check reduces its
 * test to 0 or 1, and ComputeWithFlags ORs them, so the flag is 1 if any check fires.
 */
using System;

internal sealed class CurveOperations
{
	private readonly BitPackerContext context;

	private readonly CurveHelper helper;

	internal CurveOperations(BitPackerContext context)
	{
		this.context = context;
		helper = new CurveHelper(context);
	}

	internal BytePair ComputeSignature(byte[] seed)
	{
		int index;
		byte[] output = new byte[context.bprm()];
		int count = context.bpra();
		BitPackerBase transformed = context.ablh();
		BitPackerBase inverse = context.ablh();
		BitPackerBase product = context.ablh();
		ReductionResult reduction = helper.bhek(seed);
		BitPackerBase first = reduction.sks();
		BitPackerBase second = reduction.skt();
		transformed.acei(first);
		first.bets(output, 0);
		transformed.bets(output, context.bprj());
		first.betu();
		second.betu();
		if (context is DoubledSizeBase)
		{
			// Walking downward means second.betq[index - 1] still holds its original value when it
			// is read, so each slot becomes 3·(previous − own). For example, {2, 5, 1} becomes
			// {65530, 65527, 12} once each result is cast to ushort.
			index = count - 1;
			while (index > 0)
			{
				second.betq[index] = (ushort)(3 * (second.betq[index - 1] - second.betq[index]));
				index--;
			}
			second.betq[0] = (ushort)(-(3 * second.betq[0]));
		}
		else
		{
			index = 0;
			while (index < count)
			{
				second.betq[index] = (ushort)(3 * second.betq[index]);
				index++;
			}
		}
		transformed.bets(second, first);
		inverse.aceh(transformed);
		product.bets(inverse, first);
		transformed.bett(product, first);
		// The packed bytes fill whatever follows the first two bprj-sized sections of output.
		byte[] packed = transformed.acef(output.Length - 2 * context.bprj());
		Array.Copy(packed, 0, output, 2 * context.bprj(), packed.Length);
		product.bets(inverse, second);
		transformed.bets(product, second);
		return new BytePair(transformed.bett(context.bprl()), output);
	}

	internal byte[] Accumulate(BitPackerBase first, BitPackerBase second, byte[] data)
	{
		BitPackerBase unpacked = context.ablh();
		BitPackerBase result = context.ablh();
		unpacked.bett(data);
		result.bets(first, unpacked);
		unpacked.acef(second);
		// Adds coefficient by coefficient; ushort += wraps on overflow.
		for (int i = 0; i < context.bpra(); i++)
		{
			result.betq[i] += unpacked.betq[i];
		}
		return result.bett(context.bprq());
	}

	internal BufferSegment ComputeWithFlags(byte[] input, byte[] key)
	{
		byte[] output = new byte[context.bprk()];
		BitPackerBase value = context.ablh();
		BitPackerBase keyPart = context.ablh();
		BitPackerBase temp = context.ablh();
		BitPackerBase result = context.ablh();
		value.bett(input);
		keyPart.betu(key);
		keyPart.betu();
		temp.bets(value, keyPart);
		keyPart.bett(temp);
		temp.betu(ArrayCopier.acrq(key, context.bprj(), key.Length));
		result.betu(keyPart, temp);
		result.bets(output, context.bprj());
		int flags = 0;
		flags |= CheckTopBits(input);
		// Parity is only checked when the context is a SizedBlock.
		if (context is SizedBlock)
		{
			flags |= CheckParity((ElevenBitPacker)(object)result);
		}
		keyPart.acef(result);
		for (int i = 0; i < context.bpra(); i++)
		{
			value.betq[i] = (ushort)(value.betq[i] - keyPart.betq[i]);
		}
		temp.acef(ArrayCopier.acrq(key, 2 * context.bprj(), key.Length));
		result.bett(value, temp);
		flags |= CheckRange(result);
		result.betv();
		result.bets(output, 0);
		return new BufferSegment(output, flags);
	}

	/// <summary>
	/// Sets the flag when the last byte has any bit set above the used ones. With 7 &amp;
	/// (bprb·bpri) = 3 the mask keeps bits 5 to 7, so byte 0x20 gives 1 and 0x07 gives 0; with 0
	/// the mask is 0xFF00 and the result is always 0.
	/// </summary>
	private int CheckTopBits(byte[] data)
	{
		ushort value = data[context.bprq() - 1];
		value &= (ushort)(255 << 8 - (7 & context.bprb() * context.bpri()));
		// ~value + 1 equals −value, which is negative for any nonzero byte, so shifting right by
		// 15 and keeping bit 0 yields 1 exactly when value ≠ 0.
		return 1 & ~value + 1 >> 15;
	}

	/// <summary>
	/// Returns 1 if the last coefficient is nonzero, or if, for any other coefficient c, (c+1)
	/// &amp; (bprf−4) or (c+2) &amp; 4 is nonzero; for example, c = 2 alone sets the flag through
	/// (c+2) &amp; 4.
	/// </summary>
	private int CheckRange(BitPackerBase values)
	{
		int flags = 0;
		for (int i = 0; i < context.bpra() - 1; i++)
		{
			ushort coefficient = values.betq[i];
			flags |= coefficient + 1 & context.bprf() - 4;
			flags |= coefficient + 2 & 4;
		}
		flags |= values.betq[context.bpra() - 1];
		return 1 & ~flags + 1 >> 31;
	}

	/// <summary>
	/// lowSum counts coefficients with bit 0 set, and highSum adds 2 for each coefficient with bit
	/// 1 set. The result is 1 unless both counts match and highSum equals GetBlockCount.
	/// </summary>
	private int CheckParity(ElevenBitPacker values)
	{
		int flags = 0;
		ushort lowSum = 0;
		ushort highSum = 0;
		for (int i = 0; i < context.bpra() - 1; i++)
		{
			lowSum += (ushort)(values.betq[i] & 1);
			highSum += (ushort)(values.betq[i] & 2);
		}
		flags |= lowSum ^ highSum >> 1;
		flags |= highSum ^ ((SizedBlock)(object)context).GetBlockCount();
		return 1 & ~flags + 1 >> 31;
	}
}
