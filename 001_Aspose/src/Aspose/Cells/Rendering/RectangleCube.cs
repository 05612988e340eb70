/*
 * Builds the face mesh for a rectangle with a beveled top edge, rendered with a 3-D format. The
 * constructor rounds the pixel size and makes a texture twice as wide whose right half mirrors the
 * left. It scales the rectangle so its longer side spans -1 to 1, then walks inward from the outer
 * edge one pixel step at a time, emitting four sloped quads per step. It adds a ring and an
 * optional cap inside the bevel, closes with one quad over the whole rectangle, and finally
 * applies the format's rotations. Every quad goes through CreateFace with one shared running face
 * index.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    internal class RectangleCube : BaseCube
    {
        public RectangleCube(
            float width,
            float height,
            Bitmap texture,
            ThreeDFormat format3d)
        {
            // For positive sizes this rounds half up to whole pixels: 10.4 gives 10 and 10.5 gives
            // 11.
            Width = (int)(width + 0.5);
            Height = (int)(height + 0.5);

            Format3d = format3d;

            // The copy is twice as wide as the source, so texture u from 0 to 0.5 addresses the
            // source and 0.5 to 1 its mirror. The bevel faces below use the left half and the
            // closing face uses the right half.
            Texture = new Bitmap(texture.Width * 2, texture.Height);

            using (Graphics g = Graphics.FromImage(Texture))
            {
                g.DrawImage(texture, 0, 0, texture.Width, texture.Height);

                // Drawing with a negative width starting at x = 2 × source width flips the source
                // horizontally into the right half.
                g.DrawImage(texture, texture.Width + texture.Width, 0, -texture.Width, texture.Height);
            }

            //顶部棱台
            //top bevel
            float bevelWidth = (float)UnitHelper.EmuToPx(format3d.BevelTWidth);
            float bevelHeight = (float)UnitHelper.EmuToPx(format3d.BevelTHeight);
            float edgeWidth = 0f;
            float edgeHeight = 0f;
            float extrusionHeight = 0f;
            float contourWidth = 0f;
            Color contourColor = Color.Red;
            float depth = 0f;

            //正规化
            //normalize
            double s1 = Math.Max(width, height);
            // Dividing by the longer side puts the longer axis at ±1 and the shorter one at less.
            // For 200 × 100 px, s1 is 200, nx is 1, ny is 0.5, and minpx / s1 (later small) is
            // 0.5.
            double minpx = Math.Min(width, height);
            double x_normalize = depth / s1;
            double x_nbevelw = bevelWidth / s1;
            double x_nbevelh = bevelHeight / s1;
            double nx = width / s1;
            double nx1 = -nx;
            double ny = height / s1;
            double ny1 = -ny;
            double nz = 0;
            double nz1 = 0;


            // depth is 0 here, so x_normalize is 0 and every bound keeps its value. nz and nz1
            // stay 0, putting the outer rim and the closing face at z = 0.
            nx += x_normalize;
            ny += x_normalize;
            nz += x_normalize;
            ny1 += x_normalize;
            nx1 += x_normalize;
            nz1 += x_normalize;

            // The contour ring starts at three quarters of the bevel width. It is trimmed below if
            // bevel plus contour would pass the shorter half-extent.
            double x_ncontourwidth = x_nbevelw * 0.75;

            // Of these corners only indices 4 to 7 are read, by the closing face at the end.
            Vector3[] vertices = new Vector3[]
            {
                //x y   z
                new Vector3(nx1, ny, nz1),
                new Vector3(nx, ny , nz1),
                new Vector3(nx , ny1 , nz1),
                new Vector3(nx1, ny1 , nz1),

                new Vector3(nx , ny, nz),
                new Vector3(nx1 , ny, nz),
                new Vector3(nx1, ny1 , nz),
                new Vector3(nx , ny1 ,nz)
            };

            // This is one pixel in normalized units, since the longer side of s1 pixels spans 2:
            // 200 px gives 0.01. The bevel is sampled at this spacing.
            double step = 2.0 / ((double)Math.Max(width, height));
            double last_nheight = 0;

            const int level = 4;

            int xoffset = 0;

            double dx = nx - nx1;
            double dy = ny - ny1;
            double dz = nz - nz1;

            // cr is half the longer span, which is 1 after normalization. margin scales an ellipse
            // of radius cr so that the depth formula in the loop reaches exactly -x_nbevelh when k
            // + step equals x_nbevelw, because there the square root cancels the one in margin.
            double cr = Math.Max(dx, dy) / 2;
            double ccr = cr * cr;
            double se = x_nbevelh;
            double margin = x_nbevelh / Math.Sqrt(1 - ((cr - x_nbevelw) * (cr - x_nbevelw)) / ccr);
            double small = minpx / s1;
            // The bevel may not reach past half the shorter side, or opposite sides would cross.
            // The contour width is then trimmed to whatever room is left.
            if (x_nbevelw > small) x_nbevelw = small;

            if (x_nbevelw + x_ncontourwidth > small)
            {
                x_ncontourwidth = small - x_nbevelw;
            }
            // These scale a normalized inset to a texture coordinate: u = inset × texturewidth / 2
            // stays inside the left half, and v = inset × textureheight. For 200 × 100 px, small
            // is 0.5, so an inset of 0.05 gives u = 0.0125 and v = 0.05. When height is greater,
            // the two scales swap.
            double texturewidth = 0.5;
            double textureheight = 0.5 / small;
            if (height > width)
            {
                texturewidth = 0.5 / small;
                textureheight = 0.5;
            }

            //create faces

            int lenpx = (int)((x_nbevelw / step) + 1) * 16;

            if (x_nbevelw < minpx / s1)
            {
                lenpx += 16;

                if (x_nbevelw + x_ncontourwidth < minpx / s1)
                {
                    lenpx += 4;
                }
            }

            // There are 16 vertices (four quads) per bevel strip, with room for one strip beyond
            // x_nbevelw / step. On top of that come 16 for the ring quads and 4 for the cap when
            // those are added below. A bevel of 5 steps gives 6 × 16 = 96, plus 20.
            Vertex[] vertexarr = new Vertex[lenpx];

            // CreateFace advances the face index passed by ref, so this array must hold every face
            // made by the calls below. It gets half as many slots as there are vertices, plus two.
            m_faces = new CubeFace[lenpx / 2 + 2];

            //计算棱台的边
            // caculate bevel
            for (double k = 0; k < x_nbevelw; k += step)
            {
                // Each pass covers the strip from inset k to k + step. xleft and xleft_1 are the
                // strip's outer and inner x on the left side, with xleft_1 capped at the bevel
                // width.
                double xleft = nx1 + k;
                double xleft_1 = nx1 + k + Math.Min(step, x_nbevelw - k);
                // The depth at the strip's inner edge follows an elliptical profile centred at
                // inset cr. It is negative, so the bevel slopes down from z = 0, and it is clamped
                // at -x_nbevelh just below.
                double curnheight = -margin * Math.Sqrt(1 - ((k + step - cr) * (k + step - cr)) / ccr);

                if (curnheight < -se)
                {
                    curnheight = -se;
                }

                double ytop = nz + last_nheight;
                double ytop_1 = nz + curnheight;
                double zfront = ny1 + k;
                double zback = ny - k;


                // The last strip is narrowed to end exactly at x_nbevelw, so the loop's k += step
                // lands on x_nbevelw and the loop stops. The narrowed step also feeds the inner
                // offsets and texture coordinates that follow.
                if (k + step > x_nbevelw)
                    step = x_nbevelw - k;

                double stepright = k + step;

                // These are texture coordinates for the strip's outer (k) and inner (stepright)
                // edges. Left and top grow from 0; right and bottom shrink from 0.5 and 1.
                double texturewidth_left = k * texturewidth / 2;
                double texturewidth_left_1 = stepright * (texturewidth) / 2;
                double texturewidth_right = (1 - k * texturewidth) / 2;
                double texturewidth_right_1 = (1 - stepright * texturewidth) / 2;
                double textureheight_top = k * textureheight;
                double textureheight_top_1 = stepright * textureheight;
                double textureheight_bottom = 1 - k * textureheight;
                double textureheight_bottom_1 = 1 - stepright * textureheight;


                //ltop
                vertexarr[xoffset++] = new Vertex(new Vector3(xleft, zback, ytop), texturewidth_left, textureheight_top);
                //lbottom
                vertexarr[xoffset++] = new Vertex(new Vector3(xleft_1, zback - step, ytop_1), texturewidth_left_1, textureheight_top_1);
                //rbottom
                vertexarr[xoffset++] = new Vertex(new Vector3(xleft_1, zfront + step, ytop_1), texturewidth_left_1, textureheight_bottom_1);
                //rtop
                vertexarr[xoffset++] = new Vertex(new Vector3(xleft, zfront, ytop), texturewidth_left, textureheight_bottom);

                //ltop
                xleft = nx1 + k;
                // The second quad is the strip along y = ny1 + k, spanning from the left inset to
                // the right inset. Together with the other three quads of the pass it forms a
                // closed frame.
                double xright = nx - k;
                zfront = ny1 + k;
                zback = ny1 + (k + step);

                vertexarr[xoffset++] = new Vertex(new Vector3(xleft + step, zback, ytop_1), texturewidth_left_1, textureheight_bottom_1);
                //rbottom
                vertexarr[xoffset++] = new Vertex(new Vector3(xright - step, zback, ytop_1), texturewidth_right_1, textureheight_bottom_1);
                //rtop
                vertexarr[xoffset++] = new Vertex(new Vector3(xright, zfront, ytop), texturewidth_right, textureheight_bottom);
                //ltop
                vertexarr[xoffset++] = new Vertex(new Vector3(xleft, zfront, ytop), texturewidth_left, textureheight_bottom);

                //ltop
                xleft = nx - k;
                // The third quad is the strip at x = nx − k, mirroring the first.
                xright = nx - (k + step);
                zfront = ny1 + k;
                zback = ny - k;

                vertexarr[xoffset++] = new Vertex(new Vector3(xleft, zback, ytop), texturewidth_right, textureheight_top);
                //lbottom
                vertexarr[xoffset++] = new Vertex(new Vector3(xleft, zfront, ytop), texturewidth_right, textureheight_bottom);
                //rbottom
                vertexarr[xoffset++] = new Vertex(new Vector3(xright, zfront + step, ytop_1), texturewidth_right_1, textureheight_bottom_1);
                //rtop
                vertexarr[xoffset++] = new Vertex(new Vector3(xright, zback - step, ytop_1), texturewidth_right_1, textureheight_top_1);

                //ltop
                xleft = nx1 + k;
                // The fourth quad is the strip along y = ny − k.
                xright = nx - k;
                zfront = ny - k;
                double zfront_1 = ny - (k + step);

                vertexarr[xoffset++] = new Vertex(new Vector3(xleft, zfront, ytop), texturewidth_left, textureheight_top);
                //lbottom
                vertexarr[xoffset++] = new Vertex(new Vector3(xright, zfront, ytop), texturewidth_right, textureheight_top);
                //rbottom
                vertexarr[xoffset++] = new Vertex(new Vector3(xright - step, zfront_1, ytop_1), texturewidth_right_1, textureheight_top_1);
                //rtop
                vertexarr[xoffset++] = new Vertex(new Vector3(xleft + step, zfront_1, ytop_1), texturewidth_left_1, textureheight_top_1);

                // This depth is carried to the next pass as its outer-edge depth, so adjacent
                // strips share an edge height.
                last_nheight = curnheight;
            }

            int m_faceindex = 0;

            // Reads the vertices back 16 at a time, as four quads per pass in the order they were
            // stored. One face index is threaded through all four calls.
            for (int x = 0; x < xoffset; x += level * 4)
            {
                int tt = m_faceindex;

                CreateFace(ref tt,
                    vertexarr[x + 0],
                    vertexarr[x + 1],
                    vertexarr[x + 2],
                    vertexarr[x + 3]);

                CreateFace(ref tt,
                    vertexarr[x + 0 + 4],
                    vertexarr[x + 1 + 4],
                    vertexarr[x + 2 + 4],
                    vertexarr[x + 3 + 4]);

                CreateFace(ref tt,
                   vertexarr[x + 0 + 8],
                   vertexarr[x + 1 + 8],
                   vertexarr[x + 2 + 8],
                   vertexarr[x + 3 + 8]);

                CreateFace(ref tt,
                   vertexarr[x + 0 + 12],
                   vertexarr[x + 1 + 12],
                   vertexarr[x + 2 + 12],
                   vertexarr[x + 3 + 12]);


                m_faceindex = tt;
            }

            // These are the corners of two inner rectangles. Indices 0, 1, 4 and 5 sit at inset
            // x_nbevelw and depth -x_nbevelh, where the bevel ends. Indices 2, 3, 6 and 7 sit at
            // inset x_nbevelw + x_ncontourwidth, back at z = nz.
            Vector3[] addvertices = new Vector3[]{
                new Vector3(nx1 + x_nbevelw, ny1 + x_nbevelw, nz - se),
                new Vector3(nx1 + x_nbevelw, ny - x_nbevelw, nz - se),
                new Vector3(nx1 + x_nbevelw+x_ncontourwidth, ny - x_nbevelw - x_ncontourwidth, nz),
                new Vector3(nx1 + x_nbevelw+x_ncontourwidth, ny1 + x_nbevelw+x_ncontourwidth , nz),
                new Vector3(nx - x_nbevelw, ny - x_nbevelw, nz - se),
                new Vector3(nx - x_nbevelw, ny1 + x_nbevelw, nz - se),
                new Vector3(nx - x_nbevelw-x_ncontourwidth , ny1 + x_nbevelw+x_ncontourwidth, nz),
                new Vector3(nx - x_nbevelw-x_ncontourwidth, ny - x_nbevelw - x_ncontourwidth , nz),
            };

            // The ring is built only when the bevel stops short of half the shorter side.
            // Otherwise there is no room inside the bevel.
            if (x_nbevelw < minpx / s1)
            {
                int forigin = xoffset;

                // These use the same texture mapping as the strips, evaluated at the bevel's inner
                // edge and at the contour's inner edge.
                double texturewidth_left = x_nbevelw * texturewidth / 2;
                double texturewidth_left_1 = (x_nbevelw + x_ncontourwidth) * texturewidth / 2;
                double texturewidth_right = (1 - x_nbevelw * texturewidth) / 2;
                double texturewidth_right_1 = (1 - (x_ncontourwidth + x_nbevelw) * texturewidth) / 2;
                double textureheight_top = x_nbevelw * textureheight;
                double textureheight_top_1 = (x_ncontourwidth + x_nbevelw) * textureheight;
                double textureheight_bottom = 1 - x_nbevelw * textureheight;
                double textureheight_bottom_1 = 1 - (x_ncontourwidth + x_nbevelw) * textureheight;

                //left
                vertexarr[xoffset++] = new Vertex(addvertices[0], texturewidth_left, textureheight_bottom);
                vertexarr[xoffset++] = new Vertex(addvertices[1], texturewidth_left, textureheight_top);
                vertexarr[xoffset++] = new Vertex(addvertices[2], texturewidth_left_1, textureheight_top_1);
                vertexarr[xoffset++] = new Vertex(addvertices[3], texturewidth_left_1, textureheight_bottom_1);

                //back
                vertexarr[xoffset++] = new Vertex(addvertices[3], texturewidth_left_1, textureheight_bottom_1);
                vertexarr[xoffset++] = new Vertex(addvertices[6], texturewidth_right_1, textureheight_bottom_1);
                vertexarr[xoffset++] = new Vertex(addvertices[5], texturewidth_right, textureheight_bottom);
                vertexarr[xoffset++] = new Vertex(addvertices[0], texturewidth_left, textureheight_bottom);

                //right
                vertexarr[xoffset++] = new Vertex(addvertices[4], texturewidth_right, textureheight_top);
                vertexarr[xoffset++] = new Vertex(addvertices[5], texturewidth_right, textureheight_bottom);
                vertexarr[xoffset++] = new Vertex(addvertices[6], texturewidth_right_1, textureheight_bottom_1);
                vertexarr[xoffset++] = new Vertex(addvertices[7], texturewidth_right_1, textureheight_top_1);

                //front
                vertexarr[xoffset++] = new Vertex(addvertices[1], texturewidth_left, textureheight_top);
                vertexarr[xoffset++] = new Vertex(addvertices[4], texturewidth_right, textureheight_top);
                vertexarr[xoffset++] = new Vertex(addvertices[7], texturewidth_right_1, textureheight_top_1);
                vertexarr[xoffset++] = new Vertex(addvertices[2], texturewidth_left_1, textureheight_top_1);

                // forigin marks where the ring's 16 vertices start, so the faces read them back
                // from there.
                int t = m_faceindex;

                CreateFace(ref t,
                    vertexarr[forigin + 0],
                    vertexarr[forigin + 1],
                    vertexarr[forigin + 2],
                    vertexarr[forigin + 3]);

                CreateFace(ref t,
                    vertexarr[forigin + 0 + 4],
                    vertexarr[forigin + 1 + 4],
                    vertexarr[forigin + 2 + 4],
                    vertexarr[forigin + 3 + 4]);

                CreateFace(ref t,
                   vertexarr[forigin + 0 + 8],
                   vertexarr[forigin + 1 + 8],
                   vertexarr[forigin + 2 + 8],
                   vertexarr[forigin + 3 + 8]);

                CreateFace(ref t,
                   vertexarr[forigin + 0 + 12],
                   vertexarr[forigin + 1 + 12],
                   vertexarr[forigin + 2 + 12],
                   vertexarr[forigin + 3 + 12]);

                m_faceindex = t;

                // A flat cap joins the inner contour corners only when bevel plus contour still
                // leaves a gap. Its four vertices sit at forigin + 16 to 19, matching the extra 4
                // counted into lenpx.
                if (x_nbevelw + x_ncontourwidth < minpx / s1)
                {
                    //棱台的边框的边
                    //caculate rim of bevel
                    vertexarr[xoffset++] = new Vertex(addvertices[2], texturewidth_left_1, textureheight_top_1);
                    vertexarr[xoffset++] = new Vertex(addvertices[7], texturewidth_right_1, textureheight_top_1);
                    vertexarr[xoffset++] = new Vertex(addvertices[6], texturewidth_right_1, textureheight_bottom_1);
                    vertexarr[xoffset++] = new Vertex(addvertices[3], texturewidth_left_1, textureheight_bottom_1);

                    int t1 = m_faceindex;

                    CreateFace(ref t1,
                       vertexarr[forigin + 16],
                       vertexarr[forigin + 17],
                       vertexarr[forigin + 18],
                       vertexarr[forigin + 19]);

                    m_faceindex = t1;
                }
            }

            //底面,填第五面
            //end of cube
            int t2 = m_faceindex;

            // This quad covers the full outer rectangle at z = nz using the mirrored right half of
            // the texture. u runs from 0.5 at nx to 1 at nx1.
            CreateFace(ref t2,
                new Vertex(vertices[4], 0.5, 0),
                new Vertex(vertices[5], 1, 0),
                new Vertex(vertices[6], 1, 1),
                new Vertex(vertices[7], 0.5, 1)
                );

            // Called last, after every face has been created.
            Rotate(format3d.RotationX, format3d.RotationY, format3d.RotationZ);
        }
    }
}
