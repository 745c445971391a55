/*
 * Weighted random choice. Add appends an item and grows the running total, and Choose scales a
 * random draw by that total, then subtracts weights item by item until the result goes below zero.
 */
using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// Picks one of its items at random, in proportion to each item's weight.
    /// </summary>
    public class RandomBucket<T>
    {
        private PixRandom random;
        private List<KeyValuePair<T, float>> items = new List<KeyValuePair<T, float>>();
        private float totalWeight;

        public RandomBucket()
            : this(PixGame.Random)
        {
        }

        public RandomBucket(PixRandom random)
        {
            this.random = random;
        }

        public RandomBucket<T> Add(T item)
        {
            return Add(item, 1f);
        }

        public RandomBucket<T> Add(T item, float weight)
        {
            items.Add(new KeyValuePair<T, float>(item, weight));
            totalWeight += weight;
            return this;
        }

        public T Choose()
        {
            // With weights 1 and 3 (total 4) and a scaled pick of 2.5, the first item leaves 1.5
            // and the second takes it to -1.5, so the second item is chosen.
            float pick = random.Next() * totalWeight;
            foreach (KeyValuePair<T, float> item in items)
            {
                pick -= item.Value;
                if (pick < 0)
                {
                    return item.Key;
                }
            }
            // Reached only if pick never went below zero. An empty bucket throws here.
            return items[items.Count - 1].Key;
        }
    }
}
