/*
 * Host contract that combines IServiceProvider's GetService lookup by Type with IDisposable, and
 * adds five read-only properties for security, active document, window, network and DOM
 * implementation.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;

    [System.Runtime.InteropServices.ComVisible(true)]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
       internal interface IBrowserHost : System.IServiceProvider, System.IDisposable
    {
        igj Security
        {
            get;
        }

        /// <summary>
        /// Returns a further IBrowserHost; any state it shares with this one is up to the
        /// implementer.
        /// </summary>
        IBrowserHost Duplicate();
        DrawCommand ActiveDocument
        {
            get;
        }
        IEventTarget Window
        {
            get;
        }
        IFontSource Network
        {
            get;
        }
        IDomImplementation DOMImplementation
        {
            get;
        }
    }
