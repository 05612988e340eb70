/*
 * Annotation with a text label at a position and a float scale, plus a selection flag. It
 * dispatches both visitor kinds to their overloads taking this type.
 */
using System;
using System.Drawing;
[Serializable] internal class LabeledAnnotation : LabeledElement { private bool selected;
private float scale;
public LabeledAnnotation(PointF position, string text, float scale) : base(position, text)
{this.scale = scale;}
public override void Accept(IShapeVisitor2 visitor)
{visitor.Visit(this);
}
public override void Accept(IExportVisitor visitor)
{visitor.Visit(this);
}
public override IAdapter GetAdapter(Type type)
{return this;
}
public override RectangleF Bounds()
{PointF position = GetPosition();
float width = GetScale();
// The bounds are a square whose side equals the scale, anchored at the position.
var bounds = new RectangleF(position, new SizeF(width, GetScale()));
return bounds;}
public bool GetSelected()
{return selected;}
public void SetSelected(bool value)
{selected = value;}
public float GetScale()
{return scale;}
public void SetScale(float value)
{scale = value;}   }
