/*
 * Adds nothing to App42Response: callers poll only the status of an insert or update.
 */
namespace AssemblyCSharp
{
	public class StorageResponseInsert : App42Response
	{
	}
}
