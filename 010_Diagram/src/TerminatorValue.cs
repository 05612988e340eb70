/*
 * Marker record that formats from a table template and serializes as type byte 13 followed by
 * zeros.
 */
using System;

internal sealed class TerminatorValue : MarkerRecord5
{
    public TerminatorValue(){}

    public override string FormatText( params String[] encoding)
    {
      // The cast passes the array as the format arguments, not as one single argument.
      return string.Format( StringTable.GetString2(-231385493), (object[])encoding);
    }

    public override byte[] SerializeBytes()
    {
      byte[] buf = new byte[ this.GetRecordSize()];

      //type
      buf[0] = (byte)13;
      return buf;
    }
}
