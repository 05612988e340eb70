/*
 * Execute walks a grid of rows by columns taken from dlnb, calling OnStarting once, OnRowStarted
 * and OnRowFinished around each row, and the context's eedu handler (fkdl) once per cell. It then
 * calls the closing abstract hook. When the context's eecl flag is set, it logs timestamped start,
 * per-cell and end messages. A true eecv result stops the run early.
 */
using System;

internal abstract class BatchRunner : ProcessingPipeline
{
  internal abstract void OnStarting();

  internal abstract void __nedee3fdd46d9d5c0bc347269();

  internal abstract void OnRowStarted();

  internal abstract void OnRowFinished();

  internal ProcessingContext GetContext() => this.dlnb.ddak();

  internal void Execute()
  {
    if (this.GetContext().eecl())
      pbr.dyle(DateTime.Now.ToString() + StringTable.amnu(-292687824));
    this.OnStarting();
    this.GetContext().eecw();
    for (int rowIndex = 0; rowIndex < this.dlnb.ddal(); ++rowIndex)
    {
      // dlnb receives one-based positions, so loop index 0 is passed as row 1; the same holds for
      // columns.
      this.dlnb.dczk(rowIndex + 1);
      this.OnRowStarted();
      for (int columnIndex = 0; columnIndex < this.dlnb.ddan(); ++columnIndex)
      {
        this.dlnb.dczl(columnIndex + 1);
        this.GetContext().eedu().Value.fkdl(this);
        if (this.GetContext().eecl())
          pbr.dyle(DateTime.Now.ToString() + StringTable.amnu(-292683876) + rowIndex.ToString() + StringTable.amnu(-292683859) + columnIndex.ToString());
        this.GetContext().eecx();
        // This break only leaves the column loop; the matching check after OnRowFinished ends the
        // row loop, so the interrupted row still gets OnRowFinished and the closing hook still
        // runs.
        if (this.GetContext().eecv())
          break;
      }
      this.OnRowFinished();
      if (this.GetContext().eecv())
        break;
    }
    this.__nedee3fdd46d9d5c0bc347269();
    if (!this.GetContext().eecl())
      return;
    pbr.dyle(DateTime.Now.ToString() + StringTable.amnu(-292687672));
  }
}
