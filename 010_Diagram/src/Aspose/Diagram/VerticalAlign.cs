using System;

namespace Aspose.Diagram {
 /// <summary>
 /// Represents the vertical alignment of the text in a Shape
 /// </summary>
 public class VerticalAlign : ICloneable {
  VerticalAlignValue m_Value;
  UnitFormulaErr m_Ufe;

  /// <summary>
  /// Creates a new VerticalAlign with an initial value.
  /// </summary>
  /// <param name="value">The vertical alignment of the text.</param>
  public VerticalAlign (VerticalAlignValue value) {
   m_Value = value;
   // Starts with an undefined measure and empty strings, which is the state IsDefault checks for.
   m_Ufe = new UnitFormulaErr (MeasureConst.Undefined, string.Empty, string.Empty);
  }

  internal bool IsDefault {
   get {
    // Counts as default only when both the value and the unit-formula-error part are unset.
    return ( ( m_Value == VerticalAlignValue.Undefined ) && m_Ufe.IsDefault ( ) );
   }
  }

  /// <summary>
  /// Gets the value of vertical alignment of the text in a Shape
  /// </summary>
  public VerticalAlignValue Value {
   get {
    return m_Value;
   }
   set {
    m_Value = value;
   }
  }
  /// <summary>
  ///  Gets unit, formula and error.
  /// </summary>
  public UnitFormulaErr Ufe {
   get {
    return m_Ufe;
   }
   set {
    m_Ufe = value;
   }
  }
  /// <summary>
  /// Determines whether the specified System.Object is equal to the current
  /// System.Object.
  /// </summary>
  /// <param name="value">The object to compare with the current object. </param>
  public override bool Equals ( object value ) {
   bool m_Res = false;
   if ( value is VerticalAlign ) {
    VerticalAlign m_Tmp = (VerticalAlign) value;
    // Equality compares both the value and the unit-formula-error part.
    m_Res = ( ( m_Value == m_Tmp.Value ) && m_Ufe.Equals ( m_Tmp.Ufe ) );
   }

   return m_Res;
  }
  /// <summary>
  ///  Serves as a hash function for a particular type
  /// </summary>
  /// <returns> A hash code for the current object.  </returns>
  public override int GetHashCode ( ) {
   // Uses the identity hash, so equal instances can still have different hash codes.
   return base.GetHashCode ( );
  }

  /// <summary>
  ///  Returns a copy of this object
  /// </summary>
  /// <returns> Copy of the current object.  </returns>
  [ConditionalWrite (true)]
  public object Clone ( ) {
   // The shallow copy is completed by PropertyCloner on its members.
   object m_Res = MemberwiseClone ( );
   PropertyCloner.CloneProperties (m_Res);
   return m_Res;
  }
 }
}
