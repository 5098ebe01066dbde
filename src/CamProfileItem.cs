/*
 * Plain field set for a camera profile with no behaviour: name, type number, read-only flag,
 * command and response-field strings, and two booleans.
 */
namespace MisaLin
{
	public struct CamProfileItem
	{
		public int Type;
		public bool bReadOnly;
		public string Name;
		public string cmdGetInfo;
		public string resGetInfoField;
		public string cmdGetImage;
		public bool bUseHTTP10;
		public bool bUsePTZCmd;
		public string cmdPTZLeft;
		public string cmdPTZRight;
		public string cmdPTZUp;
		public string cmdPTZDown;
		public string cmdPTZHome;
		public string cmdPTZZoomIn;
		public string cmdPTZZoomOut;
	}

}
