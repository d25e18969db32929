/*
 * Provides one lazily created SQLite connection for the app, kept in the base class's Connection
 * and opened on a database file in the app's personal folder.
 */
using System;
using SQLite;
using Cytalio.Tools;

namespace Cytalio.Droid.Tools
{
    public sealed class Db : BaseDb
    {
        private Db()
        {
            SetConnection();
        }

        private static Db _instance = null;
        private const string SqliteFilename = "DB.db3";

        public static Db Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Db();
                }

                return _instance;
            }
        }

        public override void SetConnection()
        {
            var sqliteFilename = System.IO.Path.Combine(
                System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Db.SqliteFilename
            );
            // FullMutex serializes use of the connection across threads, Create makes the file on
            // first run, and the final true stores DateTime values as ticks.
            Connection = new SQLiteConnection(
                sqliteFilename,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex,
                true
            );
        }
    }
}
