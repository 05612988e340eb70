/*
 * Describes a keyboard shortcut, a key plus Alt, Control and Shift flags bound to a delegate and
 * an arbitrary item, and builds one from a label in which '&' marks the hotkey character.
 * CreateShortCut reads the character after the first '&' through GetShortCutHotKey, maps it to a
 * Keys value and sets Alt alone; if any step throws, it logs the error and returns null.
 */
using Galtarix.Common.DORVOLINLog;
using System;
using System.Windows.Forms;


namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    internal class ShortCut
    {
        public bool Alt { get; set; }
        public bool Shift { get; set; }
        public bool Control { get; set; }
        public Keys KeyCode { get; set; }

        public ShorcutDelegate Function { get; set; }

        public object Item { get; set; }

        public ShortCut(object item, Keys keycode, bool alt, bool control, bool shift, ShorcutDelegate function)
        {
            this.Alt = alt;
            this.Shift = shift;
            this.Control = control;
            this.KeyCode = keycode;
            this.Function = function;
            this.Item = item;
        }


        /// <summary>
        /// Example: "&amp;Save" yields 'S' and Keys.S with Alt, and "Item &amp;2" yields Keys.D2.
        /// Text without '&amp;' yields '\0', which Enum.Parse rejects, so the method returns null
        /// and callers must check for it.
        /// </summary>
        public static ShortCut CreateShortCut(string text, ShorcutDelegate func, Object item)
        {
            ShortCut shortCut = null;
            char shortCutKey = '\0';
            try
            {
                shortCutKey = GetShortCutHotKey(text);
                // Always Alt without Control or Shift. A digit maps to its D0-D9 key; otherwise
                // Enum.Parse succeeds only for characters that name a Keys member, such as a letter; '\0' throws.
                Keys keyCode = (shortCutKey >= '0' && shortCutKey <= '9') ? Keys.D0 + (shortCutKey - '0') : (Keys)Enum.Parse(typeof(Keys), shortCutKey.ToString(), true);
                shortCut = new ShortCut(item, keyCode, true /*alt */, false, false, func);
            }
            catch (Exception e)
            {
                Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(ShortCut)).Error(string.Format("Could create shortcut for {0} {1}", "test", e.Message));
            }
            return shortCut;
        }


        /// <summary>
        /// Only the first '&amp;' counts, and the character after it is upper-cased; text without
        /// any '&amp;' returns '\0'.
        /// </summary>
        public static char GetShortCutHotKey(string text)
        {
            char shortCutKey = '\0';
            int pos = text.IndexOf('&');
            if (-1 != pos)
            {
                string strKey = text.Substring(pos + 1, 1).ToUpper();
                try
                {
                    shortCutKey = strKey.ToCharArray()[0];
                }
                catch (Exception)
                {

                }

            }
            return shortCutKey;
        }

    }
}
