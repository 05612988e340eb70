/*
 * Base for conversion options that keeps ordered lists of input and output data sources and turns
 * the entry at a given index into a stream according to its data type. Derived classes must supply
 * OperationName.
 */
namespace DraneZo.LowCode
{
    public abstract class PdfConverterOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private System.Collections.Generic.List<IDataSource> inputs;
        private System.Collections.Generic.List<IDataSource> outputs;

        public abstract string OperationName
        {
            get;
        }

        internal PdfConverterOptions()
        {
            inputs = new System.Collections.Generic.List<IDataSource>();
            outputs = new System.Collections.Generic.List<IDataSource>();
        }

        public System.Collections.Generic.List<IDataSource> Inputs
        {
            get
            {
                return inputs;
            }
        }

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public System.Collections.Generic.List<IDataSource> Outputs
        {
            get
            {
                return outputs;
            }
        }

        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }

        /// <summary>
        /// File inputs open a new read-only stream that the caller must dispose; stream inputs
        /// return the source's own Stream object, so disposing the result also closes that stream.
        /// Any other data type throws ArgumentException, and an index outside the list throws from
        /// the list indexer.
        /// </summary>
        internal System.IO.Stream OpenInputStream(int index)
        {
            switch (Inputs[index].DataType)
            {
                case DataType.File:
                    return System.IO.File.OpenRead(((Inputs[index]) as FileDataSource).Path);
                case DataType.Stream:
                    return ((Inputs[index]) as StreamDataSource).Data;
                default:
                    throw new System.ArgumentException(ResourceStrings.GetString(1581225136));
            }
        }

        internal System.IO.Stream OpenOutputStream(int index)
        {
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    // File.Create makes the file or truncates an existing one; stream outputs are
                    // returned as the source's own object, as for inputs.
                    return System.IO.File.Create(((Outputs[index]) as FileDataSource).Path);
                case DataType.Stream:
                    return ((Outputs[index]) as StreamDataSource).Data;
                default:
                    throw new System.ArgumentException(ResourceStrings.GetString(1581225136));
            }
        }
    }
}
