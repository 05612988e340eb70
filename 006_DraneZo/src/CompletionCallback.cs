internal delegate void CompletionCallback();
