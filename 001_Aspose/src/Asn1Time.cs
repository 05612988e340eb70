/*
 * Holds an ASN.1 time as either an Asn1UtcTime or an ArgsContext object, and converts between that
 * choice and DateTime. The constructors and GetInstance decide which of the two forms is held.
 * ToDateTime and ToString branch on that form, and for UTC values they call aofw with 2049.
 */
using System;
using System.Globalization;
internal sealed class Asn1Time : WritableContent, IAsn1Choice
{
  private readonly BinaryObject time;

  public Asn1Time(ArgsContext value)
  {
    this.time = (BinaryObject) value ?? throw new ArgumentNullException("numberType");
  }

  public Asn1Time(Asn1UtcTime value)
  {
    if (value == null)
      throw new ArgumentNullException("numberType");
    value.aofw(2049);
    this.time = (BinaryObject) value;
  }

  public Asn1Time(DateTime value)
  {
    DateTime universalTime = value.ToUniversalTime();
    // The year is checked after converting to UTC. For example, a local time of 2049-12-31 23:00
    // at offset -05:00 becomes 2050-01-01 04:00, so it goes to CreateCdaFromDate rather than
    // CreateJzgFromDate.
    if (universalTime.Year < 1950 || universalTime.Year > 2049)
      this.time = (BinaryObject) DateFactory.CreateCdaFromDate(universalTime);
    else
      this.time = (BinaryObject) DateFactory.CreateJzgFromDate(universalTime);
  }

  /// <summary>
  /// Conversion is tried in order: an existing Asn1Time is returned unchanged, then an Asn1UtcTime
  /// form, then an ArgsContext form; if none of them fits, the result is null.
  /// </summary>
  public static Asn1Time GetInstance(WritableContent content)
  {
    if (content == null)
      throw new ArgumentNullException("serialNumber");
    Asn1Time asn1Time = (object) content as Asn1Time;
    if (asn1Time != null)
      return asn1Time;
    Asn1UtcTime utcTime = Asn1UtcTime.aofw(content);
    if (utcTime != null)
      return new Asn1Time(utcTime);
    ArgsContext context = ArgsContext.qjm(content);
    return context != null ? new Asn1Time(context) : (Asn1Time) null;
  }

  public DateTime ToDateTime()
  {
    try
    {
      return !(this.time is Asn1UtcTime utcTime) ? ((ArgsContext) this.time).qjn() : utcTime.aofw(2049);
    }
    catch (FormatException ex)
    {
      // Only FormatException is rewrapped here; any other exception from the conversion passes
      // through unchanged.
      throw new InvalidOperationException("Invalid serial number for a DateTime value", (Exception) ex);
    }
  }

  public override BinaryObject Open() => this.time;

  public override string ToString()
  {
    if (this.time is Asn1UtcTime utcTime)
    {
      DateTime dateTime = utcTime.aofw(2049);
      return dateTime.ToString("yyyy/MM/dd HH:mm:ss.fff", (IFormatProvider) DateTimeFormatInfo.InvariantInfo);
    }
    // If the held object is neither an Asn1UtcTime nor an ArgsContext, it has no text form and
    // this throws.
    if (!(this.time is ArgsContext context))
      throw new InvalidOperationException();
    DateTime dateTime1 = context.qjn();
    return dateTime1.ToString("yyyy/MM/dd HH:mm:ss.fff", (IFormatProvider) DateTimeFormatInfo.InvariantInfo);
  }
}
