/*
 * Holds one 64-bit integer as a numeric value, along with a level inherited from the base type.
 * GetObjectData writes the value and the level under two keys, and the serialization constructor
 * reads them back under the same keys, so those keys must stay matched. The conversion methods
 * expose the value as long, int or double. CompareTo works against any NumericValue3 through
 * ToInt64, while Equals only accepts another LongValue.
 */
#pragma warning disable
using System;
using System.Runtime.Serialization;
[Serializable]
internal sealed class LongValue : NumericValue3, ISerializable {
    private long value;
    public LongValue ( long value ) : base ( StringDecoder2.GetString( 1581229856 ) ) {
        this.value = value;
    }

    public LongValue ( long value, int level ) : base ( StringDecoder2.GetString( 1581229856 ), level ) {
        this.value = value;
    }

    public LongValue ( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base ( StringDecoder2.GetString( 1581229856 ) ) {
        // The key names here must match those written in GetObjectData, or deserialization cannot
        // find the entries.
        value = ( System.Int64 )info.GetValue ( StringDecoder2.GetString( 1580704460 ), typeof( System.Int64 ) );
        CurrentLevel = ( System.Int32 )info.GetValue ( StringDecoder2.GetString( 1580226314 ), typeof( System.Int32 ) );
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.String GetDescription () {
        return StringDecoder2.GetString( 1581229877 );
    }

    public System.Int64 ToLong () {
        return value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Double ToDouble () {
        // Conversion to double is exact only up to 2^53. Larger magnitudes round to the nearest
        // representable double.
        System.Double result = value;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Int32 ToInt32 () {
        // The cast keeps only the low 32 bits in an unchecked context. For example, 4294967297
        // becomes 1.
        return ( System.Int32 )value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Int64 ToInt64 () {
        return value;
    }

    public override System.Int32 CompareTo ( System.Object other ) {
        System.Int64 left = ToLong ();
        // If other is not a NumericValue3, this cast throws InvalidCastException. The method
        // returns only -1, 0 or 1.
        System.Int64 right = ( ( NumericValue3 )other ).ToInt64 ();
        return left > right ? 1 : left < right ? -1 : 0;
    }

    public override System.Int32 GetHashCode () {
        return value.GetHashCode ();
    }

    public override System.Boolean Equals ( System.Object other ) {
        // Equals is stricter than CompareTo. An IntegerValue6 holding 5 compares as 0 against a
        // LongValue holding 5, yet Equals returns false.
        if ( !( other is LongValue ) ) {
            return false;
        }
        return value == ( ( LongValue )other ).ToLong ();
    }

    public override System.Object Clone () {
        // The clone uses the single-argument constructor, so CurrentLevel is not passed to the
        // copy.
        return new LongValue ( value );
    }

    public void GetObjectData ( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) {
        info.AddValue ( StringDecoder2.GetString( 1580704460 ), ( System.Object )value, typeof( System.Int64 ) );
        info.AddValue ( StringDecoder2.GetString( 1580226314 ), ( System.Object )CurrentLevel, typeof( System.Int32 ) );
    }

    public override System.String GetSummary () {
        return ToString ();
    }

    public override System.String ToString () {
        System.String text = value.ToString ();
        if ( text == null ) {
            text = string.Empty;
        }
        return text;
    }
}
#pragma warning restore
