/*
 * Calls Module1's file-name comparisons on native wide strings made from test strings: less and
 * equal wrap FileNameLess and FileNameEquals. The case-insensitive string compare and equality are
 * also checked directly.
 */
using System;
using Xunit;

/// <summary>File names compare in Explorer's natural order, ignoring case.</summary>
public class NaturalCompareTests
{
    private static unsafe bool less(string a, string b) => Module1.FileNameLess((FileName*)Module1.new_wstring(a), (FileName*)Module1.new_wstring(b));

    private static unsafe bool equal(string a, string b) => Module1.FileNameEquals((FileName*)Module1.new_wstring(a), (FileName*)Module1.new_wstring(b));

    [Fact]
    public void digit_runs_compare_by_value()
    {
        Assert.True(less("file2", "file10"));
        Assert.False(less("file10", "file2"));
        Assert.True(less("file9.txt", "file10.txt"));
        // A 20-digit run of nines still orders before 1 followed by 20 zeros, although both values
        // are past the 64-bit range.
        Assert.True(less("x99999999999999999999", "x100000000000000000000"));
        Assert.True(less("file", "file1"));
        // Leading zeros make a01 differ from a1 even though the two digit runs have the same
        // value.
        Assert.False(equal("a01", "a1"));
    }

    [Fact]
    public unsafe void case_is_ignored()
    {
        Assert.True(equal("File2.TXT", "file2.txt"));
        Assert.True(less("apple", "Banana"));
        Assert.True(Module1.case_insensitive_equal(Module1.new_wstring("ReadMe"), Module1.new_wstring("README")));
        Assert.True(Module1.case_insensitive_less(Module1.new_wstring("abc"), Module1.new_wstring("ABD")));
    }
}
