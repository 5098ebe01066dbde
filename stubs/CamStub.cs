// CamStub: a stand-in for a TRENDnet or AXIS network camera, which can't be had here.
// Started as "mono stubs/bin/CamStub.exe PORT LOGIN PASSWORD", it listens on 127.0.0.1:PORT, asks for
// Basic authentication, answers the picture URLs of RC Camera's built-in profiles with a JPEG drawn
// from its own pan, tilt and zoom, and changes them on the profiles' PTZ commands. Each request is
// written to the standard output.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;

namespace MisaLin
{
    class CamStub
    {
        private static string sAuth;
        private static int iPan = 0, iTilt = 0, iZoom = 0, iFrame = 0;

        static void Main(string[] args)
        {
            sAuth = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(args[1] + ":" + args[2]));
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            oListener.Start();
            Console.WriteLine("CamStub listens on 127.0.0.1:" + args[0]);

            while (true)
            {
                HttpListenerContext oContext = oListener.GetContext();
                try
                {
                    Answer(oContext.Request, oContext.Response);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    oContext.Response.StatusCode = 500;
                }
                oContext.Response.Close();
            } //while
        } //Main

        private static void Answer(HttpListenerRequest oRequest, HttpListenerResponse oResponse)
        {
            Console.WriteLine(oRequest.HttpMethod + " " + oRequest.RawUrl + " HTTP/" + oRequest.ProtocolVersion);
            if (oRequest.Headers["Authorization"] != sAuth)
            {
                oResponse.StatusCode = 401;
                oResponse.AddHeader("WWW-Authenticate", "Basic realm=\"CamStub\"");
                return;
            } //if

            string sAction = oRequest.QueryString["action"];
            string sRzoom = oRequest.QueryString["rzoom"];
            bool bDone = false;
            switch (oRequest.Url.AbsolutePath)
            {
                case "/cgi/jpg/image.cgi":
                    SendImage(oResponse, 320, 240);
                    return;
                case "/axis-cgi/jpg/image.cgi":
                    string[] aSize = (oRequest.QueryString["resolution"] ?? "640x480").Split('x');
                    SendImage(oResponse, int.Parse(aSize[0]), int.Parse(aSize[1]));
                    return;
                case "/cgi/admin/ptctrl.cgi": // TRENDnet
                    if (sAction == "movedegree") bDone = Move(oRequest.QueryString["Cmd"], int.Parse(oRequest.QueryString["Degree"]));
                    if (sAction == "move") bDone = Move(oRequest.QueryString["Cmd"], 0);
                    break;
                case "/axis-cgi/com/ptz.cgi": // AXIS
                    if (sRzoom != null) iZoom = Math.Max(0, Math.Min(9999, iZoom + int.Parse(sRzoom)));
                    bDone = (sRzoom != null) || Move(oRequest.QueryString["move"], 10);
                    break;
            } //switch

            if (!bDone)
            {
                oResponse.StatusCode = 404;
                return;
            } //if
            byte[] aText = Encoding.ASCII.GetBytes("OK\r\n");
            oResponse.ContentType = "text/plain";
            oResponse.ContentLength64 = aText.Length;
            oResponse.OutputStream.Write(aText, 0, aText.Length);
        } //Answer

        private static bool Move(string sMove, int iDegree)
        {
            switch (sMove)
            {
                case "left": iPan -= iDegree; break;
                case "right": iPan += iDegree; break;
                case "up": iTilt += iDegree; break;
                case "down": iTilt -= iDegree; break;
                case "home": iPan = 0; iTilt = 0; iZoom = 0; break;
                default: return false;
            } //switch
            return true;
        } //Move

        // A landscape seen from the camera: a horizon moved by the tilt, posts every 30 degrees moved by the pan,
        // all enlarged by the zoom, and the state written on it.
        private static void SendImage(HttpListenerResponse oResponse, int iWidth, int iHeight)
        {
            iFrame++;
            float fScale = iWidth / 160f * (1 + iZoom / 1000f); // pixels a degree
            Bitmap oImage = new Bitmap(iWidth, iHeight);
            Graphics g = Graphics.FromImage(oImage);
            g.Clear(Color.LightSkyBlue);
            float fHorizon = iHeight / 2 + iTilt * fScale;
            g.FillRectangle(Brushes.ForestGreen, 0, fHorizon, iWidth, iHeight);
            for (int iPost = -180; iPost <= 180; iPost += 30)
            {
                float x = iWidth / 2 + (iPost - iPan) * fScale;
                g.FillRectangle(iPost == 0 ? Brushes.Red : Brushes.SaddleBrown, x - 2 * fScale, fHorizon - 10 * fScale, 4 * fScale, 10 * fScale);
            } //for
            g.DrawString(string.Format("pan {0} tilt {1} zoom {2} #{3}", iPan, iTilt, iZoom, iFrame), new Font(FontFamily.GenericSansSerif, iHeight / 12f, GraphicsUnit.Pixel), Brushes.Black, 4, 4);
            g.Dispose();

            MemoryStream oJpeg = new MemoryStream();
            oImage.Save(oJpeg, ImageFormat.Jpeg);
            oImage.Dispose();
            oResponse.ContentType = "image/jpeg";
            oResponse.ContentLength64 = oJpeg.Length;
            oJpeg.WriteTo(oResponse.OutputStream);
        } //SendImage
    }
}
