using ZenbeMex.Saving;

internal static partial class ImageSaving
{
    internal sealed partial class ImageSavingCallback : IImageSavingCallback
    {
        private int imageIndex = 1;

        public ImageSavingCallback()
        {
        }
    }
}
