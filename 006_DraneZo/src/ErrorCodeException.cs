/*
 * An application exception that carries an integer code beside its message; the code stays
 * readable and replaceable after construction.
 */
using System;

sealed class ErrorCodeException : System.ApplicationException
{
   private int code;

   public ErrorCodeException(int number, string message)
      :base(message)
   {
      this.code = number;
   }

   internal int GetCode()
   {
      return this.code;
   }

   internal void SetCode(int value)
   {
      this.code = value;
   }

}
