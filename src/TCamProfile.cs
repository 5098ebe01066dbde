/*
 * Declares four camera profile constants, valued 0 to 3 in declaration order.
 */
namespace MisaLin
{
	public enum TCamProfile
	{
		TYPE_TRENDNET,
		TYPE_TRENDNET_PTZ,
		TYPE_AXIS,
		TYPE_AXIS_PTZ
	}

}
