/*
 * Provides eleven public static MessageFormatter entries, each pairing a numeric error code from
 * 4001 to 4011 with message text that StringDecoder.GetString returns when the class is first
 * initialized.
 */
using System.Text;

/// <summary>Error messages codes enumeration.</summary>
internal sealed class ErrorCatalog
{
	/// <summary>
	/// The first argument is the code as an unsigned integer and the second is the decoded text, so
	/// each entry's number and message are bound together here and shared by every user of the
	/// catalog.
	/// </summary>
	public static MessageFormatter Error4001 = new MessageFormatter( 4001u, StringDecoder.GetString( 1905191159 ) );

	public static MessageFormatter Error4002 = new MessageFormatter( 4002u, StringDecoder.GetString( 1905191193 ) );

	public static MessageFormatter Error4003 = new MessageFormatter( 4003u, StringDecoder.GetString( 1905191271 ) );

	public static MessageFormatter Error4004 = new MessageFormatter( 4004u, StringDecoder.GetString( 1905191322 ) );

	public static MessageFormatter Error4005 = new MessageFormatter( 4005u, StringDecoder.GetString( 1905191439 ) );

	public static MessageFormatter Error4006 = new MessageFormatter( 4006u, StringDecoder.GetString( 1905191529 ) );

	public static MessageFormatter Error4007 = new MessageFormatter( 4007u, StringDecoder.GetString( 1905191628 ) );

	public static MessageFormatter Error4008 = new MessageFormatter( 4008u, StringDecoder.GetString( 1905191691 ) );

	public static MessageFormatter Error4009 = new MessageFormatter( 4009u, StringDecoder.GetString( 1905191755 ) );

	public static MessageFormatter Error4010 = new MessageFormatter( 4010u, StringDecoder.GetString( 1905191781 ) );

	public static MessageFormatter Error4011 = new MessageFormatter( 4011u, StringDecoder.GetString( 1905191828 ) );
}
