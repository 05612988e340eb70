/*
 * Empty exception type that carries no data and has only a parameterless constructor.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
   class CalculationStackOverflowException : System.Exception
   {
      public CalculationStackOverflowException()
      {
      }
   }
}
