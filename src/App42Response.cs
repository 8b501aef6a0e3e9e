using System;
using com.shephertz.app42.paas.sdk.csharp;

namespace AssemblyCSharp
{
	/// <summary>
	/// An App42 callback that the scripts poll each frame: STATUS_WATEING until the reply, then
	/// STATUS_SUCCESS or the App42 error code.
	/// </summary>
	public class App42Response : App42CallBack
	{
		private int attErrorCode = Constant.STATUS_WATEING;

		public int getAttErrorCode()
		{
			return attErrorCode;
		}

		public void OnSuccess(object response)
		{
			OnResponse(response);
			attErrorCode = Constant.STATUS_SUCCESS;
		}

		public void OnException(Exception e)
		{
			attErrorCode = ((App42Exception)e).GetAppErrorCode();
		}

		/// <summary>
		/// Reads what the reply carries, before the success is seen.
		/// </summary>
		protected virtual void OnResponse(object response)
		{
		}
	}
}
