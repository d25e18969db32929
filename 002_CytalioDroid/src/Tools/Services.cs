/*
 * Checks whether a service with a given class name is running by scanning the ActivityManager's
 * list of running services.
 */
using System;
using Cytalio.Interfaces;
using Android.Content;
using Android.Util;
using Android.App;

namespace Cytalio.Droid.Tools
{
    public class Services : IServices
    {
        public object GetService(object service)
        {
            throw new NotImplementedException();
        }

        public static bool IsServiceRunning(Context ctx, string serviceClass)
        {
            var manager = (ActivityManager) ctx.GetSystemService(Context.ActivityService);

            foreach (var service in manager.GetRunningServices(int.MaxValue))
            {
                // Compares against the fully qualified class name; the int.MaxValue limit asks for
                // every running service.
                if (serviceClass.Equals(service.Service.ClassName))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
