using System.IO;

namespace Galnoras.Web.UI.Conversion.Services.Aspose
{
    public interface IDraneZoDocument
    {
        void Save(string path);
        void Save(Stream stream);
    }

    /// <summary>
    /// Unlike the PDF form, a stream save here needs an explicit ZenbeMex SaveFormat.
    /// </summary>
    public interface IZenbeMexDocument
    {
        void Save(string path);
        void Save(Stream stream, global::ZenbeMex.SaveFormat format);
    }
}
