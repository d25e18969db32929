/*
 * Shares one CancellationTokenSource through a lazily created singleton; Cancel cancels the
 * current source and swaps in a fresh one, so work holding the old token stops while later
 * GetCancelToken calls get an uncancelled source.
 */
using System.Threading;

namespace Cytalio.Helpers
{
    public class CancelThreads
    {
        private static CancelThreads _instance;
        private CancellationTokenSource _cancelToken;

        private CancelThreads()
        {
            _cancelToken = new CancellationTokenSource();
        }

        public static CancelThreads Instance
            => _instance ?? (_instance = new CancelThreads());

        public CancellationTokenSource GetCancelToken() 
            => _cancelToken;

        public void Cancel()
        {
            _cancelToken.Cancel();
            _cancelToken = new CancellationTokenSource();
        }
    }
}
