/*
 * Three alert levels, Normal to Critical, stored in one byte.
 */
namespace CodeStage.AdvancedFPSCounter
{
	public enum FPSLevel : byte
	{
		Normal,
		Warning,
		Critical
	}
}
