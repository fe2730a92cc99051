// The entry point: C# does not start at the compiled program's internal _Main, so this hands on to it.
_SmallBasicProgram._Main();
