using System;

namespace Aspose.Cells.FormulaModel
{
   /// <summary>
   /// Exception for denotation facility of calculation engine(CE).
   /// </summary>
   class CalculationDenotationException : System.Exception
   {
      /// <summary>
      /// Denotation type.
      /// </summary>
      internal const int SharedFormulaEnterVisitor = 0;
      internal const int SharedFormulaBreakVisitor = 1;
      internal const int TableFormulaBreakVisitor = 2;

      int mType;
      long mFcKey;
      /// <summary>
      /// fcKey is stored as a long, and DenotationFormulaKey returns it boxed as object. Callers
      /// must unbox it to long; unboxing it straight to int throws.
      /// </summary>
      internal CalculationDenotationException(int denotationType, long fcKey)
      {
         mType = denotationType;
         mFcKey = fcKey;
      }

      /// <summary>
      /// The denotation type.
      /// </summary>
      internal int DenotationType { get { return this.mType; } }

      /// <summary>
      /// The key of FormulaCell who thrown the exception.
      /// </summary>
      internal object DenotationFormulaKey { get { return this.mFcKey; } }
   }
}
