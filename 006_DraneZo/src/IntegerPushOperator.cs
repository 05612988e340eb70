/*
 * Pushes the current scope's line join, cast to an integer and wrapped as an integer value, and
 * always reports completion by returning true.
 */
#pragma warning disable
[System.Serializable]
internal sealed class IntegerPushOperator : OperatorSet {
    public override System.String GetKindName () {
        return StringDecoder2.GetString( 1580235149 );
    }

    public override System.Boolean Process ( ExecutionContext context ) {
        context.Push ( ( ProtocolMessage )new IntegerValue6 ( ( System.Int32 )context.GetCurrentScope ().GetLineJoin () ) );
        return true;
    }
}
#pragma warning restore
