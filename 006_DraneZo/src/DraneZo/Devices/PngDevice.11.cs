namespace DraneZo.Devices
{
    // Png Device
    public sealed class PngDevice : Devices.ImageDevice
    {
        // Fields
        private bool transparentBackground;

        // Properties
        public bool TransparentBackground
        {
            // Off by default.
            get { return this.transparentBackground; }
            set { this.transparentBackground = value; }
        }

        /// <summary>
        /// Processes the specified page and renders it into the specified stream
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> page to render </param>
        /// <param name="output">Instance of <see cref="System.IO.Stream"/> class, which will be used by current device to write rendering output</param>
        public override void Process(DraneZo.Page page, System.IO.Stream output)
        {
            using (var image = CreatePageRenderer(page))
            {
                // Only when the flag is set and the renderer exposes a bitmap is that bitmap
                // encoded; otherwise the flag has no effect.
                var encoderPng = new ImageWriter(TransparentBackground && image is IBitmapRenderer ? (image as IBitmapRenderer).GetImage() : image.GetTextObject());
                encoderPng.Encode(output, new ImageFormatOptions(DraneZo.Drawing.ImageFormat.Png));
                image.GetTextObject().Dispose();
            }
        }
    }
}
