/*
 * Event-style delegate that receives a sender object and ProgressEventArgs and returns nothing.
 */
namespace DraneZo
{
	internal delegate void ValueChangedHandler2(object p0, ProgressEventArgs p1);
}
