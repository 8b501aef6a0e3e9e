using System;
using SimpleJSON;

namespace AssemblyCSharp
{
	/// <summary>
	/// The App42 names and settings, and the signed-in player's record.
	/// </summary>
	public class Constant
	{
		public static Constant Instance = new Constant();

		// Codes of a polled App42 reply; no App42 error code takes these values.
		public static int STATUS_SUCCESS = 1;
		public static int STATUS_WATEING = 0;

		// App42 settings
		public string apiKey = "APP42_API_KEY";
		public string secretKey = "APP42_SECRET_KEY";
		public string dbName = "GAME_DB";
		public string USER_COLLECTION = "user";
		public string userNameKey = "userName";
		public string password = "APP42_USER_PASSWORD";
		public string emailId = "@users.invalid";
		public string APP_VERSION_KEY = "appVersion";
		public string APP_VERSION = "1.0.0";
		public string playGoogleURL = "market://details?id=com.example.game";

		// The player's record, kept in the user document.
		public string userName;
		public string userNick;
		public int userBP;
		public int userM;
		public int userGold;
		/// <summary>
		/// Set when the stored user document must be replaced by this record at sign-in.
		/// </summary>
		public bool isUserDataUpdate;
		public bool IsAccountLocked;

		// Episode states of each fighter group, kept in the save: 0 locked, 1 to 3 medals, 4 open.
		public byte[] saveData1 = new byte[TableMgr.EPISODE_CNT];
		public byte[] saveData2 = new byte[TableMgr.EPISODE_CNT];

		public static int NEW_USER_M = 5000;

		/// <summary>
		/// A new player's record.
		/// </summary>
		public void UserInit()
		{
			UpdateUser(0, NEW_USER_M, 0);
		}

		public void UpdateUser(int bp, int m, int gold)
		{
			userBP = bp;
			userM = m;
			userGold = gold;
		}

		public void UpdateUserNick(string nick)
		{
			userNick = nick;
		}

		/// <summary>
		/// The user document as JSON.
		/// </summary>
		public string GetUserStr()
		{
			JSONClass user = new JSONClass();
			user.Add(userNameKey, userName);
			user.Add("userNick", userNick);
			user.Add("userBP", userBP.ToString());
			user.Add("userM", userM.ToString());
			user.Add("userGold", userGold.ToString());
			return user.ToString();
		}

		/// <summary>
		/// The player's saved game on the server.
		/// </summary>
		public string GET_SERVER_SAVE_FILENAME()
		{
			return userName + "_save";
		}
	}
}
