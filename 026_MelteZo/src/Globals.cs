using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Interop;

using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using GalvoNix;

namespace MelteZo
{
    /// <summary>
    /// Shared application state: one cached database object and helpers that strip caption buttons
    /// from windows.
    /// </summary>
    class Globals
    {
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int GWL_Style = -16;

        static KHData moKHD;
        /// <summary>
        /// Returns an object with an open connection, or null. Each check below discards the cached
        /// object as soon as it fails, so a stale connection is rebuilt on the next access.
        /// </summary>
        public static KHData KHD
        {
            get
            {
                #region Connect to Database
                // Do we have a GalvoNix object?
                if (moKHD != null)
                {
                    // We have a GalvoNix object, but is the connection open?
                    if (!moKHD.ConnectionIsOpen())
                    {
                        // No! so let's close the connection and dispose of the object.
                        try { moKHD.CloseConnection(); }
                        catch (Exception exs) { }

                        // Close and dispose are each wrapped separately so a failure in one does
                        // not skip the other or reach the caller.
                        try { moKHD.Dispose(); }
                        catch (Exception exs) { }

                        moKHD = null;
                    }

                    // Do we still have a GalvoNix object (wasn't destroyed above)?
                    if (moKHD != null)
                    {
                        // Yes, we have an object! but is the connection valid?
                        if (moKHD.KeyhouseConnection() == null)
                        {
                            // No! so let's close the connection and dispose of the object.
                            try { moKHD.CloseConnection(); }
                            catch (Exception exs) { }

                            try { moKHD.Dispose(); }
                            catch (Exception exs) { }

                            moKHD = null;
                        }
                    }

                    // Do we still have a GalvoNix object (wasn't destroyed above)?
                    if (moKHD != null)
                    {
                        // Yes, we have an object! but is the connection open? (Why do we need this check? Because after an object is disposed
                        // then moKHD.KeyhouseConnection() will be an empty structure instead of Nothing);
                        if (moKHD.KeyhouseConnection().State != ConnectionState.Open)
                        {
                            // No! so let's close the connection and dispose of the object.
                            try { moKHD.CloseConnection(); }
                            catch (Exception exs) { }

                            try { moKHD.Dispose(); }
                            catch (Exception exs) { }

                            moKHD = null;
                        }
                    }
                }

                // Do we have a GalvoNix object?
                if (moKHD != null)
                {
                    // Yes, so return it.
                    return moKHD;
                }
                else
                {
                    // No, we need to create one.
                    try { moKHD = new KHData(); }
                    catch (Exception exs) { }

                    // A constructor that threw leaves moKHD null; the calls below then throw and
                    // are swallowed, and the getter returns null.
                    if (moKHD == null || moKHD.KeyhouseConnection() == null)
                    {
                        // No connection so let's close it and dispose of the object.
                        try { moKHD.CloseConnection(); }
                        catch (Exception exs) { }

                        try { moKHD.Dispose(); }
                        catch (Exception exs) { }

                        moKHD = null;

                        // Return nothing
                        return null;
                    }
                    else if (moKHD.KeyhouseConnection().State != ConnectionState.Open)
                    {
                        // Connection isn't opened so let's close it and dispose of the object.
                        try { moKHD.CloseConnection(); }
                        catch (Exception exs) { }

                        try { moKHD.Dispose(); }
                        catch (Exception exs) { }

                        moKHD = null;

                        // Return nothing
                        return null;
                    }
                    else
                    {
                        // We have a connection so return it.
                        return moKHD;
                    }
                }
                #endregion
            }
        }


        // Window level function to remove minimize buttons
        [DllImport("user32.dll", EntryPoint = "GetWindowLongA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private extern static int GetWindowLong(int prmlngWindowHandle, int prmlngIndex);

        // Window level function to remove minimize buttons
        [DllImport("user32.dll", EntryPoint = "SetWindowLongA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private extern static int SetWindowLong(int hwnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Removes the minimize button from the window.
        /// </summary>
        /// <param name="oWin">The window being opened.</param>
        public static void DisableMinimizeButton(Window oWin)
        {
            // Get the window handle.
            IntPtr oHandle = new WindowInteropHelper(oWin).Handle;
            // The handle is only valid once the window has been created, for example from
            // SourceInitialized or later; before that it is zero.
            int oWinStyle = GetWindowLong(oHandle.ToInt32(), GWL_Style);

            // Disable minimize box
            oWinStyle |= WS_MINIMIZEBOX;
            // Setting the bit first and then subtracting it clears it whether or not it was set,
            // without touching other style bits. For example 0x20000 | 0x20000 - 0x20000 gives 0.
            oWinStyle -= WS_MINIMIZEBOX;

            // The handle and style are passed as 32-bit ints, so a handle that does not fit in 32
            // bits makes ToInt32 throw.
            SetWindowLong(oHandle.ToInt32(), GWL_Style, oWinStyle);
        }

        /// <summary>
        /// Removes the maximize button from the window.
        /// </summary>
        /// <param name="oWin">The window being opened.</param>
        public static void DisableMaximizeButton(Window oWin)
        {
            // Get the window handle.
            IntPtr oHandle = new WindowInteropHelper(oWin).Handle;
            int oWinStyle = GetWindowLong(oHandle.ToInt32(), GWL_Style);

            // Disable maximize box
            oWinStyle |= WS_MAXIMIZEBOX;
            // Same set-then-subtract step as above, clearing only the maximize bit.
            oWinStyle -= WS_MAXIMIZEBOX;

            SetWindowLong(oHandle.ToInt32(), GWL_Style, oWinStyle);
        }
    }
}
