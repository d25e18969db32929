/*
 * Contract that reports connectivity and shows or hides an error for a model and a view.
 */
namespace Cytalio.Interfaces
{
	public interface IInternetConnection
	{
		bool IsConnect();
		void ShowError(object model, object view);
		void HideError(object model, object view);
	}
}
