/*
 * Models a scriptable SVG transform that records three things: its kind as a type code (1 matrix,
 * 2 translate, 3 scale, 4 rotate, 5 skewX, 6 skewY, 0 until a setter runs), the raw arguments in
 * values, and the resulting matrix. Each setter checks IsShared, replaces type, values and matrix
 * together, then raises the same property-changed notification. CreateInstance replays the
 * matching setter on a new instance that uses the same graphics factory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGTransform")]
[Scope(ElementKind.Svg)]
internal sealed class SvgTransform : FlaggedDisposable
{
	private ushort type;

	private readonly SvgMatrix matrix;

	private IList<float> values;

	private IGraphicsFactory graphicsFactory;

	[Tag("type")]
	public ushort Type => type;

	[Tag("matrix")]
	public SvgMatrix Matrix => matrix;

	[Tag("angle")]
	public float Angle
	{
		get
		{
			// Rotate, skewX and skewY keep their angle in values[0]. Other kinds report 0, so
			// values is never read while type is still 0.
			if (type != 4 && type != 5)
			{
				if (type == 6)
				{
					return values[0];
				}
				return 0f;
			}
			return values[0];
		}
	}

	internal SvgTransform(IGraphicsFactory factory)
	{
		graphicsFactory = factory;
		matrix = new SvgMatrix();
	}

	[Tag("setMatrix")]
	public void SetMatrix(SvgMatrix value)
	{
		if (IsShared())
		{
			ThrowHelper.ThrowError7();
		}
		type = 1;
		// Values are kept in a, b, c, d, e, f order. For example, ScaleX 2 and TranslateX 5 with
		// the rest identity gives [2, 0, 0, 1, 5, 0]. A clone of the argument's underlying matrix
		// is stored, not the argument itself.
		SetValues(new float[6] { value.ScaleX, value.SkewY, value.SkewX, value.ScaleY, value.TranslateX, value.TranslateY });
		SvgMatrix.MatrixAccessor.SetMatrix(matrix, SvgMatrix.MatrixAccessor.GetMatrix(value).Clone());
		ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580336656));
	}

	[Tag("setTranslate")]
	public void SetTranslate(float tx, float ty)
	{
		if (IsShared())
		{
			ThrowHelper.ThrowError7();
		}
		type = 2;
		SetValues(new float[2] { tx, ty });
		SvgMatrix.MatrixAccessor.SetMatrix(Matrix, graphicsFactory.SetMatrix(1f, 0f, 0f, 1f, tx, ty));
		ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580336656));
	}

	[Tag("setScale")]
	public void SetScale(float sx, float sy)
	{
		if (IsShared())
		{
			ThrowHelper.ThrowError7();
		}
		type = 3;
		SetValues(new float[2] { sx, sy });
		SvgMatrix.MatrixAccessor.SetMatrix(Matrix, graphicsFactory.SetMatrix(sx, 0f, 0f, sy, 0f, 0f));
		ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580336656));
	}

	[Tag("setRotate")]
	public void SetRotate(float angle, float centerX, float centerY)
	{
		if (IsShared())
		{
			ThrowHelper.ThrowError7();
		}
		type = 4;
		SetValues(new float[3] { angle, centerX, centerY });
		// The rotation is built around the center: start from a translation to (centerX, centerY),
		// rotate by angle, then apply CurveTo with the negated center.
		IPathBuilder4 val = graphicsFactory.SetMatrix(1f, 0f, 0f, 1f, centerX, centerY);
		val.Rotate(angle);
		val.CurveTo(0f - centerX, 0f - centerY);
		SvgMatrix.MatrixAccessor.SetMatrix(Matrix, val);
		ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580336656));
	}

	[Tag("setSkewX")]
	public void SetSkewX(float angle)
	{
		if (IsShared())
		{
			ThrowHelper.ThrowError7();
		}
		type = 5;
		SetValues(new float[1] { angle });
		// The skew factor is the tangent of the angle in radians, placed in the c slot. For 45
		// degrees, tan is 1, so the matrix is (1, 0, 1, 1, 0, 0). SkewY puts the same factor in
		// the b slot instead.
		IPathBuilder4 val = graphicsFactory.SetMatrix(1f, 0f, (float)Math.Tan(AngleMath.DegreesToRadians(angle)), 1f, 0f, 0f);
		SvgMatrix.MatrixAccessor.SetMatrix(Matrix, val);
		ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580336656));
	}

	[Tag("setSkewY")]
	public void SetSkewY(float angle)
	{
		if (IsShared())
		{
			ThrowHelper.ThrowError7();
		}
		type = 6;
		SetValues(new float[1] { angle });
		IPathBuilder4 val = graphicsFactory.SetMatrix(1f, (float)Math.Tan(AngleMath.DegreesToRadians(angle)), 0f, 1f, 0f, 0f);
		SvgMatrix.MatrixAccessor.SetMatrix(Matrix, val);
		ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580336656));
	}

	internal override object CreateInstance()
	{
		SvgTransform transform = new SvgTransform(graphicsFactory);
		switch (Type)
		{
		case 4:
			transform.SetRotate(GetValues()[0], GetValues()[1], GetValues()[2]);
			break;
		case 1:
			// The matrix kind is replayed from the current matrix's CreateInstance result rather
			// than from values.
			transform.SetMatrix((SvgMatrix)Matrix.CreateInstance());
			break;
		case 2:
			transform.SetTranslate(GetValues()[0], GetValues()[1]);
			break;
		case 3:
			transform.SetScale(GetValues()[0], GetValues()[1]);
			break;
		case 5:
			transform.SetSkewX(GetValues()[0]);
			break;
		case 6:
			transform.SetSkewY(GetValues()[0]);
			break;
		default:
			// A type of 0, or any code outside 1 to 6, yields string.Empty instead of a transform.
			return string.Empty;
		}
		return transform;
	}

	internal IList<float> GetValues()
	{
		return values;
	}

	private void SetValues(IList<float> values)
	{
		this.values = values;
	}

	public override string ToString()
	{
		return SerializerRegistry.Serialize<SvgTransform>(this);
	}
}
