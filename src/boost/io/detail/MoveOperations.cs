using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using boost;
using std;

namespace boost.io.detail {


/// <summary>
/// A fixed 100-byte native layout. Moving and destroying it are handed to native routines.
/// </summary>
[NativeCppClass]
[MiscellaneousBits(65)]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size=100)]
[DebugInfoInPDB]
internal struct MoveOperations
{
	[SpecialName]
	public static unsafe void MoveAssign(MoveOperations* a, MoveOperations* b)
	{
		// Moves b into a.
		Module1.MoveAssignNative(a, b);
	}

	[SpecialName]
	public static unsafe void DestroyValue(MoveOperations* a)
	{
		Module1.DestroyNative(a);
	}
}
} //boost/io/detail/accumulator
