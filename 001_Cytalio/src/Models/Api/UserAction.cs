/*
 * Three kinds of user request: login, register and fetching info.
 */
namespace Cytalio.Models.Api
{
	public enum UserAction { Login, Register, GetInfo }
}
