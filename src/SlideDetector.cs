/*
 * Bare value state: last X and Y, tap flag and direction number.
 */
namespace MisaLin
{
	public struct SlideDetector
	{
		public int iLastX;
		public int iLastY;
		public bool bTapped;
		public int iDirection;
	}

}
