/*
 * Storage contract with parameterless load, save and clear-everything operations.
 */
namespace Cytalio.Interfaces
{
	public interface IDb
	{
		void Load();
		void Save();
		void ClearAll();
	}
}
