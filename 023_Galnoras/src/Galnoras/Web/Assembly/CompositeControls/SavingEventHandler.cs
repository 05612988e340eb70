/*
 * Handler signature receiving the sender and QuesionnaireSavingEventArgs.
 */
namespace Galnoras.Web.Assembly.CompositeControls
{
    public delegate void SavingEventHandler(object sender, QuesionnaireSavingEventArgs args);
}
