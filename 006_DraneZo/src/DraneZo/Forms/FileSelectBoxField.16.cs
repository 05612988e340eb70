using DraneZo.Facades;

namespace DraneZo.Forms
{
    /// <summary>
    /// This class defines field to select file in form.
    /// </summary>
    public sealed class FileSelectBoxField:TextBoxField
    {
        /// <summary>
        /// Internal, so only this assembly creates instances; the base constructor does all setup.
        /// </summary>
        internal FileSelectBoxField(th field,DraneZo.Document document) : base(field,document){}
    }
}
