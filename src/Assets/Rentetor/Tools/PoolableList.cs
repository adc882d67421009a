/*
 * Static pool of lists for each element type: Pool hands out a recycled or new empty list, and
 * disposing the returned handle clears that list and pushes it back, so the list must not be kept
 * after disposal.
 */
using System;
using System.Collections.Generic;

namespace Rentetor.Tools
{
    public static class PoolableList<T>
    {
        private static readonly Stack<List<T>> _pool = new();

        public static IDisposable Pool(out List<T> list)
        {
            var pooled = list = _pool.Count > 0 ? _pool.Pop() : new List<T>();
            return new DisposableAction(() =>
            {
                pooled.Clear();
                _pool.Push(pooled);
            });
        }
    }

    public class DisposableAction : IDisposable
    {
        private readonly Action _onDispose;

        public DisposableAction(Action onDispose) => _onDispose = onDispose;

        public void Dispose() => _onDispose();
    }
}
