/*
 * Holds the state for drawing a 3-D shape: a lazily built scene, a bitmap, a lighting matrix and
 * room for twelve triangles. BuildScene creates the scene on first use and then caches it, so
 * Rotate and later calls all change the same instance. SetScene replaces that instance. AddQuad
 * splits a quad into two triangles in faces.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;

internal class SceneRenderer
{
	public SceneRenderer()
	{
	}

	public SceneRenderer2 BuildScene()
	{
		if (this.scene == null)
		{
			// The square canvas is twice the larger side; for example, width 100 and height 60
			// give 200 by 200.
			int size = Math.Max(this.width, this.height);
			this.scene = new SceneRenderer2(2 * size, 2 * size);
			this.scene.SetModel(this);
			this.scene.SetCamera(new SpacePoint(0.0, 0.0, -6.0), new SpacePoint(0.0, 0.0, 0.0), new SpacePoint(0.0, 1.0, 0.0));
			this.scene.SetCameraScalars(0.7853981633974483, 0.1, 2.147483647E+09);
			if (this.threeDFormat != null)
			{
				// The angle in radians is half of LightAngle. For example, 90 gives π/4, so the
				// light starts at about (0.707, 0.707, -1) before it is passed through bpsx.
				double angle = Math.PI * (double)this.threeDFormat.LightAngle / 360.0;
				SpacePoint light = new SpacePoint(Math.Sin(angle), Math.Cos(angle), -1.0);
				this.scene.SetLight(light.bpsx());
				this.scene.GetCamera().aula(Math.Max(1.0, this.threeDFormat.Perspective));
			}
		}
		return this.scene;
	}

	public void SetScene(SceneRenderer2 value)
	{
		this.scene = value;
	}

	public Matrix4 LightingMode()
	{
		return this.lightingMode;
	}

	public void SetLightingMode(Matrix4 value)
	{
		this.lightingMode = value;
	}

	public Bitmap Bitmap()
	{
		return this.bitmap;
	}

	public void SetBitmap(Bitmap value)
	{
		// The previous bitmap is disposed before it is replaced, so callers must not keep using
		// it.
		if (this.bitmap != null)
		{
			this.bitmap.Dispose();
		}
		this.bitmap = value;
	}

	public TriangleInterpolator[] Faces()
	{
		return this.faces;
	}

	protected void AddQuad(ref int index, TextureQuad a, TextureQuad b, TextureQuad c, TextureQuad d)
	{
		this.faces[index++] = new TriangleInterpolator(a, b, c);
		this.faces[index++] = new TriangleInterpolator(a, c, d);
	}

	protected void Rotate(double angleY, double angleX, double angleZ)
	{
		this.BuildScene().ScaleModel(Matrix4.RotationY(angleY));
		this.BuildScene().ScaleModel(Matrix4.RotationX(-angleX));
		this.BuildScene().ScaleModel(Matrix4.RotationZ(angleZ));
	}

	protected SceneRenderer2 scene;

	protected Matrix4 lightingMode = Matrix4.Identity;

	private Bitmap bitmap;

	protected TriangleInterpolator[] faces = new TriangleInterpolator[12];

	internal int width;

	internal int height;

	[FieldFlag]
	internal ThreeDFormat threeDFormat;
}
