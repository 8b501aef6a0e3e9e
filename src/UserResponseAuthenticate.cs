/*
 * On a successful sign-in, copies the user's locked flag into Constant before the status shows
 * success.
 */
using com.shephertz.app42.paas.sdk.csharp.user;

namespace AssemblyCSharp
{
	public class UserResponseAuthenticate : App42Response
	{
		protected override void OnResponse(object response)
		{
			Constant.Instance.IsAccountLocked = ((User)response).IsAccountLocked();
		}
	}
}
