/*
 * Delegate type that receives one string and returns nothing.
 */
namespace DraneZo
{
	internal delegate void MessageHandler(string p0);
}
