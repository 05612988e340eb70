/// <summary>
/// Plain holder of server, database, user name and password strings, each starting empty.
/// </summary>
internal sealed class ConnectionInfo
{
	internal string ServerName = string.Empty;

	internal string DatabaseName = string.Empty;

	internal string UserName = string.Empty;

	internal string Password = string.Empty;
}
