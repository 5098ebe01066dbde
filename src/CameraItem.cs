/*
 * Value record of one camera: source, port, login pair, type numbers and refresh interval.
 */
namespace MisaLin
{
	public struct CameraItem
	{
		public int Type;
		public int TypeIndex;
		public string Name;
		public string Source;
		public int Port;
		public string LoginName;
		public string LoginPassword;
		public int RefreshInterval;
	}

}
