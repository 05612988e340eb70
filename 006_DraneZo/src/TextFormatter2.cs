/*
 * Builds markup text by appending wrapped fragments to one content string. On Render, it surrounds
 * that string with a header and footer chosen by a CompareOptions2 value. Each fragment comes from
 * Wrap, which joins a value and a second argument between fixed table strings; AppendRaw is the
 * exception and builds its own fragment. SetProperty, GetField and InvokeMethod expose the content
 * and the methods by integer hash, and fall back to the base class for any hash they do not
 * handle.
 */
using System;

sealed class TextFormatter2 : MemberAccessor
{
    /// <summary>
    /// Starts empty and only grows through the Append methods, or is replaced through SetProperty.
    /// Nothing here clears it after construction.
    /// </summary>
    public string content;

    public TextFormatter2 ()
    {
        ResetText ( this );
    }

    protected static void ResetText ( TextFormatter2 formatter )
    {
        formatter.content = string.Empty;
    }

    /// <summary>
    /// Each Append call adds its fragment at the end, so the order of calls is the order of the
    /// output.
    /// </summary>
    public void AppendClass ( string value )
    {
        this.content += Wrap ( value, StringTable5.Lookup ( -843949382 ) );
    }

    public void AppendStyle ( string value )
    {
        this.content += Wrap ( value, StringTable5.Lookup ( -843949302 ) );
    }

    public void AppendLineBreak ()
    {
        this.content += Wrap ( StringTable5.Lookup ( -843949110 ), StringTable5.Lookup ( -843949082 ) );
    }

    public void AppendBlock ()
    {
        this.content += Wrap ( StringTable5.Lookup ( -843949133 ), StringTable5.Lookup ( -843946944 ) );
    }

    /// <summary>
    /// Writes the integer in decimal between two table strings. AppendOffset has the same shape
    /// with different strings.
    /// </summary>
    public void AppendIndent ( int value )
    {
        this.content += Wrap ( StringTable5.Lookup ( -843946978 ) + value + StringTable5.Lookup ( -844711502 ), StringTable5.Lookup ( -843946965 ) );
    }

    public void AppendOffset ( int value )
    {
        this.content += Wrap ( StringTable5.Lookup ( -843946757 ) + value + StringTable5.Lookup ( -844711502 ), StringTable5.Lookup ( -843946872 ) );
    }

    /// <summary>
    /// Puts value in twice and does not go through Wrap, though it ends with the same closing
    /// string as Wrap.
    /// </summary>
    public void AppendRaw ( string value )
    {
        this.content += StringTable5.Lookup ( -843946664 ) + value + StringTable5.Lookup ( -843946627 ) + value + StringTable5.Lookup ( -843720722 );
    }

    /// <summary>
    /// The result is a table string, then value, then a second table string, then ns, then a
    /// closing table string.
    /// </summary>
    public string Wrap ( string value, string ns )
    {
        return StringTable5.Lookup ( -843946735 ) + value + StringTable5.Lookup ( -843946698 ) + ns + StringTable5.Lookup ( -843720722 );
    }

    /// <summary>
    /// Four fixed strings come first, then value, then two fixed Wrap fragments, then a closing
    /// string.
    /// </summary>
    public string Decorate ( string value )
    {
        return StringTable5.Lookup ( -843946560 ) + StringTable5.Lookup ( -843946624 ) + StringTable5.Lookup ( -843946403 ) + StringTable5.Lookup ( -843946300 ) + value + Wrap ( StringTable5.Lookup ( -844732372 ), StringTable5.Lookup ( -844732221 ) ) + Wrap ( StringTable5.Lookup ( -844731684 ), StringTable5.Lookup ( -844731660 ) ) + StringTable5.Lookup ( -843946363 );
    }

    /// <summary>
    /// Reads content without clearing it, so two Render calls with no appends in between return the
    /// same text.
    /// </summary>
    public string Render ( CompareOptions2 al )
    {
        switch ( al.Value ){
            case 1:
            case 2:
                string align = null;
                // An instance with Value 1 or 2 that is not equal to Primary takes the second
                // string.
                if (al == CompareOptions2.Primary)
                {
                    align = StringTable5.Lookup ( -843946346 );
                }
                else
                {
                    align = StringTable5.Lookup ( -843946165 );
                }
                return Decorate ( Wrap ( StringTable5.Lookup ( -843946214 ), align ) + this.content + Wrap ( StringTable5.Lookup ( -843946189 ), StringTable5.Lookup ( -844415259 ) ) + Wrap ( StringTable5.Lookup ( -843946040 ), StringTable5.Lookup ( -843946013 ) ) + Wrap ( StringTable5.Lookup ( -843946058 ), StringTable5.Lookup ( -843947958 ) ) );
            case 5:
                return Decorate ( Wrap ( StringTable5.Lookup ( -844735698 ), StringTable5.Lookup ( -844735547 ) ) + this.content + Wrap ( StringTable5.Lookup ( -844733053 ), StringTable5.Lookup ( -844733031 ) ) + Wrap ( StringTable5.Lookup ( -844733323 ), StringTable5.Lookup ( -844733426 ) ) + Wrap ( StringTable5.Lookup ( -844734330 ), StringTable5.Lookup ( -844734307 ) ) + Wrap ( StringTable5.Lookup ( -844730865 ), StringTable5.Lookup ( -844730845 ) ) + Wrap ( StringTable5.Lookup ( -844733264 ), StringTable5.Lookup ( -844733098 ) ) + Wrap ( StringTable5.Lookup ( -843947994 ), StringTable5.Lookup ( -844415259 ) ) );
            case 3:
            case 4:
            // Values 3, 4 and all others throw, with a message that starts with the formatted
            // argument.
            default:
                throw (Exception)ExceptionWrapper.Wrap ( ObjectFormatter.Format ( al ) + StringTable5.Lookup ( -844231553 ) );
        }
    }

    /// <summary>
    /// Handles only hash 675245308. Convert.ToString turns a null value into an empty string, and
    /// the value passed in is returned.
    /// </summary>
    public override object SetProperty ( string ns, int hash, object value, bool tag )
    {
        switch ( hash ){
            case 675245308:
                this.content = Convert.ToString ( value );
                return value;
            default:
                break;
        }

        return base.SetProperty ( ns, hash, value, tag );
    }

    /// <summary>
    /// Hash 675245308 returns the content itself. Each of the ten other hashes returns a
    /// PropertyAccessor carrying this object, a name and that same hash, and InvokeMethod handles
    /// all ten.
    /// </summary>
    public override object GetField ( string ns, int hash, bool isRequired, bool tag, bool flag )
    {
        switch ( hash ){
            case 37739199:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947804 ), 37739199 );
            case 589990625:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843715587 ), 589990625 );
            case 675245308:
                return this.content;
            case 867988380:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947894 ), 867988380 );
            case 891567758:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947782 ), 891567758 );
            case 2026787564:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947975 ), 2026787564 );
            case 1864099074:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947818 ), 1864099074 );
            case 1327801767:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947878 ), 1327801767 );
            case 1955600466:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947864 ), 1955600466 );
            case 1668441917:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947707 ), 1668441917 );
            case 1028220678:
                return new PropertyAccessor ( this, StringTable5.Lookup ( -843947692 ), 1028220678 );
            default:
                break;
        }

        return base.GetField ( ns, hash, isRequired, tag, flag );
    }

    /// <summary>
    /// Render, Decorate and Wrap return their string, while the seven append calls change content
    /// and return null. Arguments are taken from o by position, so an array that is too short
    /// throws IndexOutOfRangeException.
    /// </summary>
    public override object InvokeMethod ( string ns, int hash, object[] o )
    {
        switch ( hash ){
            case 589990625:
                return this.Render ( ( CompareOptions2 ) o [ 0 ] );
            case 2026787564:
                return this.Decorate ( Convert.ToString ( o [ 0 ] ) );
            case 1864099074:
                return this.Wrap ( Convert.ToString ( o [ 0 ] ), Convert.ToString ( o [ 1 ] ) );
            case 37739199:
                this.AppendRaw ( Convert.ToString ( o [ 0 ] ) );
                break;
            case 891567758:
                this.AppendOffset ( Convert.ToInt32 ( o [ 0 ] ) );
                break;
            case 867988380:
                this.AppendIndent ( Convert.ToInt32 ( o [ 0 ] ) );
                break;
            case 1028220678:
                this.AppendClass ( Convert.ToString ( o [ 0 ] ) );
                break;
            case 1327801767:
                this.AppendBlock ();
                break;
            case 1955600466:
                this.AppendLineBreak ();
                break;
            case 1668441917:
                this.AppendStyle ( Convert.ToString ( o [ 0 ] ) );
                break;
            default:
                return base.InvokeMethod ( ns, hash, o );
        }

        return null;
    }

    /// <summary>
    /// Adds one name ahead of the names the base class lists.
    /// </summary>
    public override void ListProperties ( ElementList3<string> a )
    {
        a.Add ( StringTable5.Lookup ( -843947680 ) );
        base.ListProperties ( a );
    }
}
