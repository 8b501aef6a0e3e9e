/*
 * On a successful find, parses the first matching user document and copies its nick, BP, money and
 * gold into Constant.Instance before the polled status turns to success.
 */
using SimpleJSON;
using com.shephertz.app42.paas.sdk.csharp.storage;

namespace AssemblyCSharp
{
	/// <summary>
	/// Reads the found user document into Constant.
	/// </summary>
	public class StorageResponseFindDocumentKeyValue : App42Response
	{
		protected override void OnResponse(object response)
		{
			Constant cons = Constant.Instance;
			// Only the first match is read; GetUserStr stores the numbers as strings, and AsInt
			// parses them.
			JSONNode user = JSON.Parse(((Storage)response).jsonDocs[0]);
			cons.userNick = user["userNick"].Value;
			cons.UpdateUser(user["userBP"].AsInt, user["userM"].AsInt, user["userGold"].AsInt);
		}
	}
}
