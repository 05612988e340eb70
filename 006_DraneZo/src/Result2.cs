/*
 * Carries either a value or an ErrorInfo, and a null error means success. The factories build
 * failures from a message, an exception or an existing ErrorInfo. Empty returns the default
 * struct, which counts as a success with a default value.
 */
using System.Runtime.ExceptionServices;
using System;

internal struct Result2<T0>
{
    private readonly T0 value;

    private readonly ErrorInfo error;

    private
    Result2 (T0 value)
    {
        this.value = value;
        error = null;
    }

    private
    Result2 (ErrorInfo error)
    {
        value = default;
        this.error = error;
    }

    /// <summary>
    /// These factories declare their own type parameter T, separate from T0, so a call reads
    /// Result2&lt;X&gt;.Success&lt;Y&gt;(v) and returns Result2&lt;Y&gt;.
    /// </summary>
    internal static Result2<T>
    Empty<T>()
    {
        return default;
    }

    internal static Result2<T>
                 Success<T> (T value)
    {
        return new Result2<T> (value);
    }

    internal static Result2<T>
                 Failure<T>()
    {
        return new Result2<T> (ErrorInfo.Unspecified);
    }

    internal static Result2<T>
    Failure<T> (string message)
    {
        ErrorInfo info = new ErrorInfo();
        info.Message = message;
        return new Result2<T> (info);
    }

    internal static Result2<T>
                 Failure<T> (Exception exception)
    {
        ErrorInfo info = new ErrorInfo();
        info.Exception = exception;
        return new Result2<T> (info);
    }

    internal static Result2<T>
                 Failure<T> (ErrorInfo error)
    {
        return new Result2<T> (error);
    }

    internal bool
    IsSuccess()
    {
        return error == null;
    }

    internal bool
    IsFailure()
    {
        return error != null;
    }

    public bool
    HasException()
    {
        if (error == null)
        {
            return false;
        }

        return error.Exception != null;
    }

    public Exception
    GetException()
    {
        // Both this accessor and GetMessage throw on success; on failure they return whatever the
        // ErrorInfo holds, and each factory above fills at most one of the two.
        if (error == null)
        {
            throw new InvalidOperationException();
        }

        return error.Exception;
    }

    public string
    GetMessage()
    {
        if (error == null)
        {
            throw new InvalidOperationException();
        }

        return error.Message;
    }

    public bool
    HasValue()
    {
        // Boxing a non-nullable value type never gives null, so for such a T0 this returns true
        // even for failures and Empty; only reference types or Nullable<T> can make it false.
        return (object)value != null;
    }

    internal T0
    GetValue()
    {
        return value;
    }
}
