using System.Runtime.InteropServices;

/// <summary>Represents the exception that is thrown by an SVG API.</summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGException")]
[Scope(ElementKind.Svg)]
internal sealed class SvgException : ErrorBase
{
    /// <summary>
    /// Backing field for the code, set only through the constructor via the private setter.
    /// </summary>
    private ushort errorCode;

    /// <summary>Initializes a new instance of the <see cref="SvgException" /> class.</summary>
    /// <param name="code">The code number of the error.</param>
    public SvgException(ushort code) => this.ErrorCode = code;

    /// <summary>Gets the numeric error code of the error.</summary>
    [Tag("code")]
    public ushort ErrorCode
    {
        get => this.errorCode;
        private set => this.errorCode = value;
    }
}
