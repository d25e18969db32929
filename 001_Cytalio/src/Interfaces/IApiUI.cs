/*
 * Contract for showing and hiding a preloader, an error display and a progress bar, each taking a
 * model and a view.
 */
namespace Cytalio.Interfaces
{
	public interface IApiUI
	{
		//Прелоадер
		void ShowPreloader(object model, object view);
		void HidePreloader(object model, object view);

		//Ошибка
		void ShowError(object model, object view);
		void HideError(object model, object view);

		//Прогресс-бар
		void ShowProgressBar(object model, object view);
		void HideProgressBar(object model, object view);
	}
}
