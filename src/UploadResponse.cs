/*
 * Keeps the address from a successful upload's reply; getUrl gives null until then.
 */
using com.shephertz.app42.paas.sdk.csharp.upload;

namespace AssemblyCSharp
{
	public class UploadResponse : App42Response
	{
		private string url;

		public string getUrl()
		{
			return url;
		}

		protected override void OnResponse(object response)
		{
			url = ((Upload)response).url;
		}
	}
}
