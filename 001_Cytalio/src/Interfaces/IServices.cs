/*
 * Contract that maps one object argument to a service object.
 */
namespace Cytalio.Interfaces
{
	public interface IServices
	{
		object GetService(object service);
	}
}
