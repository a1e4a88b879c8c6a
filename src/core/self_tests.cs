using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Runs the program's own tests (the path search comparison and the file helpers) in parallel
    /// through a TestRunner and returns the errors they report, empty when there are none.
    /// </summary>
    internal static unsafe string run_self_tests()
    {
        TestErrors* paths = InitTestErrors((TestErrors*)@new(84)), files = InitTestErrors((TestErrors*)@new(84));
        TestRunner* runner = (TestRunner*)@new(28);
        ResetRunner(runner);
        register_test(runner, () => test_path_search_compare(paths));
        register_test(runner, () => test_file_helper(files));
        // blocked_range over the tests: end at +0, begin at +8, grain 1 at +16.
        byte* range = stackalloc byte[20];
        EndFrom((std.StringStorage*)runner, (std.VectorIterator*)range);
        BeginFrom((std.StringStorage*)runner, (std.VectorIterator*)(range + 8));
        *(uint*)(range + 16) = 1;
        int apply;
        tbb.auto_partitioner partitioner;
        ParallelApply((tbb.BlockedRange*)range, CreateApply((TestRunner.Apply*)&apply, runner), &partitioner);
        ResetRunner(runner);
        delete(runner);
        AppendErrors(paths, files);
        string report = HasErrors(paths) ? wstring_to_cli((std.NativeWideString*)paths) : "";
        DestroyTestErrors(paths);
        delete(paths);
        DestroyTestErrors(files);
        delete(files);
        return report;
    }

    /// <summary>Registers a test with the runner: a boost::function holding the action.</summary>
    private static unsafe void register_test(TestRunner* runner, Action test)
    {
        boost.ElementPtr* function = (boost.ElementPtr*)@new(32);
        *(int*)function = (int)GCHandle.ToIntPtr(GCHandle.Alloc(test));
        RunTest(runner, function);
        ClearFunctionBase((boost.function_base*)function);
        delete(function);
    }
}
