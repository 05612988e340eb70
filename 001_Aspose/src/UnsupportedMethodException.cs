/*
 * An exception that carries an error code, an HTTP status and a description alongside its message.
 * These are filled either from an HttpResultInfo or from explicit values, and all three are plain
 * settable properties.
 */
using System;

internal sealed class UnsupportedMethodException : Exception {
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  private string code;

  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  private System.Net.HttpStatusCode httpStatusCode;

  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  private string description;

  public UnsupportedMethodException() {
  }

  public UnsupportedMethodException(string message, HttpResultInfo result) : base(message) {
    Code = result.Code;
    HttpStatusCode = result.HttpStatusCode;
    Description = result.Description;
  }

  public UnsupportedMethodException(string message, string errorCode, System.Net.HttpStatusCode statusCode, string? details = null) : base(message) {
    Code = errorCode;
    HttpStatusCode = statusCode;
    // Details that are non-empty and contain a marker string are kept as they are. Otherwise a
    // fixed prefix is prepended, and null or empty details give just the prefix, since string
    // concatenation treats null as empty.
    Description = !string.IsNullOrEmpty(details) && details!.Contains(StringTable.GetString(-301935965)) ? details : StringTable.GetString(-301935980) + details;
  }

  public string Code {
    get {
      return code;
    }
    set {
      code = value;
    }
  }

  public System.Net.HttpStatusCode HttpStatusCode {
    get {
      return httpStatusCode;
    }
    set {
      httpStatusCode = value;
    }
  }

  public string Description {
    get {
      return description;
    }
    set {
      description = value;
    }
  }
}
