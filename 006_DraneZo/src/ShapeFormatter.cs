/*
 * Builds text that describes a shape from a Column's position, size, colors and flags. Table
 * strings and numbers are joined with Interop.apws, and Interop.apwo turns the numbers into text.
 * FormatBounds and DescribeItem write a header with floored coordinates, quality and color.
 * BuildTooltip writes a sequence of formatted points made relative to the graphic's floored left
 * and top. BuildOutline fills a ksp buffer instead of returning a string. Some pieces are added
 * only when none of the flags fcdr, fcdv and fcdw is set.
 */
using System;

    internal sealed class ShapeFormatter : LayoutBase
    {
        public ShapeFormatter()
        {
            InitializeInstance(this);
        }

        protected static void InitializeInstance(ShapeFormatter obj)
        {
        }

        public static string FormatBounds(double x, double y, double width, double height, qgp format, int quality)
        {
            // Each coordinate is floored before it becomes an int, so 3.7 gives 3 and -1.2 gives
            // -2. Values beyond the int range do not convert cleanly. The pieces go in a fixed
            // order: x, y, width, height, quality, the format's text, then the closing table
            // strings.
            string str = Interop.apws(StringTable.cpps(-1037631985), StringTable.cpps(-1037631970));
            str = Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(str,
                Interop.apwo((int)Math.Floor((double)x))),
                StringTable.cpps(-1037631790)),
                Interop.apwo((int)Math.Floor((double)y))),
                StringTable.cpps(-1037631769)),
                Interop.apwo((int)Math.Floor((double)width))),
                StringTable.cpps(-1037631753)),
                Interop.apwo((int)Math.Floor((double)height))),
                StringTable.cpps(-1036692731)),
                StringTable.cpps(-1037631864)),
                Interop.apwo(quality)),
                StringTable.cpps(-1036690728)),
                StringTable.cpps(-1037633182)),
                format.__ne840f941b347bbb84b635560()),
                StringTable.cpps(-1037633277)),
                StringTable.cpps(-1037633252)),
                StringTable.cpps(-1037633223)),
                StringTable.cpps(-1037633065)),
                StringTable.cpps(-1037633049));
            return str;
        }

        public static string DescribeItem(Column graphic, bool outlineBack, int quality)
        {
            string backGroundColorStr = null;
            // The first accessor's text becomes the background color when it is present. Otherwise
            // the method falls back to egay's text, which is also written as the main color below.
            if (graphic.__n8c51a284292e5e32493f6f5f() != null)
            {
                backGroundColorStr = graphic.__n8c51a284292e5e32493f6f5f().__ne840f941b347bbb84b635560();
            }
            else
            {
                backGroundColorStr = graphic.egay.__ne840f941b347bbb84b635560();
            }
            // Follows the same layout as FormatBounds, with a different second opening piece. The
            // values come from egav, egaw and the two size accessors, and the header closes before
            // the optional background part.
            string str = Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(
                Interop.apws(StringTable.cpps(-1037631985), StringTable.cpps(-1037633033)),
                Interop.apwo((int)Math.Floor((double)graphic.egav))),
                StringTable.cpps(-1037631790)),
                Interop.apwo((int)Math.Floor((double)graphic.egaw))),
                StringTable.cpps(-1037631769)),
                Interop.apwo((int)Math.Floor((double)graphic.__n94d6fc5580c3a0fdff64cf5e()))),
                StringTable.cpps(-1037631753)),
                Interop.apwo((int)Math.Floor((double)graphic.__n0b66cdc655e7e9c15bca25b6()))),
                StringTable.cpps(-1036692731)),
                StringTable.cpps(-1037631864)),
                Interop.apwo(quality)),
                StringTable.cpps(-1036690728)),
                StringTable.cpps(-1037633182)),
                graphic.egay.__ne840f941b347bbb84b635560()),
                StringTable.cpps(-1036698370));
            // When outlineBack is set, the background color is inserted, wrapped in table strings,
            // before the common closing sequence. Otherwise that color is computed but not
            // written.
            if (outlineBack)
            {
                str = (Interop.apws(str, StringTable.cpps(-1037633127)));
                str = (Interop.apws(str, (Interop.apws(Interop.apws(StringTable.cpps(-1037633105), backGroundColorStr), StringTable.cpps(-1036698370)))));
            }

            str = (Interop.apws(str, (Interop.apws(Interop.apws(Interop.apws(Interop.apws(StringTable.cpps(-1036894461), StringTable.cpps(-1037633252)), StringTable.cpps(-1037633223)), StringTable.cpps(-1037633065)), StringTable.cpps(-1037633049)))));
            return str;
        }

        public static string BuildTooltip(Column graphic, bool outlineBack)
        {
            string str;

            string backGroundColorStr = null;
            if (graphic.__n8c51a284292e5e32493f6f5f() != null)
            {
                backGroundColorStr = graphic.__n8c51a284292e5e32493f6f5f().__ne840f941b347bbb84b635560();
            }
            else
            {
                backGroundColorStr = graphic.egay.__ne840f941b347bbb84b635560();
            }
            // FloatComparer.dvhf turns each float size into the int written in the text. Width and
            // height each appear twice in the output below.
            int width = FloatComparer.dvhf(graphic.__n94d6fc5580c3a0fdff64cf5e());
            int height = FloatComparer.dvhf(graphic.__n0b66cdc655e7e9c15bca25b6());

            double shift;

            shift = 0;

            // shift is a containing height minus the graphic's own height. With fcdr set it comes
            // from fcee.ddnh; otherwise it comes from the height of the object reached through
            // fced.aglk. A ddnh of 500 with a height of 120 gives 380.
            if (graphic.fcdr)
                shift = graphic.fcee.ddnh - graphic.__n0b66cdc655e7e9c15bca25b6();
            else
                shift = graphic.fced.aglk.__n39563ac3441eb0eb870dd5ff().__n0b66cdc655e7e9c15bca25b6() - graphic.__n0b66cdc655e7e9c15bca25b6();
            str = (string.Empty);
            // The opening piece is added only when none of the three flags is set. The closing
            // piece at the end uses the same test, so the two are always written together or not
            // at all.
            if (!graphic.fcdr
                && !graphic.fcdv
                && !graphic.fcdw)
            {
                str = (StringTable.cpps(-1037651846));
            }

            str = Interop.apws(str, Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(
                Interop.apws(StringTable.cpps(-1037633467), StringTable.cpps(-1037633438)),
                Interop.apwo(width)),
                StringTable.cpps(-1037633416)),
                Interop.apwo(height)),
                StringTable.cpps(-1037652673)),
                StringTable.cpps(-1037633531)),
                Interop.apwo(FloatComparer.dvhf(shift))),
                StringTable.cpps(-1037652673)),
                StringTable.cpps(-1037633486)),
                Interop.apwo(graphic.fcec)),
                StringTable.cpps(-1037633337)),
                StringTable.cpps(-1037633309)),
                StringTable.cpps(-1037649401)),
                StringTable.cpps(-1037633399)),
                StringTable.cpps(-1037633345)),
                StringTable.cpps(-1037632687)),
                Interop.apwo(width)),
                StringTable.cpps(-1037632669)),
                Interop.apwo(height)),
                StringTable.cpps(-1036706993)));

            int _left;
            int _top;

            // The floored left and top are subtracted from every point. A point at (105.5, 40) on
            // a graphic at left 100.2 and top 30.9 is measured from (100, 30), giving (5.5, 10)
            // before dvhf.
            _left = (int)(System.Math.Floor(graphic.egav));
            _top = (int)(System.Math.Floor(graphic.egaw));

            int index = 0;
            // The post-increment means only the first element writes a leading point from ausf.
            // Every element, the first included, then writes three points from ausg, aush and
            // ausi. Two elements therefore give 1 + 6 points, and an empty collection gives none.
            Collection<object> glyphs = graphic.fcdu.brnz;
            while (index < glyphs.bsza)
            {
                cip info = (cip)glyphs[index];
                if (index++ == 0)
                {
                    str = (Interop.apws(str, Interop.apws(Interop.apws(StringTable.cpps(-1037632657), FormatPoint((info.ausf.bzcr) - _left, (info.ausf.bzcs) - _top)), StringTable.cpps(-1037632768))));
                }

                str = (Interop.apws(str, Interop.apws(Interop.apws(Interop.apws(Interop.apws(StringTable.cpps(-1037632750), FormatPoint((info.ausg.bzcr) - _left, (info.ausg.bzcs) - _top)), FormatPoint((info.aush.bzcr) - _left, (info.aush.bzcs) - _top)), FormatPoint((info.ausi.bzcr) - _left, (info.ausi.bzcs) - _top)), StringTable.cpps(-1037632729))));
            }

            // The background color is written twice: once through Quote, and once through
            // WrapInTag, which quotes it again inside its own wrapper.
            str = (Interop.apws(str, Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(StringTable.cpps(-1037632707), StringTable.cpps(-1037632563)), StringTable.cpps(-1037632544)), Quote(backGroundColorStr)), WrapInTag(backGroundColorStr)), StringTable.cpps(-1037632524)), StringTable.cpps(-1037632599))));
            if (!graphic.fcdr
                && !graphic.fcdv
                && !graphic.fcdw)
            {
                str = (Interop.apws(str, StringTable.cpps(-1037651941)));
            }

            return str;
        }

        /// <summary>
        /// Converts each coordinate with dvhf and writes the two values between an opening table
        /// string, a separator and a closing one.
        /// </summary>
        public static string FormatPoint(double ptX, double ptY)
        {
            string str = StringTable.cpps(-1037632924);
            str = (Interop.apws(Interop.apws(str, (Interop.apwo(FloatComparer.dvhf(ptX)))), StringTable.cpps(-1037632908)));
            str = (Interop.apws((Interop.apws(str, (Interop.apwo(FloatComparer.dvhf(ptY))))), StringTable.cpps(-1037652673)));
            return str;
        }

        /// <summary>
        /// Quotes the input and then appends the constant 12700 between two table strings.
        /// </summary>
        public static string WrapInTag(string inputText)
        {
            string str = StringTable.cpps(-1037633024);
            str = (Interop.apws(Interop.apws(Interop.apws(Interop.apws(str, Quote(inputText)), StringTable.cpps(-1037633011)), Interop.apwo(12700)), StringTable.cpps(-1037632992)));
            return str;
        }

        /// <summary>
        /// Places the input between two fixed table strings and does not change the input text
        /// itself.
        /// </summary>
        public static string Quote(string inputText)
        {
            string str = StringTable.cpps(-1037632975);
            str = (Interop.apws(Interop.apws(str, inputText), StringTable.cpps(-1037632811)));
            return str;
        }

        /// <summary>
        /// Appends to the ksp's cwhq builder instead of building one string. The optional opening
        /// and closing pieces follow the same three-flag rule as BuildTooltip, except that the
        /// opening is tested as fcdr first and then fcdv and fcdw.
        /// </summary>
        public static ksp BuildOutline(Column graphic, int lineColor, int quality)
        {
            string tmpStr = string.Empty;
            ksp insertionString = new ksp();
            if (!graphic.fcdr)
            {
                if (!graphic.fcdv && !graphic.fcdw)
                    insertionString.cwhq.Append(StringTable.cpps(-1037651846));
            }

            insertionString.cwhq.Append(StringTable.cpps(-1037631985));
            // tmpStr gathers an extra piece for a negative fcei and another for a negative fcej;
            // both can apply at once. It is placed inside the size piece built below.
            if (graphic.fcei < 0)
                tmpStr = (Interop.apws(tmpStr, StringTable.cpps(-1037632787)));
            if (graphic.fcej < 0)
                tmpStr = (Interop.apws(tmpStr, StringTable.cpps(-1037632772)));
            insertionString.cwhq.Append(StringTable.cpps(-1037632885));
            // At most one position piece is written. With fcdr, the height is ddnh minus egaw
            // minus an fcee accessor, so 500 - 120 - 30 gives 350, and the left is egav minus
            // another fcee accessor. With fcdv or fcdw, the values come from fced.aglk. Otherwise
            // no position piece is written.
            if (graphic.fcdr)
            {
                var _curStateHeight = graphic.fcee.ddnh - graphic.egaw - graphic.fcee.__nd165267440f0f3d69ea6de65();
                var _curStateLeft = graphic.egav - graphic.fcee.__n9becd4f344b9c364fef51c4d();

                var _str = Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(StringTable.cpps(-1037634233), Interop.apwo((int)System.Math.Floor(_curStateLeft))), StringTable.cpps(-1037631790)), Interop.apwo((int)System.Math.Floor(_curStateHeight))), StringTable.cpps(-1037634196)), Interop.apwo(quality)), StringTable.cpps(-1036702276));
                // Each built position or size piece passes through djv.baae before it is appended.
                // The fixed table strings are appended directly.
                insertionString.cwhq.Append(djv.baae(_str));
            }
            else if (graphic.fcdv || graphic.fcdw)
            {
                var _str = Interop.apws(Interop.apws(Interop.apws(Interop.apws(StringTable.cpps(-1037634233), Interop.apwo((int)System.Math.Floor(graphic.fced.aglk.__nd520ff98f18ebacf460440ec()))), StringTable.cpps(-1036657128)), Interop.apwo((int)System.Math.Floor(graphic.fced.aglk.__nd87d93affc90470ba6b92297()))), StringTable.cpps(-1036702276));
                insertionString.cwhq.Append(djv.baae(_str));
            }
            // The sizes here go through rza.epal, unlike the other methods, which use Math.Floor
            // or dvhf.
            var _strMoveTo = Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(Interop.apws(StringTable.cpps(-1036692688), Interop.apwo(rza.epal(graphic.__n94d6fc5580c3a0fdff64cf5e()))), StringTable.cpps(-1036692731)), StringTable.cpps(-1036692675)), Interop.apwo(rza.epal(graphic.__n0b66cdc655e7e9c15bca25b6()))), StringTable.cpps(-1036709780)), tmpStr), StringTable.cpps(-1036706993));
            insertionString.cwhq.Append(djv.baae(_strMoveTo));
            // The caller's lineColor and the graphic's fcec are written together in one piece.
            insertionString.cwhq.Append(djv.baae(Interop.apws(Interop.apws(Interop.apws(Interop.apws(StringTable.cpps(-1037634177), Interop.apwo(lineColor)), StringTable.cpps(-1037634276)), Interop.apwo(graphic.fcec)), StringTable.cpps(-1037652673))));
            // This extra piece is written only for graphics without fcdr whose fcef is smaller
            // than their height.
            if (!graphic.fcdr && graphic.fcef < graphic.__n0b66cdc655e7e9c15bca25b6())
            {
                insertionString.cwhq.Append(StringTable.cpps(-1037634253));
            }

            insertionString.cwhq.Append(StringTable.cpps(-1037634093));
            insertionString.cwhq.Append(StringTable.cpps(-1037633049));
            if (!graphic.fcdr && !graphic.fcdv && !graphic.fcdw)
            {
                insertionString.cwhq.Append(StringTable.cpps(-1037651941));
            }

            return insertionString;
        }
    }
