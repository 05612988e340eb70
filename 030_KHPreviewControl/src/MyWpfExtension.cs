namespace KHPreviewControl.My
{
    /// <summary>The VB "My" members the decompiled code calls (My.Computer.Network.DownloadFile).</summary>
    internal static class MyWpfExtension
    {
        private static readonly Microsoft.VisualBasic.Devices.Computer moComputer = new Microsoft.VisualBasic.Devices.Computer();

        internal static Microsoft.VisualBasic.Devices.Computer Computer
        {
            get { return moComputer; }
        }
    }
}
