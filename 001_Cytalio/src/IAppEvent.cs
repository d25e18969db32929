/*
 * Declares a contract for objects that expose parameterless Start and Update calls.
 */
namespace Cytalio
{
	public interface IAppEvent
	{
		void Start();
		void Update();
	}
}
