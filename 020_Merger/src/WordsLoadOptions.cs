using System;

/// <summary>
/// Each constructor builds the Words options in its body, after the base constructor has set format
/// and inputName, which the factory reads.
/// </summary>
sealed class WordsLoadOptions : ConversionRequestBase {
    public ZenbeMex.LoadOptions loadOptions;

    public WordsLoadOptions(FileFormat2 fileFormat, String name) : base(fileFormat, name) {
        loadOptions = LoadOptionsFactory.CreateWordsLoadOptions(format, inputName);
    }

    public WordsLoadOptions(FileFormat2 fileFormat, String name, Boolean flag) : base(fileFormat, name, flag) {
        loadOptions = LoadOptionsFactory.CreateWordsLoadOptions(format, inputName);
    }

    public WordsLoadOptions(FileFormat2 fileFormat, String name, String password, Boolean flag) : base(fileFormat, name, password, flag) {
        loadOptions = LoadOptionsFactory.CreateWordsLoadOptions(format, inputName);
    }
}
