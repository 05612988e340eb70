/*
 * Callback delegate that takes one string and returns nothing.
 */
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;

internal delegate void MessageHandler(string param);
