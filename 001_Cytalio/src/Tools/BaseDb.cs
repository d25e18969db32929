/*
 * Wraps a sqlite-net connection so that every operation runs under one per-instance lock,
 * serializing access from different threads. A subclass assigns Connection in SetConnection; until
 * then each data call throws NullReferenceException. Dispose closes the connection without taking
 * the lock.
 */
using System.Linq;
using System.Collections.Generic;
using SQLite;

namespace Cytalio.Tools
{
    public abstract class BaseDb
    {
        public SQLiteConnection Connection;
        public abstract void SetConnection();
        readonly object _lock = new object();

        public void CreateTable<T>()
        {
            lock (_lock)
            {
                Connection.CreateTable<T>();
            }
        }

        public IEnumerable<T> Entities<T>() where T : new()
        {
            lock (_lock)
            {
                // Read here, under the lock, and not later when the caller enumerates it.
                return Connection.Table<T>().ToList();
            }
        }

        /// <summary>
        /// sqlite-net's Query returns a filled list, so the rows are read while the lock is held.
        /// </summary>
        public IEnumerable<T> Query<T>(string query, params object[] args) where T : new()  
        {
            lock (_lock)
            {
                return Connection.Query<T>(query, args);
            }
        }        

        /// <summary>
        /// Calls Query while already holding the lock; the lock is reentrant for the same thread,
        /// so this does not deadlock. Returns null, or the default for value types, when no row
        /// matches.
        /// </summary>
        public T QueryOne<T>(string query, params object[] args) where T : new()  
        {
            lock (_lock)
            {
                return Query<T>(query, args).FirstOrDefault();
            }
        }

        public int ExecuteNonQuery(string sql, params object[] args)
        {
            lock (_lock)
            {
                return Connection.Execute(sql, args);
            }
        }

        public T ExecuteScalar<T>(string sql, params object[] args)
        {
            lock (_lock)
            {
                return Connection.ExecuteScalar<T>(sql, args);
            }
        }

        public void Insert<T>(T entity)
        {
            lock (_lock)
            {
                Connection.Insert(entity);
            }
        }

        public void Update<T>(T entity)
        {
            lock (_lock)
            {
                Connection.Update(entity);
            }
        }

        /// <summary>
        /// Update returns the number of rows changed; 0 means no row has this primary key, so the
        /// entity is inserted. Both steps run under the lock, so another writer cannot slip in
        /// between them.
        /// </summary>
        public void Upsert<T>(T entity)
        {
            lock (_lock)
            {
                if (Connection.Update(entity) == 0)
                {
                    Connection.Insert(entity);
                }
            }
        }

        public void Delete<T>(T entity)
        {
            lock (_lock)
            {
                Connection.Delete(entity);
            }
        }

        public void DeleteAll<T>()
        {
            lock (_lock)
            {
                Connection.DeleteAll<T>();
            }
        }

        public void Dispose()
        {
            Connection?.Dispose();
        }
    }
}
