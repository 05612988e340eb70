/*
 * Gathers exception creation so that a call site can fail with one call. The numbered ThrowErrorN
 * methods pass a fixed code, or none for 26 to 35, together with two StringTable2 strings, to
 * ThrowCoded or ThrowCodedWithInner. ThrowCoded<T> and ThrowCodedWithInner<T> throw the djf that
 * CreateCoded and CreateCodedWithInner build from a code, a source and a message. The CreateErrorN
 * variants return that djf without throwing it. The ThrowFormattedN helpers format a message and
 * throw one of several other exception types.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

internal static partial class ThrowHelper
{
    /// <summary>
    /// The T return type lets a call stand where a value is needed, as in return
    /// ThrowArgument&lt;int&gt;(message); the method never returns.
    /// </summary>
    public static T ThrowArgument<T>(string message)
    {
        throw new ArgumentException(message);
    }
    public static void ThrowArgument(string message)
    {
        throw new ArgumentException(message);
    }
    /// <summary>
    /// The arguments follow ArgumentException's order: message first, then the parameter name.
    /// </summary>
    public static void ThrowArgumentPair(string message, string paramName)
    {
        throw new ArgumentException(message, paramName);
    }
	/// <summary>
	/// Each parameterless numbered helper fixes one code and one pair of StringTable2 strings, so a
	/// given code always carries the same source and message.
	/// </summary>
	public static void ThrowError52()
	{
		ThrowCoded ((ushort)52, StringTable2.ezih(936413777), StringTable2.ezih(936496364));
	}
	public static void ThrowError1()
	{
		ThrowCoded ((ushort)1, StringTable2.ezih(936496293), StringTable2.ezih(936496200));
	}
	public static void ThrowError2()
	{
		ThrowCoded ((ushort)2, StringTable2.ezih(936496240), StringTable2.ezih(936496159));
	}
	public static void ThrowError3()
	{
		ThrowCoded ((ushort)3, StringTable2.ezih(936496618), StringTable2.ezih(936496630));
	}
	public static void ThrowError4()
	{
		ThrowCoded ((ushort)4, StringTable2.ezih(936496574), StringTable2.ezih(936496453));
	}
	public static void ThrowError5()
	{
		ThrowCoded ((ushort)5, StringTable2.ezih(936496499), StringTable2.ezih(936496415));
	}
	public static void ThrowError6()
	{
		ThrowCoded ((ushort)6, StringTable2.ezih(936496841), StringTable2.ezih(936496848));
	}
	public static void ThrowError7()
	{
		ThrowCoded ((ushort)7, StringTable2.ezih(936496801), StringTable2.ezih(936496704));
	}
	public static void ThrowError8()
	{
		ThrowCoded ((ushort)8, StringTable2.ezih(936496762), StringTable2.ezih(936496654));
	}
	public static T ThrowError9<T>()
	{
		ThrowCoded ((ushort)9, StringTable2.ezih(936496678), StringTable2.ezih(936497102));
		// Gives the generic form a value to return so that it compiles; the call above is the same
		// one ThrowError9 makes.
		return default (T);
	}
	public static void ThrowError9()
	{
		ThrowCoded ((ushort)9, StringTable2.ezih(936496678), StringTable2.ezih(936497102));
	}
	public static void ThrowError10()
	{
		ThrowCoded ((ushort)10, StringTable2.ezih(936497120), StringTable2.ezih(936497038));
	}
	/// <summary>
	/// Uses the same code 11 and source as the parameterless form, but the caller's format and args
	/// supply the message; args is a plain array, not params.
	/// </summary>
	public static void ThrowError11(string format, object[] args)
	{
		ThrowCoded ((ushort)11, StringTable2.ezih(936497071), format, args);
	}
	public static void ThrowError11()
	{
		ThrowCoded ((ushort)11, StringTable2.ezih(936497071), StringTable2.ezih(936497079));
	}
	/// <summary>
	/// Returns the djf instead of throwing it, with the same code and strings as ThrowError12, so
	/// the caller can throw it or pass it on.
	/// </summary>
	public static djf CreateError12()
	{
		return CreateCoded ((ushort)12, StringTable2.ezih(936497006), StringTable2.ezih(936497020));
	}
	public static void ThrowError12()
	{
		ThrowCoded ((ushort)12, StringTable2.ezih(936497006), StringTable2.ezih(936497020));
	}
	public static void ThrowError13()
	{
		ThrowCoded ((ushort)13, StringTable2.ezih(936496935), StringTable2.ezih(936489152));
	}
	public static void ThrowError14()
	{
		ThrowCoded ((ushort)14, StringTable2.ezih(936489206), StringTable2.ezih(936489113));
	}
	public static void ThrowError15()
	{
		ThrowCoded ((ushort)15, StringTable2.ezih(936489031), StringTable2.ezih(936489070));
	}
	public static void ThrowError16()
	{
		ThrowCoded ((ushort)16, StringTable2.ezih(936489362), StringTable2.ezih(936489380));
	}
	public static void ThrowError17()
	{
		ThrowCoded ((ushort)17, StringTable2.ezih(936489576), StringTable2.ezih(936489584));
	}
	public static void ThrowError18()
	{
		ThrowCoded ((ushort)18, StringTable2.ezih(936489519), StringTable2.ezih(936489523));
	}
	public static void ThrowError19(string format, object[] args)
	{
		ThrowCoded ((ushort)19, StringTable2.ezih(936489938), format, args);
	}
	public static void ThrowError19()
	{
		ThrowCoded ((ushort)19, StringTable2.ezih(936489938), StringTable2.ezih(936489959));
	}
	public static djf CreateError19()
	{
		return CreateCoded ((ushort)19, StringTable2.ezih(936489938), StringTable2.ezih(936489959));
	}
	/// <summary>
	/// The message comes from format and args, as in the two-argument ThrowError19.
	/// </summary>
	public static djf CreateError19(string format, object[] args)
	{
		return CreateCoded ((ushort)19, StringTable2.ezih(936489938), format, args);
	}
	public static void ThrowError20()
	{
		ThrowCoded ((ushort)20, StringTable2.ezih(936489863), StringTable2.ezih(936489878));
	}
	public static void ThrowError21()
	{
		ThrowCoded ((ushort)21, StringTable2.ezih(936489909), StringTable2.ezih(936489822));
	}
	public static void ThrowError22()
	{
		ThrowCoded ((ushort)22, StringTable2.ezih(936489742), StringTable2.ezih(936489749));
	}
	public static void ThrowError23()
	{
		ThrowCoded ((ushort)23, StringTable2.ezih(936490185), StringTable2.ezih(936490206));
	}
	public static void ThrowError24()
	{
		ThrowCoded ((ushort)24, StringTable2.ezih(936490239), StringTable2.ezih(936490116));
	}
	public static void ThrowError25()
	{
		ThrowCoded ((ushort)25, StringTable2.ezih(936490094), StringTable2.ezih(936490097));
	}
	/// <summary>
	/// ThrowError26 through ThrowError35 pass only source and message strings, with no numeric
	/// code.
	/// </summary>
	public static void ThrowError26()
	{
		ThrowCoded (StringTable2.ezih(936490004), StringTable2.ezih(936490040));
	}
	public static void ThrowError27()
	{
		ThrowCoded (StringTable2.ezih(936490494), StringTable2.ezih(936490375));
	}
	public static void ThrowError28()
	{
		ThrowCoded (StringTable2.ezih(936462859), StringTable2.ezih(936490426));
	}
	/// <summary>
	/// Uses the same strings as the parameterless ThrowError28, with the causing exception passed
	/// along as inner.
	/// </summary>
	public static void ThrowError28(Exception inner)
	{
		ThrowCodedWithInner (StringTable2.ezih(936462859), StringTable2.ezih(936490426), inner);
	}
	/// <summary>
	/// Builds the ThrowError28 strings with code 0 and inner, and returns the result instead of
	/// throwing it.
	/// </summary>
	public static djf CreateError0(Exception inner)
	{
		return CreateCodedWithInner (0, StringTable2.ezih(936462859), StringTable2.ezih(936490426), inner);
	}
	public static void ThrowError29()
	{
		ThrowCoded (StringTable2.ezih(936490249), StringTable2.ezih(936490259));
	}
	public static void ThrowError30()
	{
		ThrowCoded (StringTable2.ezih(936490744), StringTable2.ezih(936490632));
	}
	public static void ThrowError31()
	{
		ThrowCoded (StringTable2.ezih(936490669), StringTable2.ezih(936490574));
	}
	public static void ThrowError32()
	{
		ThrowCoded (StringTable2.ezih(936490528), StringTable2.ezih(936490548));
	}
	public static void ThrowError33()
	{
		ThrowCoded (StringTable2.ezih(936490892), StringTable2.ezih(936490897));
	}
	public static void ThrowError34()
	{
		ThrowCoded (StringTable2.ezih(936490867), StringTable2.ezih(936490758));
	}
	public static void ThrowError35()
	{
		ThrowCoded (StringTable2.ezih(936491201), StringTable2.ezih(936491243));
	}
	public static void ThrowError51()
	{
		ThrowCoded ((ushort)51, StringTable2.ezih(936491107), StringTable2.ezih(936491022));
	}
	/// <summary>
	/// The body always throws, so the T return exists only so that callers can use the call inside
	/// expressions.
	/// </summary>
	public static T ThrowCoded<T>(ushort code, string source, string format, params object[] args)
	{
        throw CreateCoded(code, source, format, args);
	}
	public static T ThrowCodedWithInner<T>(ushort code, string source, string message, Exception inner)
	{
		throw CreateCodedWithInner (code, source, message, inner);
	}
	/// <summary>
	/// For example, format "{0} of {1}" with args 3 and 5 gives the message "3 of 5"; a placeholder
	/// index beyond args makes string.Format throw FormatException before any djf exists.
	/// </summary>
	public static djf CreateCoded(ushort code, string source, string format, params object[] args)
	{
		return new djf (code, source, string.Format (format, args));
	}
	/// <summary>
	/// The message is used as given, so braces in it need no escaping, unlike on the formatted
	/// path.
	/// </summary>
	public static djf CreateCodedWithInner(ushort code, string source, string message, Exception inner)
	{
		return new djf (code, source, message, inner);
	}
	/// <summary>
	/// ThrowFormatted1 through ThrowFormatted5 differ only in the exception type they build from
	/// the formatted message.
	/// </summary>
	public static void ThrowFormatted1(string format, params object[] args)
	{
		throw new baf (string.Format(format, args));
	}
	public static void ThrowFormatted2(string format, params object[] args)
	{
		throw new tuj (string.Format(format, args));
	}
	public static void ThrowFormatted3(string format, params object[] args)
	{
		throw new bst (string.Format(format, args));
	}
	public static void ThrowEmpty()
	{
		ThrowFormatted4 (string.Empty);
	}
	public static T ThrowFormatted4<T>(string format, params object[] args)
	{
		throw new iei (string.Format(format, args));
	}
	/// <summary>
	/// args is not params here, so callers must pass an array explicitly.
	/// </summary>
	public static void ThrowFormatted5(string format, object[] args)
	{
		throw new jnl (string.Format(format, args));
	}
}
