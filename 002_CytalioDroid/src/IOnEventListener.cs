/*
 * Comment-related UI events and a listener that handles them, where position -1 means none.
 */
namespace Cytalio.Droid {
	public enum EventName {
		LoadComments,
		CommentLike,
		CommentDislike,
		Answer,
		SendComment,
		DeleteComment,
		RestoreComment
	}

	public interface IOnEventListener {
		bool OnEvent(EventName eventName, object data, int position = -1);
	}
}
