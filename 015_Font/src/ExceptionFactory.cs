/*
 * Builds exceptions from MessageFormatter messages. The generic overloads create any exception
 * type by reflection from the message's erv() result. The IndexOutOfRange helpers put the index
 * and bounds into a message and throw it. The font helpers construct FontException or
 * FontDataException directly.
 */
using System;
using Aspose.Font.Exceptions;

internal static class ExceptionFactory
{
    /// <summary>
    /// Activator picks a constructor matching the argument list. A type without one throws
    /// MissingMethodException, and a type that is not an Exception yields null from the as cast.
    /// </summary>
    public static Exception CreateException(Type exceptionType, MessageFormatter message)
    {
        object[] args = new object[]
        {
            message.erv()
        };
        return Activator.CreateInstance(exceptionType, args) as Exception;
    }

    public static Exception CreateException(Type exceptionType, MessageFormatter message, Exception innerException)
    {
        object[] args = new object[]
        {
            message.erv(),
            innerException
        };
        return Activator.CreateInstance(exceptionType, args) as Exception;
    }

    public static void ThrowIndexOutOfRange(int index, int lowerBound, int upperBound)
    {
        throw CreateException(typeof(IndexOutOfRangeException), MessageFormatter.erw(BasicErrorDescriptors.ErrorOne.eru(), BasicErrorDescriptors.ErrorOne.erv(), new object[]
        {
            index,
            lowerBound,
            upperBound
        }));
    }

    public static void ThrowIndexOutOfRange(int index, int lowerBound, int upperBound, string context)
    {
        // The context text is formatted into the descriptor text plus a suffix first; erw then
        // receives that result along with the index and both bounds.
        string info = string.Format(BasicErrorDescriptors.ErrorOne.erv() + StringDecoder.GetString(1905206204), context);
        throw CreateException(typeof(IndexOutOfRangeException), MessageFormatter.erw(BasicErrorDescriptors.ErrorOne.eru(), info, new object[]
        {
            index,
            lowerBound,
            upperBound
        }));
    }

    public static Exception CreateFontException(MessageFormatter message)
    {
        return new FontException(message.erv());
    }

    public static Exception CreateFontDataException(MessageFormatter message)
    {
        return new FontDataException(message.erv());
    }
}
