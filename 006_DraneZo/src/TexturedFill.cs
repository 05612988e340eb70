/*
 * Runs a pattern operator in two phases that share the execution stack. In the first phase, with
 * no form set, it reads a pattern dictionary and a six-number matrix from the operand stack. For
 * pattern type 1 it sizes a tile image, clips to the bounding box and builds a texture brush, then
 * pushes a new TexturedFill holding the pattern and brush, followed by the cloned procedure, which
 * is pushed after it. For type 2 it stores the combined matrix in the pattern. In the second phase
 * the brush is rebuilt from the rendered canvas surface with its transform kept, and the brush is
 * stored in the pattern. Only the form is serialized.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

/// <summary>
/// Provides a method that inicializes the form xobject and executes it.
/// </summary>
[Serializable]
internal sealed class TexturedFill : DrawingOperator, ISerializable
{
	private ConfigSection form;

	private Brush brush;

	private RectangleF textureBound;

	/// <summary>
	/// Being static, this count is shared by every instance and grows by one each time the second
	/// phase runs.
	/// </summary>
	private static int drawCount;

	private TexturedFill(ConfigSection form, Brush image, RectangleF textureBound)
	{
		this.form = form;
		this.brush = image;
		this.textureBound = textureBound;
	}

	/// <summary>
	/// Only the form is restored, so the brush and textureBound keep their default values.
	/// </summary>
	public TexturedFill(SerializationInfo info, StreamingContext context)
	{
		this.form = (ConfigSection)info.GetValue(StringTable5.Lookup(-844735208), typeof(ConfigSection));
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue(StringTable5.Lookup(-844735208), this.form, typeof(ConfigSection));
	}

	public override string GetElementName()
	{
		return StringTable5.Lookup(-845025497);
	}

	public override bool Draw(EvalStack core)
	{
		if (this.form == null)
		{
			// The operand stack must hold a pattern dictionary and an array. Otherwise an error is
			// reported and the method returns true.
			if (!core.MatchesTypes(typeof(ConfigSection), typeof(ValueList3)))
			{
				DocumentItem.ReportError(core, new UnsupportedError());
				return true;
			}
			float[] array = core.PeekAsOperation().ToFloatArray();
			global::System.Drawing.Drawing2D.Matrix matrix = new global::System.Drawing.Drawing2D.Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
			ConfigSection pattern = core.PeekAsBinding();
			int patternType = pattern.GetInt(StringTable5.Lookup(-845037492));
			if (patternType == 1)
			{
				ValueList3 procedure = (ValueList3)pattern.GetArray(StringTable5.Lookup(-845028158)).DeepClone();
				float[] bbox = pattern.GetArray(StringTable5.Lookup(-845037437)).ToFloatArray();
				float xStep = pattern.GetGroup(StringTable5.Lookup(-845037432)).GetFloat();
				float yStep = pattern.GetGroup(StringTable5.Lookup(-845037412)).GetFloat();
				int paintType = pattern.GetInt(StringTable5.Lookup(-844877388));
				pattern.GetInt(StringTable5.Lookup(-845037324));
				core.Push(pattern);
				if (core.GetGraphics().GetCanvas() is ReportGraphicsContext)
				{
					((ReportGraphicsContext)core.GetGraphics().GetCanvas()).MarkNeedsState();
				}
				core.PushDefaultTimestamp();
				global::System.Drawing.Drawing2D.Matrix inverse = matrix.Clone();
				inverse.Invert();
				PointF[] pixel = new PointF[]
				{
					new PointF(1f, 1f)
				};
				// Mapping a unit vector through the inverse gives the size of one device pixel in
				// pattern space, and adding it to the box widens the clip by one pixel. For
				// example, a uniform scale of 2 gives 0.5, so a box 10 units wide clips 10.5
				// units.
				inverse.TransformVectors(pixel);
				float width = bbox[2] - bbox[0] + pixel[0].X;
				float height = bbox[3] - bbox[1] + pixel[0].Y;
				PointF[] step = new PointF[]
				{
					new PointF(xStep, yStep)
				};
				matrix.TransformVectors(step);
				// The step is mapped to device space and truncated, with a minimum of 1. For
				// example, xStep 10 at a scale of 2.5 gives 25 pixels, and a mapped step of 0.4
				// gives 1.
				int tileWidth = (step[0].X < 1f) ? 1 : ((int)step[0].X);
				int tileHeight = (step[0].Y < 1f) ? 1 : ((int)step[0].Y);
				Image image = core.GetGraphics().CreateImage(tileWidth, tileHeight);
				global::System.Drawing.Drawing2D.Matrix deviceMatrix = core.GetGraphics().CreateMatrix();
				// Multiplying by 180/π converts the device rotation to whole degrees. For example,
				// elements [0]=0 and [1]=1 give 90.
				float angle = (float)Math.Round((float)Math.Atan2((double)deviceMatrix.Elements[1], (double)deviceMatrix.Elements[0]) * 57.29577951308232);
				core.GetGraphics().SetTransform(matrix);
				core.GetGraphics().MoveTo(-bbox[0], -bbox[1]);
				core.GetGraphics().SaveState();
				PathBuilder path = new PathBuilder();
				path.AddRectangle(new RectangleF(bbox[0], bbox[1], width, height));
				core.GetGraphics().ClipPath(path);
				PointF[] origin = new PointF[]
				{
					new PointF(bbox[0], bbox[1])
				};
				inverse.TransformPoints(origin);
				RectangleF textureBound = new RectangleF(0f, 0f, (float)tileWidth, (float)tileHeight);
				global::System.Drawing.Drawing2D.Matrix brushMatrix = new global::System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, bbox[0], bbox[1]);
				brushMatrix.Rotate(angle);
				TextureBrush textureBrush = new TextureBrush(image);
				textureBrush.Transform = brushMatrix;
				core.GetExecutionStack().Clear();
				((ObjectList)core.GetExecutionStack()).Push(new TexturedFill(pattern, textureBrush, textureBound));
				((ObjectList)core.GetExecutionStack()).Push(procedure);
				// A paint type of 1 needs no fill, 2 fills the background with opaque red, and any
				// other value reports an error.
				if (paintType != 1)
				{
					if (paintType == 2)
					{
						core.GetGraphics().FillBackground(Color.FromArgb(255, 255, 0, 0));
					}
					else
					{
						DocumentItem.ReportError(core, new DisplayNameProvider());
						return true;
					}
				}
				// This path alone returns false, after the stack has been set up to run the
				// procedure.
				return false;
			}
			if (patternType == 2)
			{
				// The pattern matrix is combined with the current transform, and its six elements
				// are stored back into the pattern.
				matrix.Multiply(core.GetGraphics().GetTransform());
				ValueList3 value = new ValueList3(matrix.Elements, core.IsBusy());
				pattern.SetEntryByName(StringTable5.Lookup(-844916127), value);
				core.Push(pattern);
				return true;
			}
			DocumentItem.ReportError(core, new DisplayNameProvider());
			return true;
		}
		// The old brush is disposed only after its transform has been read. The canvas must be an
		// ImageCanvas, because its surface becomes the new brush's image.
		TextureBrush textureBrush2 = (TextureBrush)this.brush;
		global::System.Drawing.Drawing2D.Matrix transform = textureBrush2.Transform;
		textureBrush2.Dispose();
		TextureBrush textureBrush3 = new TextureBrush((Image)((ImageCanvas)core.GetGraphics().GetCanvas()).Surface);
		textureBrush3.Transform = transform;
		core.PopNode();
		TexturedFill.drawCount++;
		this.form.SetEntryByName(StringTable5.Lookup(-845025483), new BrushWrapper(textureBrush3));
		core.Push(this.form);
		return true;
	}
}
