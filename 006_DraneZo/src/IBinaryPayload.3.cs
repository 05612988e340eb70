/*
 * Extends ktc with one method that returns the payload as a byte array.
 */
using System.Resources;
using DraneZo;

internal interface IBinaryPayload : ktc
{
    byte[] GetBytes();
}
