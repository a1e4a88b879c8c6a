/*
 * Runs the program's built-in self tests through Module1.run_self_tests, where an empty string
 * means no errors were reported. It also drives the native TestErrors collector directly:
 * information does not count as an error, and each failed check is written on its own line under
 * the prefixes open at the time.
 */
using Xunit;

/// <summary>The program's own test routines run and report their errors.</summary>
public unsafe class SelfTests
{
    /// <summary>
    /// An 84-byte block from Module1.new, initialised in place; free destroys it and then deletes
    /// it.
    /// </summary>
    private static TestErrors* new_errors() => Module1.InitTestErrors((TestErrors*)Module1.@new(84));

    private static string text(TestErrors* errors) => Module1.wstring_to_cli((std.NativeWideString*)errors);

    private static void free(TestErrors* errors)
    {
        Module1.DestroyTestErrors(errors);
        Module1.delete(errors);
    }

    [Fact]
    public void a_test_runner_runs_the_self_tests_in_parallel_without_errors()
    {
        Assert.Equal("", Module1.run_self_tests());
    }

    [Fact]
    public void an_error_is_reported_under_its_prefixes_and_information_is_not_an_error()
    {
        TestErrors* errors = new_errors();
        std.NativeWideString* word = Module1.new_wstring("information");
        Module1.AppendInfo(errors, word);
        Assert.False(Module1.HasErrors(errors));
        int outer, inner;
        Module1.cli_to_wstring(word, "files");
        Module1.BeginAutoPrefix((TestErrors.AutoPrefix*)&outer, errors, word);
        Module1.cli_to_wstring(word, "size");
        Module1.BeginAutoPrefix((TestErrors.AutoPrefix*)&inner, errors, word);
        Module1.cli_to_wstring(word, "wrong");
        // The passing check adds nothing; the failing one, inside both prefixes, gives the line
        // files: size: wrong.
        Module1.AddErrorIfFailed(errors, true, word);
        Module1.AddErrorIfFailed(errors, false, word);
        Module1.EndAutoPrefix((TestErrors.AutoPrefix*)&inner);
        // After the inner prefix ends, a failure carries only files:.
        Module1.AddErrorIfFailed(errors, false, word);
        Module1.EndAutoPrefix((TestErrors.AutoPrefix*)&outer);
        Module1.DestroyWideString(word);
        Module1.delete(word);
        Assert.True(Module1.HasErrors(errors));
        Assert.Equal("files: size: wrong" + System.Environment.NewLine + "files: wrong" + System.Environment.NewLine, text(errors));
        free(errors);
    }
}
