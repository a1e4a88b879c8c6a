using Xunit;

/// <summary>J20: the program's own test routines run and report their errors.</summary>
public unsafe class SelfTests
{
    private static TestErrors* new_errors() => Module1.InitTestErrors((TestErrors*)Module1.@new(84));

    private static string text(TestErrors* errors) => Module1.wstring_to_cli((std.NativeWideString*)errors);

    private static void free(TestErrors* errors)
    {
        Module1.DestroyTestErrors(errors);
        Module1.delete(errors);
    }

    /// <summary>Registers a test with the runner: a boost::function holding the action.</summary>
    private static void run_test(TestRunner* runner, System.Action test)
    {
        boost.ElementPtr* function = (boost.ElementPtr*)Module1.@new(32);
        *(int*)function = (int)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(test));
        Module1.RunTest(runner, function);
        Module1.ClearFunctionBase((boost.function_base*)function);
        Module1.delete(function);
    }

    [Fact]
    public void a_test_runner_runs_the_self_tests_in_parallel_without_errors()
    {
        TestErrors* paths = new_errors(), files = new_errors();
        TestRunner* runner = (TestRunner*)Module1.@new(28);
        Module1.ResetRunner(runner);
        run_test(runner, () => Module1.test_path_search_compare(paths));
        run_test(runner, () => Module1.test_file_helper(files));
        // blocked_range over the tests: end at +0, begin at +8, grain 1 at +16.
        byte* range = stackalloc byte[20];
        Module1.EndFrom((std.StringStorage*)runner, (std.VectorIterator*)range);
        Module1.BeginFrom((std.StringStorage*)runner, (std.VectorIterator*)(range + 8));
        *(uint*)(range + 16) = 1;
        int apply;
        tbb.auto_partitioner partitioner;
        Module1.ParallelApply((tbb.BlockedRange*)range, Module1.CreateApply((TestRunner.Apply*)&apply, runner), &partitioner);
        Module1.ResetRunner(runner);
        Module1.delete(runner);
        Module1.AppendErrors(paths, files);
        string report = text(paths);
        bool failed = Module1.HasErrors(paths);
        free(paths);
        free(files);
        Assert.False(failed, report);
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
        Module1.AddErrorIfFailed(errors, true, word);
        Module1.AddErrorIfFailed(errors, false, word);
        Module1.EndAutoPrefix((TestErrors.AutoPrefix*)&inner);
        Module1.AddErrorIfFailed(errors, false, word);
        Module1.EndAutoPrefix((TestErrors.AutoPrefix*)&outer);
        Module1.DestroyWideString(word);
        Module1.delete(word);
        Assert.True(Module1.HasErrors(errors));
        Assert.Equal("files: size: wrong" + System.Environment.NewLine + "files: wrong" + System.Environment.NewLine, text(errors));
        free(errors);
    }
}
