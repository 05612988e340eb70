/*
 * Output target that can also write a byte array at a given integer offset.
 */
using System.Security.Cryptography;
using DraneZo;
using DraneZo.Facades;

internal interface IBinaryWriter : IOutputTarget
{
  void WriteBlock(int offset, byte[] data);
}
