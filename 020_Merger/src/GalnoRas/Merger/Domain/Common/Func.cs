namespace GalnoRas.Merger.Domain.Common
{
    /// <summary>
    /// Represents a function delegate without arguments
    /// </summary>
    /// <typeparam name="TResult">Result Type</typeparam>
    /// <returns>Function Result</returns>
    public delegate TResult Func<out TResult>();
    /// <summary>
    /// Represents a function delegate with one argument
    /// </summary>
    /// <typeparam name="T">Input Type</typeparam>
    /// <typeparam name="TResult">Result Type</typeparam>
    /// <param name="arg">Input Arg</param>
    /// <returns>Function Result</returns>
    public delegate TResult Func<in T, out TResult>(T arg);

    /// <summary>
    /// Represents a function delegate with two arguments
    /// </summary>
    /// <typeparam name="T1">Input Type 1</typeparam>
    /// <typeparam name="T2">Input Type 2</typeparam>
    /// <typeparam name="TResult">Result Type</typeparam>
    /// <param name="arg1">Input Arg 1</param>
    /// <param name="arg2">Input Arg 2</param>
    /// <returns>Function Result</returns>
    public delegate TResult Func<in T1, in T2, out TResult>(T1 arg1, T2 arg2);

    /// <summary>
    /// Represents a function delegate with three arguments
    /// </summary>
    /// <typeparam name="T1">Input Type 1</typeparam>
    /// <typeparam name="T2">Input Type 2</typeparam>
    /// <typeparam name="T3">Input Type 3</typeparam>
    /// <typeparam name="TResult">Result Type</typeparam>
    /// <param name="arg1">Input Arg 1</param>
    /// <param name="arg2">Input Arg 2</param>
    /// <param name="arg3">Input Arg 3</param>
    /// <returns>Function Result</returns>
    public delegate TResult Func<in T1, in T2, in T3, out TResult>(T1 arg1, T2 arg2, T3 arg3);

    /// <summary>
    /// Represents a function delegate with four arguments
    /// </summary>
    /// <typeparam name="T1">Input Type 1</typeparam>
    /// <typeparam name="T2">Input Type 2</typeparam>
    /// <typeparam name="T3">Input Type 3</typeparam>
    /// <typeparam name="T4">Input Type 4</typeparam>
    /// <typeparam name="TResult">Result Type</typeparam>
    /// <param name="arg1">Input Arg 1</param>
    /// <param name="arg2">Input Arg 2</param>
    /// <param name="arg3">Input Arg 3</param>
    /// <param name="arg4">Input Arg 4</param>
    /// <returns>Function Result</returns>
    public delegate TResult Func<in T1, in T2, in T3, in T4, out TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
