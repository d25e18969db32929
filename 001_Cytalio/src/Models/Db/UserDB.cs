/*
 * Persists the signed-in user as a single row with Id 0 and moves it to and from the static
 * CurrentUser. SetData copies CurrentUser into this instance and upserts it; GetUserFromDB copies
 * the stored row back into CurrentUser, leaving it untouched when no row exists; DeleteUser
 * removes the row and clears CurrentUser. Constructing an instance creates the table if needed, so
 * on a new database the static members rely on an instance having been created first.
 */
using System.Linq;
using Cytalio.Helpers;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using SQLite;

namespace Cytalio.Models.Db
{
    public class UserDB : IDb
    {
        protected const string Tag = "UserDB";

        [PrimaryKey]
        public int Id { get; set; }

        public string Name { get; set; }
        public string Photo { get; set; }
        public string Token { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }

        public string Bookmarks { get; set; }
        public string Comments { get; set; }

        public string Cytalio { get; set; }
        public string PushToken { get; set; }

        public UserDB()
        {
            Load();
        }

        public void Load()
            => ApiModel.Db.CreateTable<UserDB>();

        public void Save()
            => ApiModel.Db.Upsert(this);

        public void ClearAll()
            => ApiModel.Db.DeleteAll<UserDB>();

        public void GetUserFromDB()
        {
            var users = ApiModel.Db.Query<UserDB>("SELECT * FROM UserDB WHERE Id = 0").ToList();
            foreach (var user in users)
            {
                CurrentUser.Name = user.Name;
                CurrentUser.Photo = user.Photo;
                CurrentUser.Token = user.Token;
                CurrentUser.PushToken = user.PushToken;

                CurrentUser.Email = user.Email;
                CurrentUser.Phone = user.Phone;

                CurrentUser.Bookmarks = user.Bookmarks;
                CurrentUser.Comments = user.Comments;
                CurrentUser.Cytalio = user.Cytalio;
            }
        }

        public static void DeleteUser()
        {
            ApiModel.Db.QueryOne<UserDB>("DELETE FROM UserDB WHERE Id = 0");
            CurrentUser.Clear();
        }

        /// <summary>
        /// Updates only the push token of the existing row; a null token is stored as an empty
        /// string, and when no row with Id 0 exists nothing is written.
        /// </summary>
        public static void SavePushToken()
            => ApiModel.Db.Query<UserDB>("UPDATE UserDB SET PushToken = ? WHERE Id = 0", CurrentUser.PushToken ?? "");

        public void SetData()
        {
            // Fixed key, so every save overwrites the same single user row.
            Id = 0;
            Name = CurrentUser.Name;
            Photo = CurrentUser.Photo;
            Token = CurrentUser.Token;
            PushToken = CurrentUser.PushToken;

            Email = CurrentUser.Email;
            Phone = CurrentUser.Phone;

            Bookmarks = CurrentUser.Bookmarks;
            Comments = CurrentUser.Comments;
            Cytalio = CurrentUser.Cytalio;
            Save();
        }
    }
}
