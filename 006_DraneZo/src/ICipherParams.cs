/*
 * Parameter contract exposing key bytes, key length, an hks algorithm value, data bytes and a
 * validity check.
 */
using System.Runtime.CompilerServices;

    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIDispatch)]
       internal interface ICipherParams
    {
           byte[] GetKey();
        hks GetAlgorithm();
        int GetKeyLength();

        bool IsValid();

        byte[] GetData();
    }
