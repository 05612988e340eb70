/*
 * Declares a result that reports whether it is a file, a stream or a string, exposes its raw data
 * and converts to a file or a stream.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public interface IOperationResult
    {
        bool IsFile { get; }
        bool IsStream { get; }
        bool IsString { get; }
        object Data { get; }
        
        string ToFile();
        Stream ToStream();
    }
}
