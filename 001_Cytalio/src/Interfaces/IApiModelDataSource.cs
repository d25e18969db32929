/*
 * Callback contract that supplies a view and receives success or failure results along with the
 * sender.
 */
namespace Cytalio.Interfaces
{
	public interface IApiModelDataSource
	{
		object GetView();
		void ApiModelSuccessResult(object result, object modelSender, object lastResult);
		void ApiModelSuccessFailed(object error, object modelSender, object lastResult);
	}
}
