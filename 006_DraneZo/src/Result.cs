/*
 * Reports success or failure without a value: the result counts as a success exactly when its
 * error is null, so default(Result) and Empty are both successes. Failure factories wrap an
 * ErrorInfo holding an exception, a message or ErrorInfo.Unspecified. The generic overloads hand
 * the work to Result2<T>.
 */
using System;

internal struct Result
{
    private readonly ErrorInfo error;

    private Result(ErrorInfo error)
    {
        this.error = error;
    }

    public static Result Empty()
    {
        return new Result();
    }

    public static Result2<T> Empty<T>()
    {
        return Result2<T>.Empty<T>();
    }

    public static Result2<T> SuccessOf<T>(T result)
    {
        return Result2<T>.Success(result);
    }

    public static Result FailedOf()
    {
        return new Result(ErrorInfo.Unspecified);
    }

    public static Result FailedExceptionOf(Exception exception)
    {
        var error = new ErrorInfo();
        error.Exception = exception;
        return new Result(error);
    }

    public static Result FailedMessageOf(string message)
    {
        var error = new ErrorInfo();
        // A null message still makes a failure, because failure depends only on the error object
        // being present.
        error.Message = message;
        return new Result(error);
    }

    public static Result2<T> FailedOf<T>()
    {
        return Result2<T>.Failure<T>(ErrorInfo.Unspecified);
    }

    public static Result2<T> FailedMessageOf<T>(string message)
    {
        return Result2<T>.Failure<T>(message);
    }

    public static Result2<T> FailedExceptionOf<T>(Exception exception)
    {
        return Result2<T>.Failure<T>(exception);
    }

    internal bool IsSuccess()
    {
        return error == null;
    }

    internal bool IsFailure()
    {
        return error != null;
    }

    /// <summary>
    /// This is false for successes, and also for failures built from a message or Unspecified that
    /// carry no exception.
    /// </summary>
    public bool HasException()
    {
        if (error == null)
        {
            return false;
        }

        return error.Exception != null;
    }

    public Exception GetException()
    {
        if (error != null)
        {
            return error.Exception;
        }
        else
        {
            // Asking a success for its exception or message throws InvalidOperationException, so
            // check IsFailure first.
            throw new InvalidOperationException();
        }
    }

    public string GetMessage()
    {
        if (error == null)
        {
            throw new InvalidOperationException();
        }

        return error.Message;
    }
}
