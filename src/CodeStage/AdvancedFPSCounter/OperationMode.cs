/*
 * Three operating modes numbered zero to two, stored in one byte.
 */
namespace CodeStage.AdvancedFPSCounter
{
	public enum OperationMode : byte
	{
		Disabled,
		Background,
		Normal
	}
}
