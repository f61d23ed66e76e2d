using System;
using System.Collections.Generic;
using org.ElvoMex.Core.Path;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RocketFootball.ObjectPool
{
    /// <summary>
    /// Pool of prefab instances under one container. Free items are inactive and handed out last-in
    /// first-out.
    /// </summary>
    public class GameObjectPool<T> where T : Component
    {
        private readonly T _prefab;
        private readonly Transform _container;
        private readonly Stack<T> _free = new Stack<T>();

        public GameObjectPool(T prefab, Transform container)
        {
            _prefab = prefab;
            _container = container;
        }

        // creates the items on the coming frames, perFrame at a time
        public void PreloadAsync(int count, int perFrame)
        {
            var path = CPath.Create();
            // perFrame must be positive, or the loop never ends. count 10 with perFrame 4 gives
            // batches of 4, 4 and 2, and a count of 0 or less adds none.
            for (var done = 0; done < count; done += perFrame)
            {
                // Declared inside the loop so each action captures its own batch size.
                var batch = Math.Min(perFrame, count - done);
                path.Action(() =>
                {
                    for (var i = 0; i < batch; i++)
                    {
                        // Preloaded items go straight to the free stack, inactive.
                        Return(Object.Instantiate(_prefab, _container));
                    }
                });
            }
        }

        public T Rent()
        {
            // An empty stack gives a new instance, so Rent always returns an item.
            var item = _free.Count > 0 ? _free.Pop() : Object.Instantiate(_prefab, _container);
            item.gameObject.SetActive(true);
            return item;
        }

        public void Return(T item)
        {
            // Nothing checks for duplicates. Returning an item twice lets two Rent calls hand out
            // the same object.
            item.gameObject.SetActive(false);
            _free.Push(item);
        }
    }
}
