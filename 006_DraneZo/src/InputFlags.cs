/*
 * Converts between bit-flag integers and arrays of keys or modifiers, and finishes a writer that
 * pads its output to a block size. Each flags class walks a fixed sixteen-entry table and keeps
 * every entry whose own flag bits are all set in the input. The combine methods copy the input,
 * drop certain entries and pass the rest to ToFlags.
 */
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Imaging;

internal sealed partial class InputFlags : InputBase
{
    internal sealed partial class KeyFlags
    {
        /// <summary>
        /// Table order matters, because CombineKeys strips entries by position from index 7
        /// (Insert) to the end.
        /// </summary>
        private static InputKey[] keys = new InputKey[]
        {
            default(InputKey),
            InputKey.Enter,
            InputKey.Escape,
            InputKey.Tab,
            InputKey.Space,
            InputKey.Backspace,
            InputKey.Delete,
            InputKey.Insert,
            InputKey.Home,
            InputKey.End,
            InputKey.PageUp,
            InputKey.PageDown,
            InputKey.Left,
            InputKey.Right,
            InputKey.Up,
            InputKey.Down,
        };

        public static InputKey[] GetKeysForFlags(int flags)
        {
            var result = new List<InputKey>();
            foreach (InputKey key in keys)
            {
                // A key is kept only when every bit of its flag is present in flags. A key whose
                // flag is 0 would pass for any input, and the result follows table order rather
                // than input order.
                if ((flags & GetKeyFlag(key)) == GetKeyFlag(key))
                {
                    result.Add(key);
                }
            }

            return result.ToArray();
        }

        public static int CombineKeys(InputKey[] input)
        {
            int index;
            var list = new List<InputKey>();
            foreach (InputKey key in input)
            {
                list.Add(key);
            }

            {
                // Removes Insert, Home, End, PageUp, PageDown and the four arrow keys before
                // encoding. List.Remove drops only the first match, so a key given twice still
                // leaves one copy.
                for (index = 7; index < keys.Length; index++)
                {
                   list.Remove(keys[index]);
                }

                return ToFlags(list.ToArray());
            }
        }
    }

    internal sealed partial class ModifierFlags
    {
        private static InputModifier[] modifiers = new InputModifier[]
        {
            default(InputModifier),
            InputModifier.Shift,
            InputModifier.Control,
            InputModifier.Alt,
            InputModifier.Meta,
            InputModifier.CapsLock,
            InputModifier.NumLock,
            InputModifier.ScrollLock,
            InputModifier.Function,
            InputModifier.LeftShift,
            InputModifier.RightShift,
            InputModifier.LeftControl,
            InputModifier.RightControl,
            InputModifier.LeftAlt,
            InputModifier.RightAlt,
            InputModifier.AltGraph,
        };

        public static InputModifier[] GetModifiersForFlags(int flags)
        {
            var result = new List<InputModifier>();
            foreach (InputModifier modifier in modifiers)
            {
                if ((flags & GetModifierFlag(modifier)) == GetModifierFlag(modifier))
                {
                    result.Add(modifier);
                }
            }

            return result.ToArray();
        }

        public static int CombineModifiers(InputModifier[] input)
        {
            var list = new List<InputModifier>();
            foreach (InputModifier modifier in input)
            {
                list.Add(modifier);
            }

            // RightAlt and AltGraph are left out of the combined flags, again removing only the
            // first occurrence of each.
            list.Remove(InputModifier.RightAlt);
            list.Remove(InputModifier.AltGraph);
            return ToFlags(list.ToArray());
        }
    }

    internal sealed partial class FlagTimedWriter : WriterBase
    {
        private bool padded;

        private long startPosition;

        internal override bool Finish()
        {
            if (IsOpen())
            {
                Surface surface = GetSurface();
                surface.Seek(InputFlags.DefaultMarker);
            }

            if (padded)
            {
                Surface surface = GetSurface();
                surface.Seek(InputFlags.DefaultMarker);
                // Pads from the current position up to the block boundary. For example, with a
                // block size of 512, a startPosition of 100 and a position of 300 after the seek,
                // 112 units are padded.
                long remaining = InputFlags.BlockSize - (startPosition + surface.GetPosition());
                Pad(remaining);
            }

            return base.Finish();
        }
    }
}
