/*
 * Software renderer that draws a model's triangles into its own bitmap using a depth buffer.
 * SetModel must be called before Render, Draw or ScaleModel. Each render clears the depth buffer
 * and combines the model, view and projection matrices. For every non-null face that passes a
 * normal test against the camera, it may set a lighting factor and hands the face to its
 * interpolator along with the locked source and target bitmaps.
 */
using System;
using System.Drawing;

internal sealed class SceneRenderer2
{
	private int width;
	private int height;
	private double[,] depthBuffer;
	private System.Drawing.Bitmap bitmap;
	[FieldFlag]
	private SceneRenderer model;
	private Camera camera = new Camera();
	/// <summary>
	/// Lighting is applied only once this differs from SpacePoint.bpsv, per bpsw.
	/// </summary>
	private SpacePoint light = SpacePoint.bpsv;

	public SceneRenderer2(int width, int height)
	{
		this.width = width;
		this.height = height;
		this.bitmap = new Bitmap(this.width, this.height);
		this.depthBuffer = new double[this.width, this.height];
	}

	public int Width()
	{
		return this.width;
	}

	public int Height()
	{
		return this.height;
	}

	public SceneRenderer GetModel()
	{
		return this.model;
	}

	public void SetModel(SceneRenderer model)
	{
		this.model = model;
	}

	public Camera GetCamera()
	{
		return this.camera;
	}

	public SpacePoint GetLight()
	{
		return this.light;
	}

	public void SetLight(SpacePoint light)
	{
		this.light = light;
	}

	public void SetCamera(SpacePoint position, SpacePoint target, SpacePoint up)
	{
		this.camera.aukx(position, target, up);
	}

	public void SetCameraScalars(double x, double y, double z)
	{
		this.camera.aukx(x, y, z);
	}

	/// <summary>
	/// Replaces the model's matrix with its current LightingMode matrix multiplied by transform.
	/// </summary>
	public void ScaleModel(Matrix4 transform)
	{
		this.GetModel().agdq(this.GetModel().LightingMode() * transform);
	}

	public void MoveCamera(SpacePoint offset)
	{
		this.GetCamera().aukx(this.GetCamera().aukx() + offset);
	}

	private void ResetDepthBuffer()
	{
		int x;
		for (x = 0; x < this.width; x++)
		{
			int y;
			for (y = 0; y < this.height; y++)
			{
				this.depthBuffer[x, y] = 1.0;
			}
		}
	}

	public System.Drawing.Bitmap Render()
	{
		this.RenderScene();
		return this.bitmap;
	}

	private void RenderScene()
	{
		// Only depth is reset, to 1.0 everywhere; bitmap pixels from an earlier render remain
		// wherever no face is drawn this time.
		this.ResetDepthBuffer();
		Matrix4 modelMatrix = this.model.LightingMode();
		Matrix4 viewMatrix = this.GetCamera().aulf();
		Matrix4 projectionMatrix = this.GetCamera().aulg();
		Matrix4 transform = modelMatrix * viewMatrix * projectionMatrix;
		BitmapLock source = new BitmapLock(this.GetModel().Bitmap());
		BitmapLock target = new BitmapLock(this.bitmap);
		// bdvh is called on both locks before the faces are drawn and bdvi after the loop.
		source.bdvh();
		target.bdvh();
		int index;
		for (index = 0; index < this.model.Faces().Length; index++)
		{
			TriangleInterpolator face = this.model.Faces()[index];
			if (face != null)
			{
				HomogeneousVector normal = face.GetNormal().bpsy();
				// W is forced to 0 so the model matrix's translation does not move the normal.
				normal = new HomogeneousVector(normal.X, normal.Y, normal.Z, 0.0);
				// Faces whose transformed normal gives a non-negative bpsx against the camera's
				// aula value are skipped.
				if (SpacePoint.bpsx((normal * modelMatrix).ToVector3(), this.GetCamera().aula()) < 0.0)
				{
					if (!this.light.bpsw(SpacePoint.bpsv))
					{
						double shade = SpacePoint.bpsx(face.GetNormal(), this.light);
						shade = Math.Max(0.0, shade);
						// Negative values are clamped to 0 and then mapped to 0.9*s+0.5, e.g. 1.0
						// gives 1.4 and anything at or below 0 gives 0.5.
						shade = 0.9 * shade + 0.5;
						face.Gamma = shade;
					}
					face.InterpolateTransformed(this.depthBuffer, target, source, transform);
				}
			}
		}
		source.bdvi();
		target.bdvi();
	}

	/// <summary>
	/// Re-renders before every draw, then paints the bitmap at the top-left corner of graphics.
	/// </summary>
	public void Draw(System.Drawing.Graphics graphics)
	{
		this.RenderScene();
		graphics.DrawImage((System.Drawing.Image)this.bitmap, 0, 0);
	}
}
