/// <summary>
/// Class for throwing exception
/// </summary>
internal static class ErrorHelper
{
    /// <summary>
    /// Declared to return T so a call can stand where a value is expected, such as after return or
    /// inside a conditional expression. It never returns, because the body always throws an
    /// ArgumentException carrying the given message.
    /// </summary>
    public static T ThrowArgumentError<T>(string message)
    {
        throw new System.ArgumentException(message);
    }

    /// <summary>
    /// Non-generic form for use as a statement. It passes only the message, so the thrown
    /// ArgumentException has no ParamName.
    /// </summary>
    public static void ThrowArgumentError(string message)
    {
        throw new System.ArgumentException(message);
    }

    /// <summary>
    /// Passes paramName through, so the thrown ArgumentException names the failing parameter, and
    /// its Message includes that name.
    /// </summary>
    public static void ThrowArgumentError(string message, string paramName)
    {
        throw new System.ArgumentException(message, paramName);
    }

    /// <summary>
    /// Each ThrowErrorCodeN method follows one pattern. It looks up a short and a long message in
    /// StringTable5 by two fixed keys and hands them, with error number N, to RaiseError, which
    /// always throws a CodedException. So none of these methods returns normally.
    /// </summary>
    public static void ThrowErrorCode52()
    {
        RaiseError<object>(
            (ushort)52,
            StringTable5.Lookup(-844955908),
            StringTable5.Lookup(-844908529));
    }

    /// <summary>
    /// The long message goes through string.Format in CreateError with an empty argument list. Any
    /// brace in the looked-up text must therefore follow format syntax, or string.Format throws
    /// FormatException before the CodedException is built.
    /// </summary>
    public static void ThrowErrorCode1()
    {
        RaiseError<object>(
            (ushort)1,
            StringTable5.Lookup(-844908344),
            StringTable5.Lookup(-844908317));
    }

    /// <summary>
    /// Error number 2 with its own pair of table entries. The numbers from 1 to 25 each have their
    /// own ThrowErrorCodeN, and a few have extra overloads.
    /// </summary>
    public static void ThrowErrorCode2()
    {
        RaiseError<object>(
            (ushort)2,
            StringTable5.Lookup(-844908389),
            StringTable5.Lookup(-844908366));
    }

    public static void ThrowErrorCode3()
    {
        RaiseError<object>(
            (ushort)3,
            StringTable5.Lookup(-844908283),
            StringTable5.Lookup(-844908263));
    }

    public static void ThrowErrorCode4()
    {
        RaiseError<object>(
            (ushort)4,
            StringTable5.Lookup(-844908079),
            StringTable5.Lookup(-844908056));
    }

    public static void ThrowErrorCode5()
    {
        RaiseError<object>(
            (ushort)5,
            StringTable5.Lookup(-844908130),
            StringTable5.Lookup(-844908110));
    }

    public static void ThrowErrorCode6()
    {
        RaiseError<object>(
            (ushort)6,
            StringTable5.Lookup(-844907932),
            StringTable5.Lookup(-844907909));
    }

    public static void ThrowErrorCode7()
    {
        RaiseError<object>(
            (ushort)7,
            StringTable5.Lookup(-844907828),
            StringTable5.Lookup(-844907797));
    }

    public static void ThrowErrorCode8()
    {
        RaiseError<object>(
            (ushort)8,
            StringTable5.Lookup(-844907883),
            StringTable5.Lookup(-844907871));
    }

    /// <summary>
    /// Generic variant of code 9 for use where a value is expected. RaiseError throws first, so the
    /// default(T) return is never reached; it only gives the method its declared result.
    /// </summary>
    public static T ThrowErrorCode9<T>()
    {
        RaiseError<object>(
            (ushort)9,
            StringTable5.Lookup(-844907703),
            StringTable5.Lookup(-844907679));
        return default(T);
    }

    /// <summary>
    /// Same error number and same two table entries as the generic overload, for use as a
    /// statement.
    /// </summary>
    public static void ThrowErrorCode9()
    {
        RaiseError<object>(
            (ushort)9,
            StringTable5.Lookup(-844907703),
            StringTable5.Lookup(-844907679));
    }

    public static void ThrowErrorCode10()
    {
        RaiseError<object>(
            (ushort)10,
            StringTable5.Lookup(-844907765),
            StringTable5.Lookup(-844907743));
    }

    public static void ThrowErrorCode11(string format, params object[] @params)
    {
        RaiseError<object>(
            (ushort)11,
            StringTable5.Lookup(-844907582),
            format,
            @params);
    }

    /// <summary>
    /// Parameterless code 11 uses a table entry as the long message instead of a caller format,
    /// with the same short message as the overload above.
    /// </summary>
    public static void ThrowErrorCode11()
    {
        RaiseError<object>(
            (ushort)11,
            StringTable5.Lookup(-844907582),
            StringTable5.Lookup(-844907558));
    }

    /// <summary>
    /// Builds the same CodedException that ThrowErrorCode12 throws, but returns it without
    /// throwing, so the caller decides where and whether to throw.
    /// </summary>
    public static CodedException CreateErrorCode12()
    {
        return CreateError(
            (ushort)12,
            StringTable5.Lookup(-844907647),
            StringTable5.Lookup(-844907617));
    }

    public static void ThrowErrorCode12()
    {
        RaiseError<object>(
            (ushort)12,
            StringTable5.Lookup(-844907647),
            StringTable5.Lookup(-844907617));
    }

    public static void ThrowErrorCode13()
    {
        RaiseError<object>(
            (ushort)13,
            StringTable5.Lookup(-844905398),
            StringTable5.Lookup(-844905365));
    }

    public static void ThrowErrorCode14()
    {
        RaiseError<object>(
            (ushort)14,
            StringTable5.Lookup(-844905447),
            StringTable5.Lookup(-844905420));
    }

    public static void ThrowErrorCode15()
    {
        RaiseError<object>(
            (ushort)15,
            StringTable5.Lookup(-844905238),
            StringTable5.Lookup(-844905343));
    }

    public static void ThrowErrorCode16()
    {
        RaiseError<object>(
            (ushort)16,
            StringTable5.Lookup(-844905155),
            StringTable5.Lookup(-844905001));
    }

    public static void ThrowErrorCode17()
    {
        RaiseError<object>(
            (ushort)17,
            StringTable5.Lookup(-844904829),
            StringTable5.Lookup(-844904805));
    }

    public static void ThrowErrorCode18()
    {
        RaiseError<object>(
            (ushort)18,
            StringTable5.Lookup(-844904638),
            StringTable5.Lookup(-844904610));
    }

    /// <summary>
    /// Code 19 has four entry points: throw or create, each with either a table long message or a
    /// caller format. All four share one short-message table entry.
    /// </summary>
    public static void ThrowErrorCode19(string format, params object[] @params)
    {
        RaiseError<object>(
            (ushort)19,
            StringTable5.Lookup(-844904579),
            format,
            @params);
    }

    public static void ThrowErrorCode19()
    {
        RaiseError<object>(
            (ushort)19,
            StringTable5.Lookup(-844904579),
            StringTable5.Lookup(-844904694));
    }

    /// <summary>
    /// Creates, without throwing, the same exception that the parameterless ThrowErrorCode19
    /// throws.
    /// </summary>
    public static CodedException CreateErrorCode19()
    {
        return CreateError(
            (ushort)19,
            StringTable5.Lookup(-844904579),
            StringTable5.Lookup(-844904694));
    }
    public static CodedException CreateErrorCode19(string format, params object[] @params)
    {
        return CreateError(
            (ushort)19,
            StringTable5.Lookup(-844904579),
            format,
            @params);
    }
    public static void ThrowErrorCode20()
    {
        RaiseError<object>(
            (ushort)20,
            StringTable5.Lookup(-844904662),
            StringTable5.Lookup(-844904647));
    }

    public static void ThrowErrorCode21()
    {
        RaiseError<object>(
            (ushort)21,
            StringTable5.Lookup(-844904488),
            StringTable5.Lookup(-844904463));
    }

    public static void ThrowErrorCode22()
    {
        RaiseError<object>(
            (ushort)22,
            StringTable5.Lookup(-844904543),
            StringTable5.Lookup(-844904520));
    }

    public static void ThrowErrorCode23()
    {
        RaiseError<object>(
            (ushort)23,
            StringTable5.Lookup(-844906396),
            StringTable5.Lookup(-844906383));
    }

    public static void ThrowErrorCode24()
    {
        RaiseError<object>(
            (ushort)24,
            StringTable5.Lookup(-844906478),
            StringTable5.Lookup(-844906441));
    }

    public static void ThrowErrorCode25()
    {
        RaiseError<object>(
            (ushort)25,
            StringTable5.Lookup(-844906367),
            StringTable5.Lookup(-844906340));
    }

    /// <summary>
    /// Several methods from here on use error number 0, so for them the number does not tell the
    /// errors apart; only their table entries differ.
    /// </summary>
    public static void ThrowUnspecifiedError()
    {
        RaiseError<object>(
            (ushort)0,
            StringTable5.Lookup(-844906169),
            StringTable5.Lookup(-844906157));
    }

    public static void ThrowUnspecifiedError2()
    {
        RaiseError<object>(
            (ushort)0,
            StringTable5.Lookup(-844906223),
            StringTable5.Lookup(-844906198));
    }

    /// <summary>
    /// ThrowUnspecifiedError3, the Exception overload below and CreateErrorFromException all use
    /// the same two table entries. Only the latter two attach an inner exception.
    /// </summary>
    public static void ThrowUnspecifiedError3()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844939610), StringTable5.Lookup(-844906027));
    }

    /// <summary>
    /// Passing innerException selects the RaiseError overload with an Exception parameter. The
    /// exception therefore reaches the CodedException constructor as an inner exception rather than
    /// being treated as a format argument, and the long message is not formatted.
    /// </summary>
    public static void ThrowUnspecifiedError(System.Exception innerException)
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844939610), StringTable5.Lookup(-844906027), innerException);
    }

    /// <summary>
    /// Returns the wrapping exception instead of throwing, for callers that need to throw it later
    /// or store it.
    /// </summary>
    public static CodedException CreateErrorFromException(System.Exception innerException)
    {
        return CreateError((ushort)0, StringTable5.Lookup(-844939610), StringTable5.Lookup(-844906027), innerException);
    }

    /// <summary>
    /// ThrowNotImplementedError through ThrowUnavailableError all use error number 0, each with its
    /// own pair of table entries.
    /// </summary>
    public static void ThrowNotImplementedError()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844906076), StringTable5.Lookup(-844906050));
    }

    public static void ThrowNotSupportedError()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844905965), StringTable5.Lookup(-844905949));
    }

    public static void ThrowInvalidStateError()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844905792), StringTable5.Lookup(-844905759));
    }

    public static void ThrowDisposedError()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844905653), StringTable5.Lookup(-844905625));
    }

    public static void ThrowTimeoutError()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844905681), StringTable5.Lookup(-844905668));
    }

    public static void ThrowCancelledError()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844905570), StringTable5.Lookup(-844905559));
    }

    public static void ThrowUnavailableError()
    {
        RaiseError<object>((ushort)0, StringTable5.Lookup(-844903316), StringTable5.Lookup(-844903418));
    }

    /// <summary>
    /// Error number 51 follows the same throw-only pattern as the lower codes.
    /// </summary>
    public static void ThrowErrorCode51()
    {
        RaiseError<object>(
            (ushort)51,
            StringTable5.Lookup(-844903282),
            StringTable5.Lookup(-844903263));
    }

    /// <summary>
    /// Declared with result type T only so callers can use it in expressions. It always throws the
    /// exception built by CreateError and never returns a T.
    /// </summary>
    public static T RaiseError<T>(ushort errorNumber, string shortMessage, string formatMessage, params object[] @params)
    {
        throw CreateError(errorNumber, shortMessage, formatMessage, @params);
    }

    /// <summary>
    /// Chosen over the params overload whenever the fourth argument is an Exception. It throws what
    /// the Exception form of CreateError builds.
    /// </summary>
    public static T RaiseError<T>(ushort errorNumber, string shortMessage, string longMessage, System.Exception innerException)
    {
        throw CreateError(errorNumber, shortMessage, longMessage, innerException);
    }

    public static CodedException CreateError(ushort errorNumber, string shortMessage, string formatMessage, params object[] @params)
    {
        return new CodedException(errorNumber, shortMessage, string.Format(formatMessage, @params));
    }

    /// <summary>
    /// Does no formatting: longMessage is used as given, so braces in it need no escaping, and
    /// innerException is passed to the constructor.
    /// </summary>
    public static CodedException CreateError(ushort errorNumber, string shortMessage, string longMessage, System.Exception innerException)
    {
        return new CodedException(errorNumber, shortMessage, longMessage, innerException);
    }

    public static void ThrowValidationFormatted(string format, params object[] @params)
    {
        throw new ValidationException(string.Format(format, @params));
    }

    public static void ThrowStateFormatted(string format, params object[] @params)
    {
        throw new StateException(string.Format(format, @params));
    }

    public static void ThrowConfigurationFormatted(string format, params object[] @params)
    {
        throw new ConfigurationException(string.Format(format, @params));
    }

    /// <summary>
    /// Goes through ThrowResourceFormatted, so it throws a ResourceException. The type argument
    /// object only picks an instantiation of the generic helper; nothing is returned.
    /// </summary>
    public static void ThrowEmptyFormatted()
    {
        ThrowResourceFormatted<object>(string.Empty);
    }

    /// <summary>
    /// Generic like ThrowArgumentError&lt;T&gt;, so it can be used where a value is expected, but
    /// it always throws.
    /// </summary>
    public static T ThrowResourceFormatted<T>(string format, params object[] @params)
    {
        throw new ResourceException(string.Format(format, @params));
    }

    public static void ThrowProtocolFormatted(string format, params object[] @params)
    {
        throw new ProtocolException(string.Format(format, @params));
    }
}
