using System;
using System.Collections;

namespace Aspose.Cells
{
    /// <summary>
    /// Represents an interface for custom calculation in Microsoft Excel.
    /// Using this interface , users can create your own custom functions for calculation on workbook.
    /// This interface do the calculation for workbook. This interface needs to be set to workbook through
    /// <see cref="Workbook.CalculationEngine"/>  Users need to implement this interface to handle the application of custom function on workbook.
    /// Specially, this interface scan the NameTables to extract the custom function. Currently, Aspose.Cells supports two types of
    /// functions format:
    /// 1. Microsoft Excel predefined functions
    /// 2. Object, cell, range ,worksheet defined functions.
    /// Note: Interface method CalculateCustomFunction is invoked only in accordance with given name.
    /// Note:We will introduce more abundant functions for the second supported format in following release. Hence, we don't guarantee the compatiblility of current implementation.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [Obsolete("Use AbstractCalculationEngine instead.")]
    [System.ComponentModel.Browsable(false)]
    public interface ICustomFunction
    {
        /// <summary>
        /// In calling function name for users to calculate user defined function.
        /// In order to realize this method to respond function name and call required function. The implementation steps as below:
        /// 1:Route functionName
        /// 2:Cast param list to special object
        /// 3:Operate param list according to your custom function
        /// 4:Return the result you need to calculate.
        /// </summary>
        /// <param name="functionName">String type :Invoking Function name for calculation.</param>
        /// <param name="paramsList">ArrayList:Invoking parameters for calculation.</param>
        /// <returns>Type checking : the return type should be string,integer,double,datetime,time,float,(cell value).</returns>
        Object CalculateCustomFunction(String functionName, ArrayList paramsList, ArrayList contextObjects);
    }
}
