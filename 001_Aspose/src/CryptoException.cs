/*
 * A sealed exception whose three constructors pass their arguments unchanged to BaseException.
 */
using System;


    internal sealed class CryptoException : BaseException
    {
        public CryptoException() : base()
        {
        }

        public CryptoException(string message) : base(message)
        {
        }

        public CryptoException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
