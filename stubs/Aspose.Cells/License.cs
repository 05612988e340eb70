// Stand-in for the spreadsheet library "Aspose.Cells": its licence class. No licence can be applied
// to the stand-in: SetLicense always fails as it does with an invalid licence.
using System;
using System.IO;

namespace Aspose.Cells
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new CellsException(ExceptionType.InvalidData, "The licence is not valid for this product.");
        }

        public void SetLicense(Stream stream)
        {
            throw new CellsException(ExceptionType.InvalidData, "The licence is not valid for this product.");
        }
    }
}
