/*
 * Disposable writer contract, also an IStreamSource4, with overloads that write text, single bytes
 * or chars, whole arrays and byte ranges, plus one method that reads a byte.
 */
using System.Runtime.CompilerServices;
using System;

       internal interface IByteWriter : System.IDisposable, IStreamSource4
    {
        byte ReadNextByte();
        void Write(string text);
        void Write(byte[] buffer , int offset , int count);
        void Write(byte value);
        void Write(byte[] buffer);
        void Write(char value);
        void Write(char[] chars);
        /// <summary>
        /// The asynchronous overloads return a Task, and none of them takes a single byte or char.
        /// </summary>
        System.Threading.Tasks.Task WriteAsync(string text);
        System.Threading.Tasks.Task WriteAsync(byte[] buffer , int offset , int count);
        System.Threading.Tasks.Task WriteAsync(byte[] buffer);
        System.Threading.Tasks.Task WriteAsync(char[] chars);
    }
