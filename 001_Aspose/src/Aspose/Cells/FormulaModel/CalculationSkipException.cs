using System;

namespace Aspose.Cells.FormulaModel
{
   /// <summary>
   /// Serves for Calculation Engine
   /// </summary>
   class CalculationSkipException : System.Exception
   {
      /// <summary>
      /// Carries no message or state, so catching by type is all it offers.
      /// </summary>
      public CalculationSkipException()
      {
      }
   }
}
