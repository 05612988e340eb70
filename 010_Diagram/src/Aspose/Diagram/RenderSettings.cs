using Aspose.Diagram;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Diagram
{
    /// <summary>
    /// This class is to keep the master shape object in a drawing.
    /// </summary>
    /// <remarks>
    /// When a master draw to a page, Visio keep it as the a single 
    /// object(easy to select, move,scale etc) in the page shape collection. Hence the master
    /// shape should be stored for the subsequence request.
    /// </remarks>
    internal sealed class RenderSettings
    {

        /// <summary>
        /// Store all the master shape in a draing
        /// </summary>
        private readonly Hashtable _master_rend_coll = new Hashtable();

        public RenderSettings()
        {
        }

        /// <summary>
        /// Instance a master shape according current Visio shape properities. 
        /// </summary>
        /// <param name="master_shape">Master object of shape.</param>
        /// <returns>An new instance of master shape.</returns>
        public Drawing2 CreatePattern(EmbeddedImage master_shape, ToggleState shape_context)
        {

            int hash_key = ImageCrop.ComputeHash(master_shape.GetImageData(), null);
            Drawing2 m_draw_master_shape = (Drawing2)_master_rend_coll[hash_key];

            //
            // we will using the _master_rend_coll as storage
            //
            m_draw_master_shape = GraphicsRecorder.Render(master_shape.GetImageData(), new SizeF(21600, 21600), shape_context);
            _master_rend_coll[hash_key] = m_draw_master_shape;

            //
            // new instance and return back
            // 
            Drawing2 _instance_master_shape = new Drawing2();
            _instance_master_shape.Add2(m_draw_master_shape);

            RectangleF m_master_shape_real = new RectangleF(0, 0, 21600, 21600);
            if (!ImageCrop.IsNullOrZero(master_shape.GetParent()))
                m_master_shape_real = master_shape.GetParent().Crop(m_master_shape_real);



            _instance_master_shape.Fill(new TransformMatrix());
            _instance_master_shape.GetDocument().ymf(master_shape.GetLocation().X, master_shape.GetLocation().Y, MatrixOrder.Prepend);
            _instance_master_shape.GetDocument().yme(master_shape.GetSize().Width / m_master_shape_real.Width, master_shape.GetSize().Height / m_master_shape_real.Height, MatrixOrder.Prepend);
            _instance_master_shape.GetDocument().ymf(-m_master_shape_real.X, -m_master_shape_real.Y, MatrixOrder.Prepend);
            _instance_master_shape.Fill(master_shape.GetOptions());
            return _instance_master_shape;

        }
    }
}
