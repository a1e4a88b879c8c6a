// Enumerations of the native core, named as the code names them.
namespace ShellOS
{
    /// <summary>
    /// No values are given, so Windows2k, WindowsXP and WindowsVista are 0, 1 and 2, and comparing
    /// members follows the order listed.
    /// </summary>
    internal enum OS
    {
        Windows2k,
        WindowsXP,
        WindowsVista
    }
}

internal partial struct ShellException
{
    internal enum CODE
    {
    }
}

internal partial struct SurfException
{
    internal enum CODE
    {
    }
}

namespace boost.date_time
{
    internal enum special_values
    {
        not_a_date_time,
        neg_infin,
        pos_infin,
        min_date_time,
        max_date_time,
        not_special
    }
}

namespace boost.numeric
{
    /// <summary>
    /// cInRange comes first and so is 0, which is the value that default(range_check_result) and a
    /// zeroed field take.
    /// </summary>
    internal enum range_check_result
    {
        cInRange,
        cNegOverflow,
        cPosOverflow
    }
}

namespace tbb
{
    internal partial struct task_group_context
    {
        internal enum kind_type
        {
            isolated,
            bound
        }
    }
}
