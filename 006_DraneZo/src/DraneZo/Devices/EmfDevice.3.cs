namespace DraneZo.Devices
{
    // Emf Device
    public sealed class EmfDevice : Devices.ImageDevice
    {
        /// <summary>
        /// Processes the specified page and renders it into the specified stream
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> page to render </param>
        /// <param name="output">Instance of <see cref="System.IO.Stream"/> class, which will be used by current device to write rendering output</param>
        public override void Process(DraneZo.Page page, System.IO.Stream output)
        {
            // Renders the page at this device's size, resolution and options; the using block
            // releases the renderer even if encoding throws.
            using (var image = CreatePageRenderer(page))
            {
                var encoderEmf = new ImageWriter(image.GetTextObject());
                // EMF output takes no quality or extra encoder setting.
                encoderEmf.Encode(output, new ImageFormatOptions(DraneZo.Drawing.ImageFormat.Emf));
                image.GetTextObject().Dispose();
            }
        }
    }
}
