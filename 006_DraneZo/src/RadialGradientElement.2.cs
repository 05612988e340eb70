/*
 * Represents an SVG radial gradient element for scripting. The constructor runs the base gradient
 * setup, then builds six animated lengths owned by this element and flags the node as a gradient.
 * The center, radius, focal and focal-radius properties each return the current value of one of
 * those lengths.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement(nameof (SVGRadialGradientElement))]
[ElementKind(ApiLevel.Level3)]
internal sealed class RadialGradientElement : GradientElement
{
  /// <summary>
  /// nameof on this constant supplies the element name in the class's SvgElement attribute.
  /// </summary>
  private const string SVGRadialGradientElement = "SVGRadialGradientElement";

  private readonly AnimatedLength centerX;
  private readonly AnimatedLength centerY;
  private readonly AnimatedLength radius;
  private readonly AnimatedLength focalX;
  private readonly AnimatedLength focalY;
  private readonly AnimatedLength focalRadius;

  internal RadialGradientElement(ElementContext a, ElementSpec b)
    : base(a, b)
  {
    this.centerX = new AnimatedLength(this, StringTable2.Decode(734547118), StringTable2.Decode(734605290));
    this.centerY = new AnimatedLength(this, StringTable2.Decode(734895390), StringTable2.Decode(734605290));
    this.radius = new AnimatedLength(this, StringTable2.Decode(734841331), StringTable2.Decode(734605290));
    // The focal lengths pass a second argument that differs from the one shared by the center and
    // radius lengths, and the focal radius passes a third.
    this.focalX = new AnimatedLength(this, StringTable2.Decode(734642947), StringTable2.Decode(734825337));
    this.focalY = new AnimatedLength(this, StringTable2.Decode(734897394), StringTable2.Decode(734825337));
    this.focalRadius = new AnimatedLength(this, StringTable2.Decode(734897373), StringTable2.Decode(734812250));
    // Runs after all six lengths exist and after the base constructor.
    ChildNode.FlagStore.Get(this).Set(ChildNode.Flag.Gradient, true);
  }

  [SvgElement("cx")]
  public DynamicValue CenterX => this.centerX.GetValue();

  [SvgElement("cy")]
  public DynamicValue CenterY => this.centerY.GetValue();

  [SvgElement("r")]
  public DynamicValue Radius => this.radius.GetValue();

  [SvgElement("fx")]
  public DynamicValue FocalX => this.focalX.GetValue();

  [SvgElement("fy")]
  public DynamicValue FocalY => this.focalY.GetValue();

  [SvgElement("fr")]
  public DynamicValue FocalRadius => this.focalRadius.GetValue();
}
