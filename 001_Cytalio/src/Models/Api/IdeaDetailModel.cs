/*
 * Data holders for an idea's details: the model extends IdeaDataModel with named, sortable groups,
 * each listing details with a name, type, video type, keyed value map and description lines.
 */
using System.Collections.Generic;

namespace Cytalio.Models.Api
{
    public class IdeaDetailsModel : IdeaDataModel
    {
        public List<IdeaDetailModel> ideaDetailModels = new List<IdeaDetailModel>();
        public IdeaDetailsModel()
        {
        }

    }
    public class IdeaDetailModel
    {
        public string name;
        public int sortIndex;
        public List<IdeaDetail> ideaDetails = new List<IdeaDetail>();
    }
    public class IdeaDetail
    {
        public string name;
        public string type;
        public string videotype;
        public Dictionary<string, object> value = new Dictionary<string, object>();
        public List<string> description = new List<string>();
    }
}
