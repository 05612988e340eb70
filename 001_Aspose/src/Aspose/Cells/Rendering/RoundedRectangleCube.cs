/*
 * Builds a textured 3D mesh for a rounded-rectangle shape with a top bevel. The constructor sets
 * the size and builds a double-width texture whose right half is a mirrored copy of the input. It
 * then maps the shape, and its place in its group, into coordinates where the group's longer side
 * spans -1 to 1, picks one of two face builders by the top bevel type, and finally calls Rotate
 * with the format's three rotation angles. Both builders fill one preallocated vertex array in two
 * regions: straight bevel strips from index 0 and corner arcs from a reserved start index. Each
 * run of four vertices becomes a face through CreateFace with one shared counter, and the builders
 * end with any flat inner floor and a flat top face at maxZ.
 */
using Aspose.Cells.Drawing;
using System;
using System.Drawing;

namespace Aspose.Cells.Rendering
{

    /// <summary>
    /// Width, Height, Format3d, Texture, m_faces, CreateFace and Rotate are not declared here, so
    /// they come from BaseCube; this type supplies only the constructor and the two bevel mesh
    /// builders.
    /// </summary>
    internal class RoundedRectangleCube : BaseCube
    {
        /// <summary>
        /// diameter is in the same pixel units as groupRect; it is divided by the group's longer
        /// side below and reaches the builders as their r parameter, the corner arc radius.
        /// </summary>
        public RoundedRectangleCube(float diameter, RectangleF/*その図形の*/ shapeRect, RectangleF/*グループ化してたらグループ全体の矩形。 グループ化されていなければ図形の矩形と等しい*/ groupRect, Bitmap texture, ThreeDFormat format3d)
        {
            // Rounds the shape size to the nearest whole pixel for non-negative sizes; the
            // builders use these values, not groupRect, to set the texture aspect.
            Width = (int)(shapeRect.Width + 0.5);
            Height = (int)(shapeRect.Height + 0.5);

            Format3d = format3d;

            // The left half holds the texture as given and the right half a horizontally mirrored
            // copy, because drawing with a negative width from x = 2 * texture.Width runs
            // leftward. Bevel faces sample the left half, and the top face samples the right half
            // from u = 1.0 down to 0.5, so both show the image the right way round.
            Texture = new Bitmap(texture.Width * 2, texture.Height);
            using (Graphics g = Graphics.FromImage(Texture))
            {
                g.DrawImage(texture, 0, 0, texture.Width, texture.Height);
                g.DrawImage(texture, texture.Width + texture.Width, 0, -texture.Width, texture.Height);
            }
            // Bevel width and height arrive in EMU and are converted to pixels before being
            // normalised by the group's longer side.
            float tbw = (float)Cells.Rendering.UnitHelper.EmuToPx(format3d.BevelTWidth);
            float tbh = (float)Cells.Rendering.UnitHelper.EmuToPx(format3d.BevelTHeight);
            float r = 0;

            // All geometry is normalised by the group's longer side, so the group fits a square of
            // side dia centred on the origin; dividing by dia / 2 maps that square to -1..1.
            double dia = Math.Max(groupRect.Width, groupRect.Height);
            double ratio = r / dia;
            double tbwRatio = tbw / dia;
            double tbhRatio = tbh / dia;
            PointF pos = new PointF();
            // An ungrouped shape starts at the corner of that square; a grouped one is offset by
            // its own X and Y.
            if (groupRect != shapeRect)
            {
                pos.X = shapeRect.X;
                pos.Y = shapeRect.Y;
            }
            // Example for an ungrouped 200 x 100 shape: dia = 200, so maxX = (0 + 200 - 100 + 0) /
            // 100 = 1 and minX = -1. The centring term (200 - 100) / 2 gives maxY = 0.5 and minY =
            // -0.5, so the shorter side is centred in the square.
            double maxX = ((double)pos.X + shapeRect.Width - dia / 2d + (dia - groupRect.Width) / 2d) / (dia / 2d);
            double minX = ((double)pos.X - dia / 2d + (dia - groupRect.Width) / 2d) / (dia / 2d);
            double maxY = ((double)pos.Y + shapeRect.Height - dia / 2d + (dia - groupRect.Height) / 2d) / (dia / 2d);
            double minY = ((double)pos.Y - dia / 2d + (dia - groupRect.Height) / 2d) / (dia / 2d);
            // The top face is placed at maxZ and the bevel is carved downward from minZ; both
            // start at zero here, so the bevel lies below the top face's plane.
            double maxZ = 0;
            double minZ = 0;
            maxX += ratio;
            maxY += ratio;
            maxZ += ratio;
            minY += ratio;
            minX += ratio;
            minZ += ratio;

            // The shape diameter divided by the group's longer side; the builders use it as the
            // corner arc radius r.
            float dimater = (float)(diameter / dia);
            // RelaxedInset gets the grooved inset builder; SoftRound and every other bevel type
            // use the rounded profile.
            switch (format3d.TopBevelType)
            {
                case BevelType.RelaxedInset: CreateRelaxedInsetFace(minX, maxX, minY, maxY, minZ, maxZ, tbwRatio, tbhRatio, dimater); break;
                case BevelType.SoftRound: CreateRoundFace(minX, maxX, minY, maxY, minZ, maxZ, tbwRatio, tbhRatio, dimater); break;
                default: CreateRoundFace(minX, maxX, minY, maxY, minZ, maxZ, tbwRatio, tbhRatio, dimater); break;
            }

            // Rotate is called only after m_faces has been filled, with the three rotation angles
            // from the format.
            Rotate(format3d.RotationX, format3d.RotationY, format3d.RotationZ);
        }

        /// <summary>
        /// 斜面部分を円形にする
        /// </summary>
        void CreateRoundFace(double minX, double maxX, double minY, double maxY, double minZ, double maxZ, double tbw, double tbh, double r)
        {
            double dia = Math.Max(Width, Height);   //直径
            // Width and Height are pixel sizes, so min / dia is the ratio of the shorter side to
            // the longer one; for an ungrouped shape it is also half the shorter side in
            // normalised units.
            double min = Math.Min(Width, Height);
            // The corner loop walks inward only min(r, tbw), so a corner radius smaller than the
            // bevel ends where the straight strips take over.
            double tbr = Math.Min(r, tbw);       //半径をベベルの幅に補正
            // Only the four maxZ corners (indices 4 to 7) are used, for the flat top face at the
            // end.
            var ptsq = new Vector3[8]{
                new Vector3(minX, maxY, minZ),
                new Vector3(maxX, maxY, minZ),
                new Vector3(maxX, minY, minZ),
                new Vector3(minX, minY, minZ),
                new Vector3(maxX, maxY, maxZ),
                new Vector3(minX, maxY, maxZ),
                new Vector3(minX, minY, maxZ),
                new Vector3(maxX, minY, maxZ),
            };
            // Step used by the size estimate and by the strips once the cosine spacing passes 90
            // degrees; bvlW is rewritten inside every loop body before it is used.
            double topbvlWidth = tbw / 50;
            double bvlW = topbvlWidth;

            // Angular step in degrees for corner slices, never below 0.5. For example, r = 0.1 on
            // a 200-pixel shape gives 0.1, which is raised to 0.5, so a quarter circle gets 180
            // slices.
            double aw = Math.Max(0.5, r * dia / 200);

            double deg = 0;

            int vt = 0;
            double wid = (maxX - minX);
            double hei = (maxY - minY);

            // Half the longer normalised extent. It is the radius whose cosine spacing sets the
            // strip widths and the semi-axis of the elliptic depth profile.
            double max = Math.Max(wid, hei) / 2;
            double chSq = max * max;
            // Scales the ellipse so that z = -chZ * sqrt(1 - (je - max)^2 / max^2) is 0 at the
            // outer edge (je = 0) and exactly -tbh at je = tbw, giving a rounded drop of depth tbh
            // across the bevel width.
            double chZ = tbh / Math.Sqrt(1 - (max - tbw) * (max - tbw) / chSq);

            // Texture scale: the longer axis gets 0.5, so its full span maps to u 0..0.5 or v
            // 0..1. For 200 x 100, tbxi = 0.5 and sizeY = 1, so y in -0.5..0.5 maps to v 0..1 and
            // x in -1..1 maps to u = (x - minX) * 0.5 / 2 in 0..0.5.
            double tbxi = min / dia;
            double sizeX = 0.5;
            double sizeY = 0.5 / tbxi;
            if (Height > Width) { sizeX = 0.5 / tbxi; sizeY = 0.5; }

            // Vertex capacity estimate. The block up to sideStartPos is reserved for the straight
            // strips, at 16 vertices per step (four edges of four vertices), and the corner block
            // starts at sideStartPos.
            int sideFaces = ((int)((90d / aw) + Math.Max(0, (tbw - r) / bvlW)+0.5)) * 16;
            int sideStartPos = sideFaces;
            int sideEndPos = sideStartPos;

            // Adds room for the corner quads: the number of slices per quarter turn times an
            // estimate of ring steps, with 16 vertices per ring (one quad per corner).
            sideFaces += ((int)((90d / aw) + 0.5)) * ((int)((ShapeMath.ToDegrees(Math.Acos(1d - tbr / max)) / aw + Math.Max(0, (tbr - r) / bvlW)+1d) * 16d + 0.5));
            // When the bevel is narrower than min / dia, a flat floor remains. This reserves room
            // for the inner-arc strips if the corner radius exceeds the bevel, plus four vertices
            // for the central rectangle.
            if (tbw < min / dia)
            {
                if (r > tbw)
                {
                    sideFaces += ((int)((90d / aw) + 0.5)) * 8;
                }
                sideFaces += 4;
            }
            // One array holds both regions: straight strips are written from index 0 up to vt, and
            // corner quads from sideStartPos up to sideEndPos.
            var sidePts = new Vertex[sideFaces];
            m_faces = new CubeFace[sideFaces / 2 + 2];
            // Depth of the previous straight strip's inner edge, so each strip starts where the
            // last one ended and the profile has no gaps.
            double prevZ = 0;
            // Corner fans: each aw-degree slice of a quarter circle is walked inward ring by ring.
            // The geometry is built for the top-left corner, centred at (minX + r, maxY - r), and
            // mirrored to the other three corners.
            for (double i = 0; i < 90; i += aw)
            {
                double degBg = Math.PI / 180 * i;
                double degEnd = Math.PI / 180 * ((i + aw) > 90 ? 90 : (i + aw));
                double ltX = Math.Cos(degBg) * r;
                double ltX2e = Math.Cos(degEnd) * r;
                double prevTopZ = 0;
                deg = 0;
                // deg restarts for each slice, so every slice uses the same ring spacing as the
                // straight strips.
                for (double j = 0; j < tbr; j += bvlW)
                {
                    deg += aw;
                    // Cosine spacing makes je = max * (1 - cos(deg)), a sample of a circle of
                    // radius max taken every aw degrees, so rings are thin near the outer edge
                    // where the profile drops fastest. Past 90 degrees the step falls back to tbw
                    // / 50. For example, max = 1 and aw = 0.5 give a first je of about 0.000038.
                    bvlW = deg > 90 ? topbvlWidth : (max - max * Math.Cos(ShapeMath.ToRadians(deg)) - j);
                    double je = j + bvlW;

                    // x moves linearly from the outer arc at j = 0 to the arc centre at j = r;
                    // with dx = x - minX, this is dx = r - cos(theta) * (r - j).
                    double tlnX = minX + r - ltX + (ltX * j / r);
                    double trnX = minX + r - ltX2e + (ltX2e * j / r);
                    double trnX2 = minX + r - ltX2e + (ltX2e * je / r);
                    double tlnX2 = minX + r - ltX + (ltX * je / r);
                    // This expression equals (r - j)^2 - (r - dx)^2, so its square root is
                    // sin(theta) * (r - j) and each point lies on a circle of radius r - j around
                    // the corner centre. Negative values come only from rounding and are clamped
                    // to 0 before the square root.
                    double tlsX2 = j * j - 2 * r * j + 2 * r * (tlnX - minX) - (tlnX - minX) * (tlnX - minX);
                    double trsX2 = j * j - 2 * r * j + 2 * r * (trnX - minX) - (trnX - minX) * (trnX - minX);
                    double trnX4 = je * je - 2 * r * je + 2 * r * (trnX2 - minX) - (trnX2 - minX) * (trnX2 - minX);
                    double tlnX4 = je * je - 2 * r * je + 2 * r * (tlnX2 - minX) - (tlnX2 - minX) * (tlnX2 - minX);
                    if (tlsX2 < 0) tlsX2 = 0;
                    if (trsX2 < 0) trsX2 = 0;
                    if (trnX4 < 0) trnX4 = 0;
                    if (tlnX4 < 0) tlnX4 = 0;
                    double tly = maxY - r + Math.Sqrt(tlsX2);
                    double try_ = maxY - r + Math.Sqrt(trsX2);
                    double trY = maxY - r + Math.Sqrt(trnX4);
                    double tlY = maxY - r + Math.Sqrt(tlnX4);

                    // Same elliptic profile as chZ, evaluated at the ring's inner edge je and
                    // clamped to -tbh once je passes tbw.
                    double z2 = -chZ * Math.Sqrt(1.0 - (je - max) * (je - max) / chSq);
                    if (z2 < -tbh)
                    {
                        z2 = -tbh;
                    }
                    // The outer edge reuses the previous ring's depth so adjacent rings share an
                    // edge.
                    double zi = minZ + prevTopZ;
                    double zo = minZ + z2;

                    // Texture coordinates follow position, with u = (x - minX) * sizeX / 2 and v =
                    // (maxY - y) * sizeY, so each vertex samples the unmirrored left half at its
                    // own place.
                    double tlPosX = (tlnX - minX) * sizeX / 2;
                    double try_PosX = (trnX - minX) * sizeX / 2;
                    double  trPosX = (trnX2 - minX) * sizeX / 2;
                    double tlPosX2 = (tlnX2 - minX) * sizeX / 2;
                    double tlPosY = (maxY - tly) * sizeY;
                    double try_PosY = (maxY - try_) * sizeY;
                    double trPosY = (maxY - trY) * sizeY;
                    double tlPosY2 = (maxY - tlY) * sizeY;

                    // Top-left quad, in order: slice end at ring start, slice end at ring end,
                    // slice start at ring end, slice start at ring start.
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX, try_, zi), try_PosX, try_PosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX2, trY, zo), trPosX, trPosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX2, tlY, zo), tlPosX2, tlPosY2);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX, tly, zi), tlPosX, tlPosY);

                    // Mirrored across the vertical centre line (x' = minX + maxX - x) for the
                    // top-right corner. The quad is listed in reverse cyclic order, which undoes
                    // the mirror's orientation flip so it winds like the top-left quad.
                    double trnX3 = maxX + minX - tlnX; double tlnX3 = maxX + minX - trnX;
                    double trnX5 = maxX + minX - trnX2; double tlnX5 = maxX + minX - tlnX2;
                    double tlPosX3 = (tlnX3 - minX) * sizeX / 2; double tlPosX5 = (tlnX5 - minX) * sizeX / 2;
                    double try_PosX2 = (trnX3 - minX) * sizeX / 2; double trPosX2 = (trnX5 - minX) * sizeX / 2;
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX5, trY, zo), trPosX2, trPosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX3, try_, zi), tlPosX3, try_PosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX3, tly, zi), try_PosX2, tlPosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX5, tlY, zo), tlPosX5, tlPosY2);

                    // Mirrored across the horizontal centre line for the bottom corners. The
                    // bottom-right quad, mirrored twice, keeps the original order; the bottom-left
                    // quad, mirrored once, is reversed.
                    double tlyM = maxY + minY - tly;
                    double try_M = maxY + minY - try_;
                    double trYM = maxY + minY - trY;
                    double tlYM = maxY + minY - tlY;
                    double tbtly = (maxY - tlyM) * sizeY;
                    double tbtry = (maxY - try_M) * sizeY;
                    double tbtrY = (maxY - trYM) * sizeY;
                    double tbtlY = (maxY - tlYM) * sizeY;

                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX3, try_M, zi), tlPosX3, tbtry);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX5, trYM, zo), trPosX2, tbtrY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX5, tlYM, zo), tlPosX5, tbtlY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX3, tlyM, zi), try_PosX2, tbtly);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX2, trYM, zo), trPosX, tbtrY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX, try_M, zi), try_PosX, tbtry);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX, tlyM, zi), tlPosX, tbtly);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX2, tlYM, zo), tlPosX2, tbtlY);
                    prevTopZ = z2;
                }
            }
            // Straight strips along the four edges use the same cosine spacing; the last strip is
            // clipped to end exactly at tbw and the loop stops after it.
            deg = 0;
            for (double j = 0; j <= tbw; j += bvlW)
            {
                deg += aw;
                bvlW = deg > 90 ? topbvlWidth : (max - max * Math.Cos(ShapeMath.ToRadians(deg)) - j);
                double je = j + bvlW;
                bool shin = false;
                if (je > tbw)
                {
                    je = tbw;
                    shin = true;
                }
                // Strips start r in from each end, where the corner fans stop. Once j exceeds r,
                // the strip is shortened by j instead, so the straight pieces meet at a mitre.
                double h1size = Math.Max(r, j);
                double h2sta = Math.Max(r, je);

                // Left strip: x runs from minX + j to minX + je and y lies between the two
                // shortened ends; the right strip mirrors it.
                double tljX = minX + j;
                double tljX2 = minX + je;
                double tlY = minY + h1size;
                double tly = minY + h2sta;
                double try_ = maxY - h2sta;
                double trY = maxY - h1size;

                double z2 = -chZ * Math.Sqrt(1.0 - (je - max) * (je - max) / chSq);
                if (z2 < -tbh) z2 = -tbh;

                double zi = minZ + prevZ;
                double zo = minZ + z2;

                double tlPosX = j * sizeX / 2; double tlPosX2 = je * sizeX / 2;
                // On the right side, u is measured back from 0.5, the right edge of the left
                // texture half.
                double try_PosX = (1 - j * sizeX) / 2; double trPosX = (1 - je * sizeX) / 2;
                double tlPosY = h1size * sizeY; double try_PosY = h2sta * sizeY;
                double trPosY = 1 - h2sta * sizeY; double tlPosY2 = 1 - h1size * sizeY;

                sidePts[vt++] = new Vertex(new Vector3(tljX, trY, zi), tlPosX, tlPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, try_, zo), tlPosX2, try_PosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), tlPosX2, trPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), tlPosX, tlPosY2);

                tljX = maxX - j; tljX2 = maxX - je;
                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), try_PosX, tlPosY2);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), trPosX, trPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, try_, zo), trPosX, try_PosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX, trY, zi), try_PosX, tlPosY);

                // Top and bottom strips swap the roles: the inset j moves y and the end offset h
                // moves x.
                tljX = minX + h1size; tljX2 = minX + h2sta;
                double trjX = maxX - h1size; double trjX2 = maxX - h2sta;
                tlY = maxY - j; tly = maxY - je;

                tlPosX = h1size * sizeX / 2;
                tlPosX2 = h2sta * sizeX / 2;
                try_PosX = (1 - h1size * sizeX) / 2;
                trPosX = (1 - h2sta * sizeX) / 2;

                tlPosY = j * sizeY;
                try_PosY = je * sizeY;
                trPosY = 1 - j * sizeY;
                tlPosY2 = 1 - je * sizeY;

                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), tlPosX, tlPosY);
                sidePts[vt++] = new Vertex(new Vector3(trjX, tlY, zi), try_PosX, tlPosY);
                sidePts[vt++] = new Vertex(new Vector3(trjX2, tly, zo), trPosX, try_PosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), tlPosX2, try_PosY);

                tlY = minY + j; tly = minY + je;
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), tlPosX2, tlPosY2);
                sidePts[vt++] = new Vertex(new Vector3(trjX2, tly, zo), trPosX, tlPosY2);
                sidePts[vt++] = new Vertex(new Vector3(trjX, tlY, zi), try_PosX, trPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), tlPosX, trPosY);
                prevZ = z2;
                if (shin)
                {
                    break;
                }
            }
            // cnt is passed by reference to every CreateFace call below, so strips, corners, floor
            // and top all share one counter that carries from each call to the next.
            int cnt = 0;
            // Each run of four vertices is one quad: first the straight strips, then the corner
            // block.
            for (int i = 0; i < vt; i += 4)
            {
                 CreateFace(ref cnt, sidePts[i], sidePts[i + 1], sidePts[i + 2], sidePts[i + 3]);
            }
            for (int i = sideStartPos; i < sideEndPos; i += 4)
            {
                 CreateFace(ref cnt, sidePts[i], sidePts[i + 1], sidePts[i + 2], sidePts[i + 3]);
            }

            // The bevel stops short of the centre, so a flat floor at depth tbh remains inside it.
            if (tbw < min / dia)
            {
                int pt = vt;
                double z2 = minZ - tbh; double x1 = 0; double x4 = 0; double y1 = 0; double y2 = 0; double y3 = 0; double y4 = 0;
                // Rounded ends of the floor use arcs of radius r - tbw around the same corner
                // centres. Each slice makes a vertical strip from the top arc to the bottom arc on
                // the left, then its mirror on the right.
                if (r > tbw)
                {
                    for (double i = 0; i < 90; i += aw)
                    {
                        double radian1 = Math.PI / 180 * i;
                        double radian2 = Math.PI / 180 * ((i + aw) > 90 ? 90 : (i + aw));
                        double rr = r - tbw;
                        double lX = Math.Cos(radian1) * rr;
                        double lX2 = Math.Cos(radian2) * rr;
                        double y1sta = Math.Sin(radian1) * rr;
                        double y1end = Math.Sin(radian2) * rr;
                        double x1Sta = minX + r - lX;
                        double x1End = minX + r - lX2;
                        double y1Sta = maxY - r + y1sta;
                        double y2Sta = maxY - r + y1end;
                        double y3End = minY + r - y1end;
                        double y3Sta = minY + r - y1sta;
                        x1 = (x1Sta - minX) * sizeX / 2;
                        x4 = (x1End - minX) * sizeX / 2;
                        y1 = (maxY - y1Sta) * sizeY;
                        y2 = (maxY - y2Sta) * sizeY;
                        y3 = (maxY - y3End) * sizeY;
                        y4 = (maxY - y3Sta) * sizeY;
                        sidePts[vt++] = new Vertex(new Vector3(x1Sta, y1Sta, z2), x1, y1);
                        sidePts[vt++] = new Vertex(new Vector3(x1End, y2Sta, z2), x4, y2);
                        sidePts[vt++] = new Vertex(new Vector3(x1End, y3End, z2), x4, y3);
                        sidePts[vt++] = new Vertex(new Vector3(x1Sta, y3Sta, z2), x1, y4);
                        x1Sta = maxX - r + lX;
                        x1End = maxX - r + lX2;
                        x1 = (x1Sta - minX) * sizeX / 2;
                        x4 = (x1End - minX) * sizeX / 2;
                        sidePts[vt++] = new Vertex(new Vector3(x1End, y2Sta, z2), x4, y2);
                        sidePts[vt++] = new Vertex(new Vector3(x1Sta, y1Sta, z2), x1, y1);
                        sidePts[vt++] = new Vertex(new Vector3(x1Sta, y3Sta, z2), x1, y4);
                        sidePts[vt++] = new Vertex(new Vector3(x1End, y3End, z2), x4, y3);
                    }
                    for (int i = pt; i < vt; i += 4)
                    {
                        CreateFace(ref cnt, sidePts[i], sidePts[i + 1], sidePts[i + 2], sidePts[i + 3]);
                    }
                }

                //ベベル以外のメインの左右の四角外側
                pt = vt;
                // The central rectangle spans between the floor's rounded ends, or between the
                // bevel edges when r does not exceed tbw.
                double widPart = Math.Max(r, tbw);
                x1 = widPart * sizeX / 2;
                x4 = (maxX - minX - widPart) * sizeX / 2;
                y1 = tbw * sizeY;
                y4 = (maxY - minY - tbw) * sizeY;
                sidePts[vt++] = new Vertex(new Vector3(minX + widPart, maxY - tbw, z2), x1, y1);
                sidePts[vt++] = new Vertex(new Vector3(maxX - widPart, maxY - tbw, z2), x4, y1);
                sidePts[vt++] = new Vertex(new Vector3(maxX - widPart, minY + tbw, z2), x4, y4);
                sidePts[vt++] = new Vertex(new Vector3(minX + widPart, minY + tbw, z2), x1, y4);
                CreateFace(ref cnt, sidePts[pt], sidePts[pt + 1], sidePts[pt + 2], sidePts[pt + 3]);
            }
            // Flat top face over the whole rectangle at maxZ. u runs from 1.0 at minX to 0.5 at
            // maxX, reading the mirrored right half so the image appears unflipped.
            CreateFace(ref cnt,
                    new Vertex(ptsq[4], 0.5, 0),
                    new Vertex(ptsq[5], 1.0, 0),
                    new Vertex(ptsq[6], 1.0, 1),
                    new Vertex(ptsq[7], 0.5, 1));
        }

        /// <summary>
        /// 斜面部分を拡張した細長四角のベベル形状にする。空白幅が広いので通常のRectangleベベル時に斜角の面を四角の4つの辺の星型に分解せず、拡張して3D表示
        /// </summary>
        void CreateRelaxedInsetFace(double minX, double maxX, double minY, double maxY, double minZ, double maxZ, double tbw, double tbh, double r)
        {
            double dia = Math.Max(Width, Height);   //直径
            double min = Math.Min(Width, Height);
            double tbr = Math.Min(r, tbw);       //半径をベベルの幅に補正
            // Width of the second, rising slope of the inset, equal to the bevel width.
            double tbeh = tbw;
            var ptsq = new Vector3[8]{
                new Vector3(minX, maxY, minZ),
                new Vector3(maxX, maxY, minZ),
                new Vector3(maxX, minY, minZ),
                new Vector3(minX, minY, minZ),
                new Vector3(maxX, maxY, maxZ),
                new Vector3(minX, maxY, maxZ),
                new Vector3(minX, minY, maxZ),
                new Vector3(maxX, minY, maxZ),
            };
            // Fixed step: both loops here use uniform strips of tbw / 50 instead of cosine
            // spacing.
            double topbvlWidth = tbw / 50;

            double aw = Math.Max(0.5, r * dia / 200);

            int vt = 0;
            double wid = (maxX - minX);
            double hei = (maxY - minY);

            double max = Math.Max(wid, hei) / 2;
            double chSq = max * max;
            // Same elliptic depth profile as in the round builder: 0 at the outer edge and -tbh at
            // tbw.
            double chZ = tbh / Math.Sqrt(1 - (max - tbw) * (max - tbw) / chSq);

            double tbxi = min / dia;
            double sizeX = 0.5;
            double sizeY = 0.5 / tbxi;
            if (Height > Width) { sizeX = 0.5 / tbxi; sizeY = 0.5; }
            // tbw / (tbw / 50) is 50, so 51 * 16 = 816 slots are reserved for the straight strips:
            // up to 51 steps, the last possibly clipped, each writing four quads.
            int sideFaces = (int)((tbw / topbvlWidth + 1d)) * 16;
            // When the bevel stops short of the centre, 16 more slots hold the four sloped inset
            // quads, and 4 more hold the flat centre if the inset also stops short.
            if (tbw < min / dia)
            {
                sideFaces += 16;
                if (tbw + tbeh < min / dia)
                {
                    sideFaces += 4;
                }
            }
            int sideStartPos = sideFaces;
            int sideEndPos = sideFaces;
            // The corner block is reserved after the strip and inset slots and is sized from the
            // slice count and the number of uniform ring steps.
            sideFaces += (int)((90d / aw + 0.5) * (tbr / topbvlWidth + 1d) * (tbr / topbvlWidth) * 16d + 0.5);

            var sidePts = new Vertex[sideFaces];
            m_faces = new CubeFace[sideFaces / 2 + 2];
            double prevZ = 0;
            // Corner fans as in CreateRoundFace, with rings of radius r - j around (minX + r, maxY
            // - r) mirrored to the other corners, but every ring has the same width.
            for (double i = 0; i < 90; i += aw)
            {
                double degBg = Math.PI / 180 * i;
                double degEnd = Math.PI / 180 * ((i + aw) > 90 ? 90 : (i + aw));
                double ltX2sta = Math.Cos(degBg) * r;
                double ltX2end = Math.Cos(degEnd) * r;
                double prevTopZ = 0;

                for (double j = 0; j < tbr; j += topbvlWidth)
                {
                    double je = j + topbvlWidth;

                    double tlnX = minX + r - ltX2sta + (ltX2sta * j / r);
                    double trnX = minX + r - ltX2end + (ltX2end * j / r);
                    double trnX2 = minX + r - ltX2end + (ltX2end * (j + topbvlWidth) / r);
                    double tlnX2 = minX + r - ltX2sta + (ltX2sta * (j + topbvlWidth) / r);
                    double tlsX2 = j * j - 2 * r * j + 2 * r * (tlnX - minX) - (tlnX - minX) * (tlnX - minX);
                    double trsX2 = j * j - 2 * r * j + 2 * r * (trnX - minX) - (trnX - minX) * (trnX - minX);
                    double trnX4 = je * je - 2 * r * je + 2 * r * (trnX2 - minX) - (trnX2 - minX) * (trnX2 - minX);
                    double tlnX4 = je * je - 2 * r * je + 2 * r * (tlnX2 - minX) - (tlnX2 - minX) * (tlnX2 - minX);
                    if (tlsX2 < 0) tlsX2 = 0;
                    if (trsX2 < 0) trsX2 = 0;
                    if (trnX4 < 0) trnX4 = 0;
                    if (tlnX4 < 0) tlnX4 = 0;
                    double tly = maxY - r + Math.Sqrt(tlsX2);
                    double try_ = maxY - r + Math.Sqrt(trsX2);
                    double trY = maxY - r + Math.Sqrt(trnX4);
                    double tlY = maxY - r + Math.Sqrt(tlnX4);

                    double z2 = -chZ * Math.Sqrt(1 - (je - max) * (je - max) / chSq);
                    if (z2 < -tbh) z2 = -tbh;

                    double zi = minZ + prevTopZ;
                    double zo = minZ + z2;

                    double tlPosX = (tlnX - minX) * sizeX / 2;
                    double try_PosX = (trnX - minX) * sizeX / 2;
                    double trPosX = (trnX2 - minX) * sizeX / 2;
                    double tlPosX2 = (tlnX2 - minX) * sizeX / 2;
                    double tlPosY = (maxY - tly) * sizeY;
                    double try_PosY = (maxY - try_) * sizeY;
                    double trPosY = (maxY - trY) * sizeY;
                    double tlPosY2 = (maxY - tlY) * sizeY;

                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX, try_, zi), try_PosX, try_PosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX2, trY, zo), trPosX, trPosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX2, tlY, zo), tlPosX2, tlPosY2);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX, tly, zi), tlPosX, tlPosY);

                    double trnX3 = maxX + minX - tlnX; double tlnX3 = maxX + minX - trnX;
                    double trnX5 = maxX + minX - trnX2; double tlnX5 = maxX + minX - tlnX2;
                    double tlPosX3 = (tlnX3 - minX) * sizeX / 2; double tlPosX5 = (tlnX5 - minX) * sizeX / 2;
                    double try_PosX2 = (trnX3 - minX) * sizeX / 2; double trPosX2 = (trnX5 - minX) * sizeX / 2;
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX5, trY, zo), trPosX2, trPosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX3, try_, zi), tlPosX3, try_PosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX3, tly, zi), try_PosX2, tlPosY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX5, tlY, zo), tlPosX5, tlPosY2);

                    double tlyM = maxY + minY - tly;
                    double try_M = maxY + minY - try_;
                    double trYM = maxY + minY - trY;
                    double tlYM = maxY + minY - tlY;
                    double tbtly = (maxY - tlyM) * sizeY;
                    double tbtry = (maxY - try_M) * sizeY;
                    double tbtrY = (maxY - trYM) * sizeY;
                    double tbtlY = (maxY - tlYM) * sizeY;
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX3, try_M, zi), tlPosX3, tbtry);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX5, trYM, zo), trPosX2, tbtrY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX5, tlYM, zo), tlPosX5, tbtlY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX3, tlyM, zi), try_PosX2, tbtly);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX2, trYM, zo), trPosX, tbtrY);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(trnX, try_M, zi), try_PosX, tbtry);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX, tlyM, zi), tlPosX, tbtly);
                    sidePts[sideEndPos++] = new Vertex(new Vector3(tlnX2, tlYM, zo), tlPosX2, tbtlY);
                    prevTopZ = z2;
                }
            }
            // Straight edge strips of uniform width; h = max(r, j) gives the same corner offset
            // and mitre as in the round builder.
            for (double j = 0; j <= tbw; j += topbvlWidth)
            {
                double je = j + topbvlWidth;
                bool shin = false;
                if (je > tbw)
                {
                    je = tbw;
                    shin = true;
                }
                double h1size = Math.Max(r, j);
                double h2sta = Math.Max(r, je);

                double tljX = minX + j;
                double tljX2 = minX + je;
                double tlY = minY + h1size;
                double tly = minY + h2sta;
                double try_ = maxY - h2sta;
                double trY = maxY - h1size;

                double z2 = -chZ * Math.Sqrt(1 - (je - max) * (je - max) / chSq);
                if (z2 < -tbh) z2 = -tbh;

                double zi = minZ + prevZ;
                double zo = minZ + z2;

                double tlPosX = j * sizeX / 2; double tlPosX2 = je * sizeX / 2;
                double try_PosX = (1 - j * sizeX) / 2; double trPosX = (1 - je * sizeX) / 2;
                double tlPosY = h1size * sizeY; double try_PosY = h2sta * sizeY;
                double trPosY = 1 - h2sta * sizeY; double tlPosY2 = 1 - h1size * sizeY;

                sidePts[vt++] = new Vertex(new Vector3(tljX, trY, zi), tlPosX, tlPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, try_, zo), tlPosX2, try_PosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), tlPosX2, trPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), tlPosX, tlPosY2);

                tljX = maxX - j; tljX2 = maxX - je;
                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), try_PosX, tlPosY2);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), trPosX, trPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, try_, zo), trPosX, try_PosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX, trY, zi), try_PosX, tlPosY);

                tljX = minX + h1size; tljX2 = minX + h2sta;
                double trjX = maxX - h1size; double trjX2 = maxX - h2sta;
                tlY = maxY - j; tly = maxY - je;

                tlPosX = h1size * sizeX / 2;
                tlPosX2 = h2sta * sizeX / 2;
                try_PosX = (1 - h1size * sizeX) / 2;
                trPosX = (1 - h2sta * sizeX) / 2;

                tlPosY = j * sizeY;
                try_PosY = je * sizeY;
                trPosY = 1 - j * sizeY;
                tlPosY2 = 1 - je * sizeY;

                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), tlPosX, tlPosY);
                sidePts[vt++] = new Vertex(new Vector3(trjX, tlY, zi), try_PosX, tlPosY);
                sidePts[vt++] = new Vertex(new Vector3(trjX2, tly, zo), trPosX, try_PosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), tlPosX2, try_PosY);

                tlY = minY + j; tly = minY + je;
                sidePts[vt++] = new Vertex(new Vector3(tljX2, tly, zo), tlPosX2, tlPosY2);
                sidePts[vt++] = new Vertex(new Vector3(trjX2, tly, zo), trPosX, tlPosY2);
                sidePts[vt++] = new Vertex(new Vector3(trjX, tlY, zi), try_PosX, trPosY);
                sidePts[vt++] = new Vertex(new Vector3(tljX, tlY, zi), tlPosX, trPosY);
                prevZ = z2;
                if (shin)
                {
                    break;
                }
            }
            // Same shared counter and four-vertex quads as in CreateRoundFace: strips first, then
            // corners.
            int cnt = 0;
            for (int i = 0; i < vt; i += 4)
            {
                CreateFace(ref cnt, sidePts[i], sidePts[i + 1], sidePts[i + 2], sidePts[i + 3]);
            }
            for (int i = sideStartPos; i < sideEndPos; i += 4)
            {
                CreateFace(ref cnt, sidePts[i], sidePts[i + 1], sidePts[i + 2], sidePts[i + 3]);
            }
            // Sloped inset frame: the outer ring (0, 1, 4, 5) sits tbw in at depth tbh, and the
            // inner ring (2, 3, 6, 7) sits tbw + tbeh in, back at minZ. The surface therefore
            // drops with the bevel and then rises again.
            var pts = new Vector3[8]{
                new Vector3(minX+tbw, minY+tbw, minZ-tbh),
                new Vector3(minX+tbw, maxY-tbw, minZ-tbh),
                new Vector3(minX+tbw+tbeh, maxY-tbw-tbeh, minZ),
                new Vector3(minX+tbw+tbeh, minY+tbw+tbeh, minZ),
                new Vector3(maxX-tbw, maxY-tbw, minZ-tbh),
                new Vector3(maxX-tbw, minY+tbw, minZ-tbh),
                new Vector3(maxX-tbw-tbeh, minY+tbw+tbeh, minZ),
                new Vector3(maxX-tbw-tbeh, maxY-tbw-tbeh, minZ),
            };
            // Built only when the bevel leaves room inside; vertices 0 to 15 form the left,
            // bottom, right and top slopes in that order.
            if (tbw < min / dia)
            {
                int pt = vt;
                // Texture coordinates are fixed from the insets: x1 and x4 measure tbw and tbw +
                // tbeh from the left, x5 and x3 measure the same from the left half's right edge
                // at 0.5, and the y values likewise from the top and bottom.
                double x1 = tbw * sizeX / 2;
                double x4 = (tbw + tbeh) * sizeX / 2;
                double x5 = (1 - tbw * sizeX) / 2;
                double x3 = (1 - (tbeh + tbw) * sizeX) / 2;
                double y2 = tbw * sizeY;
                double y4 = (tbw + tbeh) * sizeY;
                double y1sta = 1 - tbw * sizeY;
                double y1end = 1 - (tbeh + tbw) * sizeY;
                sidePts[vt++] = new Vertex(pts[0], x1, y1sta);
                sidePts[vt++] = new Vertex(pts[1], x1, y2);
                sidePts[vt++] = new Vertex(pts[2], x4, y4);
                sidePts[vt++] = new Vertex(pts[3], x4, y1end);
                sidePts[vt++] = new Vertex(pts[3], x4, y1end);
                sidePts[vt++] = new Vertex(pts[6], x3, y1end);
                sidePts[vt++] = new Vertex(pts[5], x5, y1sta);
                sidePts[vt++] = new Vertex(pts[0], x1, y1sta);
                sidePts[vt++] = new Vertex(pts[4], x5, y2);
                sidePts[vt++] = new Vertex(pts[5], x5, y1sta);
                sidePts[vt++] = new Vertex(pts[6], x3, y1end);
                sidePts[vt++] = new Vertex(pts[7], x3, y4);
                sidePts[vt++] = new Vertex(pts[1], x1, y2);
                sidePts[vt++] = new Vertex(pts[4], x5, y2);
                sidePts[vt++] = new Vertex(pts[7], x3, y4);
                sidePts[vt++] = new Vertex(pts[2], x4, y4);

                CreateFace(ref cnt, sidePts[pt + 0], sidePts[pt + 1], sidePts[pt + 2], sidePts[pt + 3]);
                CreateFace(ref cnt, sidePts[pt + 4], sidePts[pt + 5], sidePts[pt + 6], sidePts[pt + 7]);
                CreateFace(ref cnt, sidePts[pt + 8], sidePts[pt + 9], sidePts[pt + 10], sidePts[pt + 11]);
                CreateFace(ref cnt, sidePts[pt + 12], sidePts[pt + 13], sidePts[pt + 14], sidePts[pt + 15]);

                // Flat centre at minZ inside the inner ring, built only when the two insets
                // together leave room.
                if (tbw + tbeh < min / dia)
                {
                    sidePts[vt++] = new Vertex(pts[2], x4, y4);
                    sidePts[vt++] = new Vertex(pts[7], x3, y4);
                    sidePts[vt++] = new Vertex(pts[6], x3, y1end);
                    sidePts[vt++] = new Vertex(pts[3], x4, y1end);
                    CreateFace(ref cnt, sidePts[pt + 16], sidePts[pt + 17], sidePts[pt + 18], sidePts[pt + 19]);
                }
            }
            // Top face as in the round builder, sampling the mirrored right half of the texture.
            CreateFace(ref cnt,
                         new Vertex(ptsq[4], 0.5, 0),
                         new Vertex(ptsq[5], 1.0, 0),
                         new Vertex(ptsq[6], 1.0, 1),
                         new Vertex(ptsq[7], 0.5, 1));
        }
    }
}
