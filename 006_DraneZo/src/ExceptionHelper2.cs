/*
 * Builds exceptions from ErrorInfo5 messages. The Type-based overloads use reflection to call a
 * constructor taking either a message or a message plus an inner exception. The index helpers
 * always throw an IndexOutOfRangeException whose error carries the index and both bounds. The
 * remaining methods return fixed exception types or format the message with arguments.
 */
using System;

internal static class ExceptionHelper2
{
    public static Exception CreateException(Type exceptionType, ErrorInfo5 error)
    {
        object[] args = new object[1];
        args[0] = error.GetMessage();
        // Reflection needs a public constructor matching the argument types, and the as cast
        // yields null when the created type does not derive from Exception.
        return Activator.CreateInstance(exceptionType, args) as Exception;
    }

    public static Exception CreateException(Type exceptionType, ErrorInfo5 error, Exception innerException)
    {
        object[] args = new object[2];
        args[0] = error.GetMessage();
        args[1] = innerException;
        return Activator.CreateInstance(exceptionType, args) as Exception;
    }

    public static void ThrowIndexOutOfRange(int index, int lowerBound, int upperBound)
    {
        Type exceptionType = typeof(IndexOutOfRangeException);
        uint code = KnownKeys.PrimaryKey.GetCode();
        string message = KnownKeys.PrimaryKey.GetMessage();
        object[] args = new object[3];
        args[0] = index;
        args[1] = lowerBound;
        args[2] = upperBound;
        throw CreateException(exceptionType, ErrorInfo5.Create(code, message, args));
    }

    public static void ThrowIndexOutOfRange(int index, int lowerBound, int upperBound, string name)
    {
        // The decoded suffix is appended to the primary key's message, and name fills the {0}
        // slot; index and bounds travel separately as the error's arguments.
        string message = string.Format(KnownKeys.PrimaryKey.GetMessage() + StringDecoder2.GetString(1580593273), name);
        throw CreateException(typeof(IndexOutOfRangeException), ErrorInfo5.Create(KnownKeys.PrimaryKey.GetCode(), message, new object[]
        {
            index,
            lowerBound,
            upperBound
        }));
    }

    public static Exception CreateException(ErrorInfo5 error)
    {
        return new InvalidOperationFailure(error.GetMessage());
    }

    public static Exception CreateParseFailure(ErrorInfo5 error)
    {
        return new CipherException(error.GetMessage());
    }

    public static string GetMessage(ErrorInfo5 error)
    {
        return error.GetMessage();
    }

    public static string GetFormattedMessage(ErrorInfo5 error, object[] args)
    {
        string format = error.GetMessage();
        // string.Format throws FormatException if the message references a slot beyond args'
        // length.
        return string.Format(format, args);
    }
}
