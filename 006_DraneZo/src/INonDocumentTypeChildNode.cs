/// <summary>
/// COM-visible script interface giving the read-only previous and next element siblings, each as a
/// ColorSpaceInput.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType((ComponentPriority)3)]
interface INonDocumentTypeChildNode
{
    [ScriptName("previousElementSibling")]
    ColorSpaceInput PreviousElementSibling { get; }
    [ScriptName("nextElementSibling")]
    ColorSpaceInput NextElementSibling { get; }
}
