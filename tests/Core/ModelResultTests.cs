/*
 * Feeds hand-built ApiResponse envelopes straight into the ApiModelSuccessResult callback of the
 * Categories, Ideas and Comments models, with no network involved. A recording sink set as
 * OutDataSource shows whether each model forwarded a result or an error. Each test builds the
 * model, wires the sink first, then delivers the reply itself.
 */
using System.Collections.Generic;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using Xunit;

namespace Cytalio.Tests.Core
{
    public class ModelResultTests
    {
        /// <summary>
        /// Keeps the last argument of each callback so a test can tell which path a model took;
        /// Result and Error stay null until a callback runs.
        /// </summary>
        class Sink : IApiModelDataSource
        {
            public object Result, Error;
            public object GetView() => null;
            public void ApiModelSuccessResult(object result, object modelSender, object lastResult) => Result = result;
            public void ApiModelSuccessFailed(object error, object modelSender, object lastResult) => Error = error;
        }

        /// <summary>
        /// Wraps the payload under "data" with status "OK", the envelope shape every test passes
        /// in.
        /// </summary>
        static ApiResponse Answer(object data) =>
            new ApiResponse(new Dictionary<string, object> { { "data", data }, { "status", "OK" } });

        [Fact]
        public void CategoriesStartWithTheNewIdeasEntry()
        {
            var sink = new Sink();
            var categories = new Categories { OutDataSource = sink };
            categories.ApiModelSuccessResult(Answer(new List<Dictionary<string, object>>
            {
                new Dictionary<string, object> { { "id", 7L }, { "title", "Кафе" }, { "ideas", "12" }, { "extra", 1 } }
            }), categories, null);
            var list = Assert.IsType<List<CategoryDataModel>>(sink.Result);
            // The server sent one category with id 7, yet two come back, because an entry with id
            // 0 is placed first.
            Assert.Equal(new[] { 0, 7 }, new[] { list[0].id, list[1].id });
            // The "ideas" value stays the string "12", and the unknown "extra" key does not stop
            // the mapping.
            Assert.Equal("12", list[1].ideas);
        }

        [Fact]
        public void IdeasNotFoundEndsPagingAndOtherErrorsFail()
        {
            var sink = new Sink();
            var ideas = new Ideas { OutDataSource = sink };
            ideas.ApiModelSuccessResult(Answer(new Dictionary<string, object> { { "error", "not_found" } }), ideas, null);
            Assert.True(ideas.isLoadingEnd);
            Assert.Null(sink.Error);
            // A marker value, so the next assertion proves the failing reply did not also call the
            // success callback.
            sink.Result = "none";
            ideas.ApiModelSuccessResult(Answer(new Dictionary<string, object> { { "error", "boom" } }), ideas, null);
            Assert.NotNull(sink.Error);
            Assert.Equal("none", sink.Result);
        }

        [Fact]
        public void CommentsFirstPageWithoutDataFailsAndLoaderRowsAreNotFoundById()
        {
            var sink = new Sink();
            var comments = new Comments { OutDataSource = sink };
            // An empty data dictionary on a fresh Comments model counts as a failure and reports
            // the shared GetHandlerError value.
            comments.ApiModelSuccessResult(Answer(new Dictionary<string, object>()), comments, null);
            Assert.Equal(Comments.GetHandlerError, sink.Error);
            Assert.Empty(comments.CurrentCommentsData.comments);
            comments.ApiModelSuccessResult(Answer(new Dictionary<string, object> { { "comments", new[]
                { new { id = 5, tree = 5, id_object = 1, id_status = 2, body = "root", active_count = 3, current_offset = 1 } } } }), comments, null);
            // One comment goes in and two rows come out, yet a lookup by id 5 still returns the
            // comment itself.
            Assert.Equal(2, comments.CurrentCommentsData.comments.Count);
            Assert.Equal("root", comments.GetCommentFromId(5).body);
        }
    }
}
