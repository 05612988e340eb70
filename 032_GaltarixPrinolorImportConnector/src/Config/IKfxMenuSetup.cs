/*
 * COM contract exposed only through IDispatch, so callers bind its members by name at run time;
 * ActionEvent receives an action number, an argument and a cancel value by reference.
 */
using System;
using System.Runtime.InteropServices;
using Galtarix.AscentCaptureAdminMod;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    interface IKfxMenuSetup
    {
        AdminApplication AdminApp { set; get; }
        short ActionEvent(short nActionMumber, ref Object vArgument, ref short pnCancel);
    }
}
