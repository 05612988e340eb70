/*
 * Keeps a name-to-FormatHandler dictionary that the constructor fills with six handlers, each
 * under a StringTable name. Register stores a handler under its own name, first giving it the
 * passed name if it has none. Find looks handlers up by name, and NameOf maps an object to a name
 * by testing its runtime type.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal sealed class FormatRegistry
    {
        /// <summary>
        /// Keys are case-sensitive, using the default string comparer.
        /// </summary>
        private Dictionary<string, FormatHandler> handlers = new Dictionary<string, FormatHandler> ();

        public FormatRegistry ()
        {
            Register (StringTable.GetString2 (-231427410) , new FormatHandler (new NodeTree () , StringTable.GetString2 (-231427410)));
            Register (StringTable.GetString2 (-231427386) , new MasterResolver ());
            Register (StringTable.GetString2 (-231427399) , new NestedMapValue ());
            Register (StringTable.GetString2 (-231427456) , new FormatHandler (new Point2D () , StringTable.GetString2 (-231427456)));
            Register (StringTable.GetString2 (-231427434) , new FormatHandler (new BoundingBox () , StringTable.GetString2 (-231427434)));
            Register (StringTable.GetString2 (-231427744) , new FormatHandler (new ShapeFrame () , StringTable.GetString2 (-231427744)));
        }

        internal Dictionary<string, FormatHandler> GetHandlers ()
        {
            return handlers;
        }

        /// <summary>
        /// The key is the handler's fqf() value, not the name argument; name is only applied
        /// through fqe when fqf() is null or empty. A second handler with the same key overwrites
        /// the first, and a null handler is ignored and returned as null.
        /// </summary>
        public FormatHandler Register (string name , FormatHandler handler)
        {
            if (handler != null)
            {
                if (string.IsNullOrEmpty (handler.fqf ()))
                {
                    handler.fqe (name);
                }
                GetHandlers ()[handler.fqf ()] = handler;
            }
            return handler;
        }

        public FormatHandler Find (string name)
        {
            // A missing name gives null instead of throwing, but a null name makes ContainsKey
            // throw ArgumentNullException.
            FormatHandler result = GetHandlers ().ContainsKey (name) ? GetHandlers ()[name] : null;
            return result;
        }

        /// <summary>
        /// The checks run in order and the first match wins, so for an object matching more than
        /// one type the earlier check decides. Any other type gives null.
        /// </summary>
        public string NameOf (object value)
        {
            if (value is TreeNode3)
            {
                return StringTable.GetString2 (-231427386);
            }
            if (value is NodeTree)
            {
                return StringTable.GetString2 (-231427410);
            }
            if (value is ShapeFrame)
            {
                return StringTable.GetString2 (-231427744);
            }
            if (value is Point2D)
            {
                return StringTable.GetString2 (-231427456);
            }
            if (value is BoundingBox)
            {
                return StringTable.GetString2 (-231427434);
            }
            if (value is ThemeRegistry)
            {
                return StringTable.GetString2 (-231427399);
            }
            return null;
        }
    }
}
