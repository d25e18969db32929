/*
 * View contracts: every view has a title, loading views add loading and error states, and list or
 * idea-detail views add ways to show their data.
 */
using System.Collections.Generic;
using Cytalio.Models.Api;

namespace Cytalio.Droid.Views {
	public interface IBaseView {
		string Title { get; set; }
	}

	public interface IBaseLoadingView : IBaseView {
		void showLoading();
		void showError();
	}

	public interface IRecyclerListView<T> : IBaseLoadingView {
		void showEmpty();

		void showUploadingError();

		void showData(List<T> items);

		void showMessage(string text);

		Android.Support.V7.Widget.RecyclerView getRecyclerView();
	}

	public interface IIdeaDetailsView : IBaseLoadingView {
		void showData(IdeaDetailsModel ideaDetails);
	}
}
