/*
 * Reads three vertex indices of one gradient-fill triangle, then Play looks them up in the
 * record's vertex array and adds a triangle path to the renderer's current canvas under the device
 * context's transform. The fill is solid, taking the first vertex's color at full opacity.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// <see cref="MetafileEmfRecordType.EmfGradientFill"/> record.
	/// </summary>
	/// <remarks>
	/// All detailed information see c EMF Spec:(2.3.7.24)
	/// </remarks>	
	internal class GradientTriangle : Gradient
	{
		#region Field

		private long vertex1;
		private long vertex2;
		private long vertex3;
		private MetafileRenderer mRenderer;
		
        #endregion

        #region Constructor

		internal GradientTriangle(MetafileEmfRecordReader reader, MetafileRenderer renderer)
		{
			vertex1 = reader.ReadUInt32();
			vertex2 = reader.ReadUInt32();
			vertex3 = reader.ReadUInt32();
			mRenderer = renderer;
		}

        #endregion

        #region Play method

		internal override void Play(TriVertex[] vertexArray)
		{
			// An out-of-range index drops the triangle silently; with three vertices, index 3 is
			// skipped.
			if (vertex1 < 0 || vertex1 >= vertexArray.Length ||
				vertex2 < 0 || vertex2 >= vertexArray.Length ||
				vertex3 < 0 || vertex3 >= vertexArray.Length)
			{
				return;
			}

			PointF p1 = new PointF(vertexArray[vertex1].x, vertexArray[vertex1].y);
			PointF p2 = new PointF(vertexArray[vertex2].x, vertexArray[vertex2].y);
			PointF p3 = new PointF(vertexArray[vertex3].x, vertexArray[vertex3].y);

			GarmenixPath path = GarmenixPath.CreateTrianglePath(p1, p2, p3);
			path.Brush = new SolidBrush(Color.FromArgb(255, vertexArray[vertex1].color));

			// Takes the device context transform that is current when this record plays.
			path.RenderTransform = mRenderer.DC.Transform;
			mRenderer.CurCanvas.Add(path);
		}
        #endregion
	}
}
