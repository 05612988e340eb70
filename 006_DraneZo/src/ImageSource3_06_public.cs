internal sealed partial class ImageSource3 {
    private DraneZo.BitmapInfo bitmapInfo;
    private ImageSourceKind source;
    private System.IO.Stream dataStream;
    private System.Drawing.Image image;
    private int resolution;
    private bool autoSize;
    private DraneZo.ImageFilterType filterType;
    private bool transparent;
    private byte bitsPerComponent;
    private bool cropped;
    private bool smoothed;
    /// <summary>
    /// Defaults are resolution 100, JPEG filter and one bit per component. The flags start false,
    /// and the stream and image start null.
    /// </summary>
    public ImageSource3() {
        Resolution = 100;
        FilterType = DraneZo.ImageFilterType.Jpeg;
        BitsPerComponent = 1;
    }
    public DraneZo.BitmapInfo BitmapInfo {
        get {
            return bitmapInfo;
        }
        // Setting BitmapInfo, even to null, marks the source as Bitmap. Source has no public
        // setter.
        set {
            Source = ImageSourceKind.Bitmap;
            bitmapInfo = value;
        }
    }
    public ImageSourceKind Source {
        get {
            return source;
        }
        private set {
            source = value;
        }
    }
    public System.IO.Stream DataStream {
        get {
            return dataStream;
        }
        // Unlike BitmapInfo, assigning a stream or image leaves Source unchanged.
        set {
            dataStream = value;
        }
    }
    public System.Drawing.Image Image {
        get {
            return image;
        }
        set {
            image = value;
        }
    }
    public int Resolution {
        get {
            return resolution;
        }
        set {
            // Stored as given, with no range check.
            resolution = value;
        }
    }
    public bool AutoSize {
        get {
            return autoSize;
        }
        set {
            autoSize = value;
        }
    }
    public DraneZo.ImageFilterType FilterType {
        get {
            return filterType;
        }
        set {
            filterType = value;
        }
    }
    public bool Transparent {
        get {
            return transparent;
        }
        set {
            transparent = value;
        }
    }
    public byte BitsPerComponent {
        get {
            return bitsPerComponent;
        }
        set {
            bitsPerComponent = value;
        }
    }
    public bool Cropped {
        get {
            return cropped;
        }
        set {
            cropped = value;
        }
    }
    public bool Smoothed {
        get {
            return smoothed;
        }
        set {
            smoothed = value;
        }
    }
}
