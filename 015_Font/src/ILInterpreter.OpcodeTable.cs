using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;

internal sealed partial class ILInterpreter
{
	/// <summary>
	/// Takes one stack entry from byn, narrows it to a 32-bit integer according to its kind code
	/// from csp, and hands the result to cao as a new Int32Value. checkOverflow chooses between
	/// throwing OverflowException on out-of-range values and silently truncating them.
	/// </summary>
	private void EmitConvertedValue(bool checkOverflow)
	{
		StackEntry ev = byn();
		int integer;
		switch (ev.csp())
		{
		case 2:
			// Convert.ToUInt64 runs before the checked or unchecked cast, so a negative boxed
			// value throws OverflowException whatever checkOverflow says. With checks on,
			// 3000000000 throws; without them it wraps to -1294967296, and 4294967295 becomes -1.
			integer = (checkOverflow ? checked((int)Convert.ToUInt64(((BoxedValue)ev).csk())) : unchecked((int)Convert.ToUInt64(((BoxedValue)ev).csk())));
			break;
		case 7:
			// The value is already 32-bit, so it is copied as is and checkOverflow has no effect.
			integer = ((Int32Value)ev).bgz();
			break;
		case 22:
			// Unchecked keeps only the low 32 bits, so 0x100000005 becomes 5. Checked throws
			// OverflowException for anything outside int.MinValue..int.MaxValue.
			integer = (checkOverflow ? checked((int)((Int64Value)ev).cod()) : unchecked((int)((Int64Value)ev).cod()));
			break;
		case 8:
			// The cast truncates toward zero, so 3.9 gives 3 and -3.9 gives -3. With checks on,
			// NaN, infinities and values outside the int range throw OverflowException; without
			// checks, C# leaves the result for such values unspecified.
			integer = (checkOverflow ? checked((int)((DoubleValue)ev).avs()) : unchecked((int)((DoubleValue)ev).avs()));
			break;
		case 15:
			// With 4-byte pointers the IntPtr fits an int and is cast directly, ignoring
			// checkOverflow. With 8-byte pointers it goes through long: checked throws above
			// int.MaxValue, while unchecked keeps the low 32 bits.
			integer = ((IntPtr.Size != 4) ? ((!checkOverflow) ? unchecked((int)(long)((PointerValue)ev).GetPointer()) : checked((int)(long)((PointerValue)ev).GetPointer())) : ((int)((PointerValue)ev).GetPointer()));
			break;
		default:
			// Any kind code other than 2, 7, 8, 15 or 22 cannot be converted and fails here,
			// before anything is passed to cao.
			throw new InvalidOperationException();
		}
		// The result is always boxed as a new Int32Value, whatever the source kind was.
		Int32Value value = new Int32Value();
		value.bha(integer);
		cao(value);
	}

	/// <summary>
	/// The first byn result is the right-hand side and the second is the left-hand side. Swapping
	/// them would reverse the comparison. The token changes only when the left value is not less
	/// than the right one.
	/// </summary>
	private static void StoreIfDifferent(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry ev = interpreter.byn();
		if (!IsLessThan(interpreter.byn(), ev))
		{
			// operand must be a BranchOffset, or the cast throws InvalidCastException before the
			// token is stored.
			uint num = ((BranchOffset)operand).coj();
			interpreter.SetLastToken(num);
		}
	}

	/// <summary>
	/// DebuggerNonUserCode makes the debugger step over this method instead of into it.
	/// </summary>
	[DebuggerNonUserCode]
	private MethodBase ResolveMethod(int token)
	{
		// The signature is read from the same token before resolution, because byc needs both.
		global::MethodKey obj = ReadTypeSignature(token);
		MethodBase methodBase = byc(token, obj);
		// bwl sees the resolved method before it is returned, so every caller gets a method that
		// has already been through bwl.
		bwl(methodBase);
		return methodBase;
	}

	/// <summary>
	/// The operand is ignored. The method comes from the top stack entry, which must be a
	/// MethodSource or the cast throws InvalidCastException.
	/// </summary>
	private static void EmitMethodCall(ILInterpreter interpreter, StackEntry operand)
	{
		MethodBase methodBase = ((MethodSource)interpreter.byn()).ayu();
		interpreter.InvokeMethod(methodBase, false);
	}

	/// <summary>
	/// The operand is ignored, and the handler always passes the fixed value 2 to cdo.
	/// </summary>
	private static void EmitDefault(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.cdo(2);
	}

	/// <summary>
	/// Picks the shortest load-constant encoding. -1 through 8 have one-byte opcodes with no
	/// operand. For example, 5 emits ldc.i4.5, 100 emits ldc.i4.s 100, and 200 emits ldc.i4 200.
	/// </summary>
	private static void EmitLoadInt32(ILGenerator generator, int value)
	{
		switch (value)
		{
		case -1:
			generator.Emit(OpCodes.Ldc_I4_M1);
			return;
		case 0:
			generator.Emit(OpCodes.Ldc_I4_0);
			return;
		case 1:
			generator.Emit(OpCodes.Ldc_I4_1);
			return;
		case 2:
			generator.Emit(OpCodes.Ldc_I4_2);
			return;
		case 3:
			generator.Emit(OpCodes.Ldc_I4_3);
			return;
		case 4:
			generator.Emit(OpCodes.Ldc_I4_4);
			return;
		case 5:
			generator.Emit(OpCodes.Ldc_I4_5);
			return;
		case 6:
			generator.Emit(OpCodes.Ldc_I4_6);
			return;
		case 7:
			generator.Emit(OpCodes.Ldc_I4_7);
			return;
		case 8:
			generator.Emit(OpCodes.Ldc_I4_8);
			return;
		}
		// This covers -128..127, the range of a signed byte, so the (sbyte) cast below cannot lose
		// bits. 9 and -2 reach this point because the switch does not cover them.
		if (value > -129 && value < 128)
		{
			generator.Emit(OpCodes.Ldc_I4_S, (sbyte)value);
		}
		else
		{
			// Any other value needs the full four-byte operand form.
			generator.Emit(OpCodes.Ldc_I4, value);
		}
	}

	/// <summary>
	/// operand must be a TokenOperand, or the cast throws InvalidCastException. Its bjd value is
	/// what StoreLocal receives.
	/// </summary>
	private static void EmitOperandReference(ILInterpreter interpreter, StackEntry operand)
	{
		TokenOperand tokenOperand = (TokenOperand)operand;
		interpreter.StoreLocal(tokenOperand.bjd());
	}

	/// <summary>
	/// The operand is ignored, and the handler always passes NativeIntType to bwq.
	/// </summary>
	private static void EmitTypeToken(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.bwq(NativeIntType);
	}

	/// <summary>
	/// Builds a new map from each opcode's cjl key to its handler on every call, with capacity
	/// preset to 256 to avoid rehashing. Dictionary.Add throws ArgumentException on a repeated key,
	/// so every cjl value added here must be distinct, or the whole build fails. Insertion order
	/// does not affect lookups.
	/// </summary>
	private static Dictionary<int, OpcodeHandler> BuildOpcodeTable(OpcodeSet opcodes)
	{
		Dictionary<int, OpcodeHandler> dictionary = new Dictionary<int, OpcodeHandler>(256);
		OpcodeRef id = opcodes.bjw;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjw, ccu));
		id = opcodes.bjo;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjo, cdf));
		id = opcodes.brg;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brg, SetLastType));
		id = opcodes.bqx;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqx, bzx));
		id = opcodes.bpq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpq, ExecuteChw));
		id = opcodes.bmk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmk, LoadValueAsType));
		id = opcodes.blh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blh, cga));
		id = opcodes.bly;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bly, cab));
		id = opcodes.bmi;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmi, bxw));
		id = opcodes.bqu;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqu, byk));
		id = opcodes.bml;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bml, cia));
		id = opcodes.bnw;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnw, bym));
		id = opcodes.bpe;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpe, EmitDefault));
		id = opcodes.boi;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boi, cgn));
		id = opcodes.bkn;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkn, cad));
		id = opcodes.bnq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnq, cfc));
		id = opcodes.bmx;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmx, byh));
		id = opcodes.bkz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkz, CompareEqualValues));
		id = opcodes.bkf;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkf, cam));
		id = opcodes.brd;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brd, cfh));
		id = opcodes.bpi;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpi, bwj));
		id = opcodes.blm;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blm, PushNativeIntType));
		id = opcodes.boj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boj, bwi));
		id = opcodes.bqg;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqg, cfp));
		id = opcodes.bnb;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnb, cho));
		id = opcodes.bjx;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjx, bzc));
		id = opcodes.bqc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqc, ceq));
		id = opcodes.bjv;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjv, LeaveScope));
		id = opcodes.bqv;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqv, LoadArrayElement));
		id = opcodes.bqj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqj, cag));
		id = opcodes.bqa;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqa, ConvertToInt16));
		id = opcodes.bkq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkq, ccv));
		id = opcodes.blw;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blw, cct));
		id = opcodes.bqf;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqf, bwb));
		id = opcodes.bmc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmc, cex));
		id = opcodes.bnc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnc, cew));
		id = opcodes.bpg;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpg, cai));
		id = opcodes.bqb;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqb, cef));
		id = opcodes.brf;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brf, cde));
		id = opcodes.bri;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bri, CloseScope));
		id = opcodes.bpk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpk, bxn));
		id = opcodes.blk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blk, byp));
		id = opcodes.blf;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blf, cau));
		id = opcodes.bno;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bno, cen));
		id = opcodes.boh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boh, BranchIfNotEqual));
		id = opcodes.bpj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpj, bwo));
		id = opcodes.brl;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brl, cgk));
		id = opcodes.bmb;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmb, ExecuteCdr));
		id = opcodes.bmz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmz, byq));
		id = opcodes.bjn;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjn, cdw));
		id = opcodes.blg;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blg, bwx));
		id = opcodes.bkt;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkt, byl));
		id = opcodes.bpz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpz, cdh));
		id = opcodes.bof;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bof, can));
		id = opcodes.bpx;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpx, BranchIfEqual));
		id = opcodes.bqp;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqp, CloseBlock));
		id = opcodes.bpw;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpw, ConvertToUInt16));
		id = opcodes.bki;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bki, bww));
		id = opcodes.bkx;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkx, bys));
		id = opcodes.bps;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bps, cfw));
		id = opcodes.bnd;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnd, ceu));
		id = opcodes.blp;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blp, bzd));
		id = opcodes.bnf;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnf, cae));
		id = opcodes.bkj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkj, bxq));
		id = opcodes.bpy;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpy, cdc));
		id = opcodes.bpn;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpn, caj));
		id = opcodes.bns;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bns, BranchIfFalse));
		id = opcodes.bmh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmh, bzm));
		id = opcodes.bmt;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmt, chk));
		id = opcodes.bmm;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmm, cep));
		id = opcodes.boe;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boe, SetUnsafeFlag));
		id = opcodes.bll;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bll, EnableOverflowChecks));
		id = opcodes.bjs;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjs, cem));
		id = opcodes.bnz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnz, byt));
		id = opcodes.bkk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkk, bzu));
		id = opcodes.bmn;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmn, ccx));
		id = opcodes.bmo;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmo, caa));
		id = opcodes.boy;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boy, cfb));
		id = opcodes.bph;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bph, byw));
		id = opcodes.bka;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bka, cdx));
		id = opcodes.boo;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boo, bxe));
		id = opcodes.bnj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnj, PushTypeByIndex));
		id = opcodes.boa;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boa, cfo));
		id = opcodes.blr;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blr, bxu));
		id = opcodes.bkd;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkd, cdz));
		id = opcodes.bnl;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnl, bxz));
		id = opcodes.bmg;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmg, bxp));
		id = opcodes.bmy;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmy, bxx));
		id = opcodes.bny;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bny, cgh));
		id = opcodes.bju;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bju, bzb));
		id = opcodes.bld;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bld, BranchIfTrue));
		id = opcodes.blt;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blt, ccp));
		id = opcodes.bjm;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjm, ApplyFlagTrue));
		id = opcodes.bkp;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkp, cdq));
		id = opcodes.bqy;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqy, ccr));
		id = opcodes.bjg;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjg, byj));
		id = opcodes.bky;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bky, ThrowUnsupportedSignature));
		id = opcodes.brc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brc, cec));
		id = opcodes.bkb;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkb, bwh));
		id = opcodes.bok;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bok, PushFloat32Type));
		id = opcodes.bni;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bni, CreateArray));
		id = opcodes.bjk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjk, ConvertToSByteUnchecked));
		id = opcodes.blq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blq, ClearMarker));
		id = opcodes.blc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blc, bzh));
		id = opcodes.bkm;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkm, ApplyOperator));
		id = opcodes.bme;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bme, caf));
		id = opcodes.blv;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blv, EmitMethodCall));
		id = opcodes.bmf;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmf, chs));
		id = opcodes.bpo;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpo, cdy));
		id = opcodes.brh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brh, cdj));
		id = opcodes.boq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boq, bze));
		id = opcodes.bra;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bra, ccy));
		id = opcodes.boz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boz, cgo));
		id = opcodes.bol;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bol, InvokeNoArgs));
		id = opcodes.bpp;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpp, cdv));
		id = opcodes.blo;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blo, cas));
		id = opcodes.bqn;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqn, ccw));
		id = opcodes.bms;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bms, cfq));
		id = opcodes.bnu;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnu, cgc));
		id = opcodes.bqr;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqr, EmitOperandReference));
		id = opcodes.bjt;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjt, bzj));
		id = opcodes.bre;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bre, bxi));
		id = opcodes.bku;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bku, cfr));
		id = opcodes.bow;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bow, PushCopy));
		id = opcodes.bmq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmq, bxf));
		id = opcodes.bqd;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqd, EnterMethodBody));
		id = opcodes.bjr;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjr, cfm));
		id = opcodes.bla;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bla, bxv));
		id = opcodes.bom;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bom, PushDoubleValue));
		id = opcodes.bjy;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjy, bwn));
		id = opcodes.bji;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bji, chy));
		id = opcodes.bko;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bko, bzp));
		id = opcodes.blx;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blx, bxg));
		id = opcodes.bmj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmj, byo));
		id = opcodes.brj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brj, chv));
		id = opcodes.bne;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bne, cgm));
		id = opcodes.blz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blz, EndFilterBlock));
		id = opcodes.bjh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjh, cgb));
		id = opcodes.bks;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bks, StoreIfDifferent));
		id = opcodes.bpc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpc, cdk));
		id = opcodes.bkc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkc, chx));
		id = opcodes.bqo;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqo, bzq));
		id = opcodes.bqt;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqt, bzw));
		id = opcodes.bql;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bql, ThrowUnsupportedCall));
		id = opcodes.bqz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqz, cgg));
		id = opcodes.bnp;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnp, PushDefaultHandle));
		id = opcodes.bjl;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjl, cdn));
		id = opcodes.bqw;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqw, bws));
		id = opcodes.bor;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bor, ccs));
		id = opcodes.bqi;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqi, LoadToken));
		id = opcodes.brb;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brb, chu));
		id = opcodes.bob;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bob, cei));
		id = opcodes.bjz;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjz, bwt));
		id = opcodes.bqs;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqs, bwu));
		id = opcodes.bli;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bli, BranchIfNotLessThan));
		id = opcodes.bjq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjq, bzs));
		id = opcodes.bng;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bng, ClearStackFlag));
		id = opcodes.bkh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkh, cal));
		id = opcodes.bqk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqk, bza));
		id = opcodes.bmr;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmr, ConvertToNativeInt));
		id = opcodes.bln;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bln, ExecuteBwv));
		id = opcodes.bmp;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmp, cet));
		id = opcodes.brk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brk, bzy));
		id = opcodes.bke;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bke, EmitTypeToken));
		id = opcodes.brn;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brn, che));
		id = opcodes.bkl;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkl, StoreStaticField));
		id = opcodes.bqq;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqq, bzo));
		id = opcodes.blb;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blb, cdm));
		id = opcodes.bmw;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmw, byv));
		id = opcodes.bqe;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqe, chi));
		id = opcodes.bnh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnh, cdl));
		id = opcodes.bpu;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpu, PushDoubleType));
		id = opcodes.ble;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.ble, cfu));
		id = opcodes.bnr;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnr, byf));
		id = opcodes.blj;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.blj, chr));
		id = opcodes.bqh;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bqh, cfe));
		id = opcodes.bpa;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpa, byz));
		id = opcodes.bpl;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpl, cer));
		id = opcodes.bot;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bot, chm));
		id = opcodes.bkv;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkv, bzz));
		id = opcodes.bpf;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpf, caq));
		id = opcodes.bma;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bma, BreakIntoDebugger));
		id = opcodes.bpt;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpt, cac));
		id = opcodes.box;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.box, PushLocalValue));
		id = opcodes.bjp;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bjp, ConvertToFloat32));
		id = opcodes.bpm;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpm, chg));
		id = opcodes.bmu;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmu, bxy));
		id = opcodes.bpd;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpd, cds));
		id = opcodes.bmd;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmd, bxo));
		id = opcodes.bnk;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnk, bxh));
		id = opcodes.boc;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.boc, cda));
		id = opcodes.bkr;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkr, bvc));
		id = opcodes.bnn;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnn, bwf));
		id = opcodes.bnx;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnx, ccq));
		id = opcodes.bon;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bon, bwp));
		id = opcodes.bmv;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bmv, cfj));
		id = opcodes.bod;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bod, ExecuteCce));
		id = opcodes.bos;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bos, cej));
		id = opcodes.bnv;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bnv, cee));
		id = opcodes.bkg;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkg, byy));
		id = opcodes.brm;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.brm, bwr));
		id = opcodes.bkw;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bkw, PushSByteType));
		id = opcodes.bpv;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpv, cdt));
		id = opcodes.bpb;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bpb, cge));
		id = opcodes.bou;
		dictionary.Add(id.cjl(), new OpcodeHandler(opcodes.bou, bwd));
		return dictionary;
	}

	/// <summary>
	/// Records the token in btn. StoreIfDifferent uses it to record the branch offset when its
	/// condition holds.
	/// </summary>
	private void SetLastToken(uint token)
	{
		btn = token;
	}
}
