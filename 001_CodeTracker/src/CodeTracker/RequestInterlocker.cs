/*
 * Passes one pending request between threads: Make overwrites it, and Take atomically reads it and
 * resets it to zero.
 */
using System.Threading;

namespace CodeTracker
{
    public class RequestInterlocker
    {
        private int request;

        public RequestId Take()
        {
            // Reading and clearing in one exchange means a Make that runs at the same time is
            // never lost.
            return (RequestId)Interlocked.Exchange(ref request, 0);
        }

        public void Make(RequestId request)
        {
            Interlocked.Exchange(ref this.request, (int)request);
        }
    }
}
