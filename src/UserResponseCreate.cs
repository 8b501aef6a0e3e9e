/*
 * Adds nothing to App42Response: the reply of a user creation is not read.
 */
namespace AssemblyCSharp
{
	public class UserResponseCreate : App42Response
	{
	}
}
