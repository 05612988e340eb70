/*
 * Fans each written record out to three sinks, lead, marker and trail, in that fixed order.
 * Instances come only from Create, because the constructor is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy((CompatibilityMode) 1)]
internal sealed class ForwardingSink : IWritable2
{
  private readonly OutputSink trailSink;
  private readonly OutputSink markerSink;
  private readonly OutputSink leadSink;

  private ForwardingSink(HostContext context, OutputSink lead, OutputSink marker, OutputSink trail)
    : base(context)
  {
    this.leadSink = lead;
    this.markerSink = marker;
    this.trailSink = trail;
  }

  [SpecialName]
  internal override string Name() => StringTable.amnu(-293436320);

  internal static ForwardingSink Create(HostContext context, OutputSink lead, OutputSink marker, OutputSink trail) => new ForwardingSink(context, lead, marker, trail);

  protected override void Write(OutputRecord record)
  {
    this.leadSink.__n1caf11fc62a3b92e6fe65a7b(record);
    this.markerSink.__n1caf11fc62a3b92e6fe65a7b(record);
    this.trailSink.__n1caf11fc62a3b92e6fe65a7b(record);
  }

  public bool StartsWithHexPrefix()
  {
    // Reads the first character of the marker sink's eumw text, so an empty string there throws an
    // index exception.
    char ch = this.markerSink.eumw()[0];
    return ch == 'x' || ch == 'X';
  }
}
