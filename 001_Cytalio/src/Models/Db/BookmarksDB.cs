/*
 * Maps bookmarked idea ids to rows of the local BookmarksDB table through the shared ApiModel.Db
 * connection; every constructor creates the table first, so an instance can be used at once. Id is
 * the primary key and is set equal to IdIdea, so saving the same idea twice updates one row
 * instead of adding another.
 */
using System.Collections.Generic;
using System.Linq;
using Cytalio.Helpers;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using SQLite;

namespace Cytalio.Models.Db
{
    public class BookmarksDB : IDb
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int IdIdea { get; set; }

        public BookmarksDB()
        {
            Load();
        }

        public BookmarksDB(IdeaDataModel model)
        {
            Load();
            Id = model.id;
            IdIdea = model.id;
        }

        /// <summary>
        /// Returns the Id of each stored row, in query order, for the signed-out bookmark lookup.
        /// </summary>
        public List<int> GetIds()
        {
            var bookmarks = ApiModel.Db.Query<BookmarksDB>("SELECT * FROM BookmarksDB").ToList();
            List<int> ids = new List<int>();
            foreach (var b in bookmarks)
            {
                ids.Add(b.Id);
            }
            return ids;
        }

        public bool IsBookmarksIdea()
        {
            var b = ApiModel.Db.QueryOne<BookmarksDB>($"SELECT * FROM BookmarksDB WHERE id = {Id}");
            return b != null;
        }

        public void ClearAll()
        {
            ApiModel.Db.DeleteAll<BookmarksDB>();
        }

        public void Load()
        {
            ApiModel.Db.CreateTable<BookmarksDB>();
        }

        public void Add(int id)
        {
            Id = id;
            IdIdea = id;
            Save();
        }

        public void Save()
            => ApiModel.Db.Upsert(this);

        public static void Delete(int id)
        {
            ApiModel.Db.QueryOne<BookmarksDB>($"DELETE FROM BookmarksDB WHERE id = {id}");
        }
    }
}
