using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
/// <summary>
/// Has no state, so its move assignment has nothing to do.
/// </summary>
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct MoveAssignTag
{
	[SpecialName]
	public unsafe static void MoveAssign(MoveAssignTag* a, MoveAssignTag* b)
	{
	}
}
} //std/exception


namespace std {
/// <summary>
/// Has no state, so its copy assignment does nothing.
/// </summary>
[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct CopyAssignTag
{
	[SpecialName]
	public unsafe static void CopyAssign(CopyAssignTag* a, CopyAssignTag* b)
	{
	}
}
}
