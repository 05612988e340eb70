using System;
using System.Diagnostics;

namespace Aspose.Diagram {
 /// <summary>
 /// The WalkPreference class <c>WalkPreference</c> specifies the walk preference of a shape
 /// </summary>
 public class WalkPreference {
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private WalkPreferenceValue walkValue;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private UnitFormulaErr ufe;

  /// <summary>
  ///  Creates a new WalkPreference with an initial value.
  /// </summary>
  /// <param name="value">The initial walk preference value.</param>
  public WalkPreference (WalkPreferenceValue value) {
   walkValue = value;
   // Starts with an undefined measure and empty strings, which is the state HasDefaultState checks
   // for.
   ufe = new UnitFormulaErr (MeasureConst.Undefined, string.Empty, string.Empty);
  }

  internal bool HasDefaultState ( ) {
   return ( ( walkValue == WalkPreferenceValue.Undefined ) && ufe.IsDefault ( ) );
  }

  /// <summary>
  /// Gets value of preference of walk.   
  /// </summary>
  public WalkPreferenceValue Value {
   get {
    return walkValue;
   }
   set {
    walkValue = value;
   }
  }
  /// <summary>
  ///  Gets unit, formula and error.
  /// </summary>
  public UnitFormulaErr Ufe {
   get {
    return ufe;
   }
  }
  /// <summary>
  /// Determines whether the specified object is equal to the current
  /// object.
  /// </summary>
  /// <param name="value">The object to compare with the current object. </param>
  public override bool Equals ( object value ) {
   bool m_Res = false;
   if ( value is WalkPreference ) {
    WalkPreference m_Tmp = (WalkPreference) value;
    // Equality compares both the walk value and the unit-formula-error part.
    m_Res = ( ( walkValue == m_Tmp.Value ) && ufe.Equals ( m_Tmp.Ufe ) );
   }

   return m_Res;
  }
  /// <summary>
  ///  Serves as a hash function for a particular type
  /// </summary>
  /// <returns> A hash code for the current <see cref="object"/>.  </returns>
  public override int GetHashCode ( ) {
   // Uses the identity hash, so equal instances can still have different hash codes.
   return base.GetHashCode ( );
  }
 }
}
