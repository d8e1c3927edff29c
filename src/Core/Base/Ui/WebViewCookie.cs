using System.Collections.Generic;

using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Common;

namespace Ixdalor.Core.Base.Ui
{
	/// <summary>
	/// The device's web view cookie store.
	/// </summary>
	public class WebViewCookie
	{
		/// <summary>
		/// Hands the cookies for url and domain to the web view through a Command; in the editor
		/// nothing answers it.
		/// </summary>
		public static void SetCookies (string url, string domain, Dictionary<string, string> cookies)
		{
			Command cmd = new Command (Name.CmdWebViewCookie);
			cmd.AddParam (Name.url, url);
			cmd.AddParam (Name.domain, domain);
			cmd.AddParam (Name.cookies, cookies);
			cmd.Execute ();
		}
	}
}
