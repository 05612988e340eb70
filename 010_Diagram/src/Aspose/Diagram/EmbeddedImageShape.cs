/*
 * Shape node carrying an image stream, a data rectangle and an optional transform. WriteProperties
 * writes the base properties first, then fixed entries, the rectangle and, if one is set, the
 * transform. FlushImageData passes the stream's bytes to mbv before the base flush runs.
 */
using Aspose.Diagram;
using System.Drawing;

namespace Aspose.Diagram
{
	internal sealed class EmbeddedImageShape : XObjectNode
	{

		/// <summary>
		/// Must be set before FlushImageData is called, which reads it without a null check.
		/// </summary>
		private System.IO.MemoryStream _stencil;
		private TransformMatrix _scaleMatrix;
		private System.Drawing.RectangleF _dataRect = System.Drawing.RectangleF.Empty;

        
        public EmbeddedImageShape(BlockContext rc) : base(rc)
		{
			
		}

		internal override void WriteProperties(StringTableWriter shp_renderer)
		{
			base.WriteProperties(shp_renderer);

			shp_renderer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231356094));
			shp_renderer.mov(StringTable.GetString2(-231352604), StringTable.GetString2(-231356079));
			shp_renderer.mos(StringTable.GetString2(-231356123), 1);
			shp_renderer.mos(StringTable.GetString2(-231356107), _dataRect);
			// The transform entry is left out when none is set.
			if (this._scaleMatrix != null)
				shp_renderer.mos(StringTable.GetString2(-231356151), this._scaleMatrix);
			
			DocumentSettings2.sxr().zqe(shp_renderer, StringTable.GetString2(-231356129));
		}

		public override void FlushImageData(StringTableWriter shp_renderer)
		{
			
			// GetBuffer returns the whole underlying buffer, which can be longer than the data, so
			// Length bounds the bytes passed.
			this.mbv(_stencil.GetBuffer(), 0, (int)_stencil.Length);
			base.FlushImageData(shp_renderer);
		}

        /// 
        /// Get and Set Data rectangle
        /// 
		internal RectangleF GetBounds()
		{
			return _dataRect;
		}

		internal void SetBounds(RectangleF value)
		{
			_dataRect = value;
		}

		internal TransformMatrix GetTransform()
		{
			return _scaleMatrix;
		}

		internal void SetTransform(TransformMatrix value)
		{
			_scaleMatrix = value;
		}

		internal System.IO.MemoryStream GetImageStream()
		{
			return _stencil;
		}

		internal void SetImageStream(System.IO.MemoryStream value)
		{
			_stencil = value;
		}

	}
}
