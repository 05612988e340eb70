/*
 * Contract extending cvn with one method that returns its output as bytes.
 */
#nullable disable
namespace DraneZo;

internal interface IBinaryExporter : cvn
{
  byte[] Export();
}
