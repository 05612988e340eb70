/*
 * Abstract source of ScriptContext3 values, built from an object, the current moment, or a session
 * with an optional time zone. Default is a shared TimedWindowBuilder.
 */
using System;

#nullable disable

internal abstract class DateTimeFactory
{
  public static readonly DateTimeFactory Default = new TimedWindowBuilder();

  public abstract ScriptContext3 FromObject(object value);

  public abstract ScriptContext3 Now();

  public abstract ScriptContext3 FromDate(DocumentSession2 session);

  public abstract ScriptContext3 FromDateInZone(DocumentSession2 session, TimeZoneInfo timeZone);
}
