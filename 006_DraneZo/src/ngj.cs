/*
 * Gathers small helpers: a resolver that turns a parsed record into a bool, a model that only
 * stores a name and an element, and byte and encoding utilities. BoolSourceResolver walks each
 * node of the parser's record, sets a flag from node kinds 16 and 59, and checks that the walk
 * ended at the expected position.
 */
using System.IO;
using System.Text;

internal sealed class BoolSourceResolver : SourceResolver<bool> {
	public override ValueHolder25<bool> CreateBuilder(DocumentSession2 session) {
		return new BoolState2(session);
	}
	public override bool Resolve(DocumentSession2 session, GrammarParser2 parser) {
		WrapperNode2 record = parser.GetTotalRecord();
		if(record == null) {
			ThrowHelper.ThrowError12();
		}
		BoolState2 state = (BoolState2)CreateBuilder(session);
		NodeResolver resolver = NodeResolver.Create(record);
		do {
			// Each visited node must report kind 16 or 59, which set the flag false or true; any
			// other kind goes to ThrowHelper.ThrowError12.
			int kind = resolver.__n53a3df958be80e7decce572c().ChildCount();
			if(kind == 16) {
				state.SetFlag(false);
			}
			else if(kind == 59) {
				state.SetFlag(true);
			}
			else {
				ThrowHelper.ThrowError12();
			}
		} while(resolver.__n9a7ea0a680829a5faff69b27());
		// The last resolved end must sit one before the parser's end position; otherwise the same
		// error helper is called.
		if(resolver.__n53a3df958be80e7decce572c().ResolvedEnd() != parser.__n12f4596d88eabd044fc68750().__naeccd41de2c455a41ee2d52d() - 1) {
			ThrowHelper.ThrowError12();
		}
		return state.GetValue();
	}
}
internal sealed class NamedModel : ModelBase {
	public NamedModel(string name, ReportElement element) {
		eqwd = name;
		target = element;
	}
	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}
	public override void __nb8defe3c7382b964bf469f5e() {
	}
}
internal sealed class BitOps {
	public static int ShiftRight(int value, int count) {
		// The >>> operator shifts in zeros, so -8 >>> 1 gives 2147483644; the count is taken
		// modulo 32.
		return value >>> count;
	}
	public static int ReadBytes(TextReader reader, byte[] buffer, int offset, int count) {
		if(buffer.Length == 0) {
			return 0;
		}
		char[] chars = new char[buffer.Length];
		// Chars are read into a scratch array at the same offset, a zero-length read is reported
		// as -1 for end of input, and the cast to byte narrows each char.
		int read = reader.Read(chars, offset, count);
		if(read == 0) {
			return -1;
		}
		for(int i = offset; i < offset + read; i++) {
			buffer[i] = (byte)chars[i];
		}
		return read;
	}
	internal static byte[] ToUtf8Bytes(string text) {
		return Encoding.UTF8.GetBytes(text);
	}
	internal static char[] FromUtf8Chars(byte[] bytes) {
		return Encoding.UTF8.GetChars(bytes);
	}
}
