using System;

internal sealed class ResourceException2 : ExceptionBase
{
    private string name;
    private string location;
    private string detail;

    /// <summary>
    /// Initializes a new instance of the ResourceException2 class
    /// </summary>
    /// <param name="value">Name of the field</param>
    /// <param name="message">Message of an exception</param>
    /// <param name="format">Format of the value being unpacked</param>
    /// <param name="subMessage">Additional message info</param>
    public ResourceException2(string value, string message, string format, string subMessage)
        : base(String.Format(StringDecoder2.GetString(1579502457), value,
            format ?? StringDecoder2.GetString(1579502360), message))
    {
        SetName(value);
        SetLocation(message);
        SetDetail(subMessage);
    }

    /// <summary>
    /// Gets name of a field, being unpacked data of
    /// </summary>
    /// <returns>name of a field</returns>
    internal string GetName() => this.name;

    private void SetName(string value) => this.name = value;

    /// <summary>
    /// Gets the exception message
    /// </summary>
    /// <returns>exception message</returns>
    internal string GetLocation() => this.location;

    private void SetLocation(string value) => this.location = value;

    /// <summary>
    /// Gets additional message
    /// </summary>
    /// <returns>additional message</returns>
    internal string GetDetail() => this.detail;

    private void SetDetail(string value) => this.detail = value;
}
