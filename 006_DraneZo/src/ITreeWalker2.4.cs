/// <summary>
/// Disposable tree walker that exposes its root ChildNode, a long whatToShow value and a bkn
/// filter. Each property carries its script name through fxe.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[obp]
[jcd((oad)3)]
internal interface ITreeWalker2 : System.IDisposable
{
    [fxe("root")]
    ChildNode Root { get; }

    [fxe("whatToShow")]
    long WhatToShow { get; }

    [fxe("filter")]
    bkn Filter { get; }
}
