using System.Net;
using System.Windows.Forms;

namespace Fenvato.Utilities
{
	////////////////////////////////////////////////////////////
	public static class App
	{
		////////////////////////////////////////////////////////////
		private static readonly WebRequest Request = WebRequest.Create("http://updates.example/");
		/// <summary>
		/// The request runs once, when App is first touched. With no answer it is null, and an
		/// error status keeps the error's response, so CanConnect is false for both.
		/// </summary>
		private static readonly HttpWebResponse Response = GetResponse();

		/// <summary>
		/// This reflects the single startup response and is never refreshed.
		/// </summary>
		public static bool CanConnect
			{ get => Response?.StatusCode == HttpStatusCode.OK; }

		/// <summary>
		/// Each read downloads again and parses the body as a version. Returns 0.0.0 when
		/// CanConnect is false.
		/// </summary>
		public static SemVer UploadVersion
			{ get => CanConnect ? new SemVer(new WebClient().DownloadString("http://updates.example/files/fosse/")) : SemVer.Empty; }

		public static SemVer CurrentVersion
			{ get => new SemVer(Application.ProductVersion); }

		////////////////////////////////////////////////////////////
		private static HttpWebResponse GetResponse()
		{
			try { return (HttpWebResponse)Request.GetResponse(); }
			catch (WebException ex) { return ex.Response as HttpWebResponse; }
		}
	}
}
