/*
 * Prints a PrintJob with options through three entry points: Print, PrintPage and PrintAll.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IPrinter
{
  void Print(PrintJob job, PrintOptions options);

  void PrintPage(PrintJob job, PrintOptions options);

  void PrintAll(PrintJob job, PrintOptions options);
}
