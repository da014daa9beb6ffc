using System;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Async
{
    /// <summary>
    /// A lock that can be awaited; disposing what LockAsync returns releases it.
    /// </summary>
    public class AsyncLock
    {
        readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public async Task<IDisposable> LockAsync()
        {
            await semaphore.WaitAsync();
            return new Releaser(semaphore);
        }

        class Releaser : IDisposable
        {
            readonly SemaphoreSlim semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                this.semaphore = semaphore;
            }

            public void Dispose() => semaphore.Release();
        }
    }
}
