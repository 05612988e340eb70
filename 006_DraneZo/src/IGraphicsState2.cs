/*
 * Sets drawing state such as wrap, stroke, fill, flags, clip, opacity, visibility, scale, index
 * and rotation; it also draws text and creates fonts.
 */
using System;


using System.Security;

internal interface IGraphicsState2
{
        void SetWrap(bool p0);

        void DrawText(String p0,bool p1,bool p2,float p3,bool p4,bool p5);

        void SetStroke(String p0,bool p1);

        void SetFill(bool p0,bool p1,float p2,bool p3);

        void SetFlags(bool p0,bool p1,bool p2);

        void SetFlags(bool p0,bool p1);

        void SetClip(bool p0,bool p1);

        void SetOpacity(float p0,bool p1);

        void SetValue(IGraphicsValue p0,bool p1);

        void SetVisible(bool p0,bool p1);

        void SetEnabled(bool p0,bool p1);

        void SetScale(float p0,bool p1);

        void SetIndex(int p0,bool p1);

        void SetRotation(float p0,bool p1);

        /// <summary>
        /// Creates a font handle from a family name, a size and System.Drawing.FontStyle, whose
        /// flags combine, for example Bold | Italic.
        /// </summary>
        IFontHandle CreateFont(String p0,float p1,System.Drawing.FontStyle p2);
}
