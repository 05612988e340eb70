/*
 * Declares a settable switch for notification about font embedding errors.
 */
namespace DraneZo.Text
{
    public interface IFontOptions
    {
        bool NotifyAboutFontEmbeddingError { get; set; }
    }
}
