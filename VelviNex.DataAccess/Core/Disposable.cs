using System;

namespace VelviNex.DataAccess.Core
{
    /// <summary>
    /// Base for types that release what they own in DisposeCore, which runs once however often
    /// Dispose is called.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        private bool _isDisposed;

        public void Dispose()
        {
            if (_isDisposed) return;
            _isDisposed = true;
            DisposeCore();
        }

        protected virtual void DisposeCore()
        {
        }
    }
}
