/*
 * Provides a fixed set of twelve message templates as static instances. ToString returns the raw
 * template, and Format fills its placeholders from a string array.
 */
#pragma warning disable
using System;
internal sealed class MessageTemplate {
    private readonly System.String template;
    /// <summary>
    /// The constructor is private, so the static fields below are the only instances that can
    /// exist.
    /// </summary>
    private MessageTemplate ( System.String template ) {
        this.template = template;
    }

    public static readonly MessageTemplate Message01 = new MessageTemplate ( StringDecoder2.GetString( 1580900836 ) );
    public static readonly MessageTemplate Message02 = new MessageTemplate ( StringDecoder2.GetString( 1580900789 ) );
    public static readonly MessageTemplate Message03 = new MessageTemplate ( StringDecoder2.GetString( 1580900438 ) );
    public static readonly MessageTemplate Message04 = new MessageTemplate ( StringDecoder2.GetString( 1580900354 ) );
    public static readonly MessageTemplate Message05 = new MessageTemplate ( StringDecoder2.GetString( 1580900560 ) );
    public static readonly MessageTemplate Message06 = new MessageTemplate ( StringDecoder2.GetString( 1580900486 ) );
    public static readonly MessageTemplate Message07 = new MessageTemplate ( StringDecoder2.GetString( 1580901192 ) );
    public static readonly MessageTemplate Message08 = new MessageTemplate ( StringDecoder2.GetString( 1580901242 ) );
    public static readonly MessageTemplate Message09 = new MessageTemplate ( StringDecoder2.GetString( 1580901155 ) );
    public static readonly MessageTemplate Message10 = new MessageTemplate ( StringDecoder2.GetString( 1580901337 ) );
    public static readonly MessageTemplate Message11 = new MessageTemplate ( StringDecoder2.GetString( 1580901363 ) );
    public static readonly MessageTemplate Message12 = new MessageTemplate ( StringDecoder2.GetString( 1580901311 ) );
    public override System.String ToString () {
        return template;
    }

    public System.String Format ( System.String [] args ) {
        // Array covariance lets the string array pass as object[], so each element fills one
        // placeholder instead of the whole array becoming a single argument. For example,
        // "{0}-{1}" with ["a", "b"] gives "a-b". String.Format throws FormatException when a
        // placeholder index goes past the array, and ArgumentNullException when the array is null.
        System.Object[] values = args;
        return System.String.Format ( template, values );
    }
}
#pragma warning restore
