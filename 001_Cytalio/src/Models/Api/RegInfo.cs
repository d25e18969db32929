/*
 * Enumerates outcome values for registration and login attempts.
 */
namespace Cytalio.Models.Api
{
	public enum RegInfo {Succsess, UserExists, RegistrationFail, EmailFail, LoginFail}
}
