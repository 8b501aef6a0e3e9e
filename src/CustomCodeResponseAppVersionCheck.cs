using SimpleJSON;

namespace AssemblyCSharp
{
	/// <summary>
	/// Keeps the server's answer to the AppVersionCheck custom code.
	/// </summary>
	public class CustomCodeResponseAppVersionCheck : App42Response
	{
		public string latestVersion;

		protected override void OnResponse(object response)
		{
			latestVersion = ((JSONNode)response)["latestVersion"].Value;
		}
	}
}
