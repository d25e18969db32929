/*
 * Keeps presenter objects alive while an activity or fragment is recreated. savePresenter stores
 * the object under a new increasing id and writes that id to the outgoing bundle. restorePresenter
 * reads the id back and hands the object out once. Entries live in one lazily created instance and
 * are dropped after an expiration delay if they are never restored.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Firebase.Crash;
using Java.Util.Concurrent.Atomic;

namespace Cytalio.Droid
{
    public class PresenterManager 
    {
        private static PresenterManager instance;
        private static string SIS_KEY_PRESENTER_ID = "presenter_id";

        private AtomicLong currentId;

        private Dictionary<long, object> presenters;

        private int expirationValue;

        private PresenterManager(int expirationValue)
        {
            currentId = new AtomicLong();
            this.expirationValue = expirationValue;
            presenters = new Dictionary<long, object>();
        }


        public static PresenterManager getInstance()
        {
            if (instance == null)
            {
                // savePresenter multiplies this value by 1000 to get the delay in milliseconds, so
                // 30 becomes 30000.
                instance = new PresenterManager(30);
            }

            return instance;
        }

        public object restorePresenter(Bundle savedInstanceState)
        {
            object presenter = null;

            try
            {
                if (savedInstanceState != null && savedInstanceState.ContainsKey(SIS_KEY_PRESENTER_ID))
                {
                    long presenterId = savedInstanceState.GetLong(SIS_KEY_PRESENTER_ID);
                    if (this.presenters.ContainsKey(presenterId))
                    {
                        presenter = presenters[presenterId];
                        // Removing the entry means each presenter can be restored only once; a
                        // second restore with the same bundle returns null.
                        presenters.Remove(presenterId);
                    }
                }
            } catch(KeyNotFoundException)
            {
                FirebaseCrash.Report(new Exception($"KeyNotFoundException, presenter = null"));
                return null;
            }
            catch(Exception e)
            {
                FirebaseCrash.Report(new Exception($"presenter = null, {e.Message}"));
                return null;
            }
            
            return presenter;
        }

        public void savePresenter(object presenter, Bundle outState)
        {
            // IncrementAndGet yields 1 on the first save and a larger value on each later save, so
            // Add does not hit a duplicate key.
            long id = currentId.IncrementAndGet();
            presenters.Add(id, presenter);
            // A presenter not restored within expirationValue seconds is dropped.
            new Handler(Looper.MainLooper).PostDelayed(() => presenters.Remove(id), expirationValue * 1000L);
            outState.PutLong(SIS_KEY_PRESENTER_ID, id);
        }
    }
}
