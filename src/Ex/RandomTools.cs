/*
 * Random helpers built on one shared System.Random. Pick draws distinct elements by partially
 * shuffling an index array, so the source list is never reordered, and hands off to Shuffle when
 * the request covers the whole list. Shuffle copies the list into an array, swaps in place and
 * returns a new list. AtoZ returns one random ASCII letter, upper or lower case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ex
{
    public static class RandomTools
    {
        static Random Rand = new Random();

        public static List<T> Pick<T>(this List<T> values, int num_values)
        {
            //if we have less values than requested, just return the new list
            if (num_values >= values.Count)
                return Shuffle<T>(values);

            //algorigthm produces list of indices to select at random from the list
            int[] indexes = Enumerable.Range(0, values.Count).ToArray();

            List<T> ret = new List<T>();
            for (int i = 0; i < num_values; i++)
            {
                // Next's upper bound is exclusive, so j is drawn from the indices not yet chosen.
                // For example, with 5 values and i = 0, j is in 0..4; the chosen index is swapped
                // into slot i, so it can't be drawn again.
                int j = Rand.Next(i, values.Count);
                int temp = indexes[i];
                indexes[i] = indexes[j];
                indexes[j] = temp;
                ret.Add(values[indexes[i]]);
            }

            return ret;
        }

        public static List<T> Shuffle<T>(this List<T> sequence)
        {
            var items = sequence.ToArray();

            for (var i = 0; i < items.Length - 1; i++)
            {
                // Each swap partner comes from i or later, which gives every ordering the same
                // chance; the last slot is left as it is.
                var j = Rand.Next(i, items.Length);
                if (j != i)
                {
                    T tmp = items[i];
                    items[i] = items[j];
                    items[j] = tmp;
                }
            }

            return items.ToList<T>();
        }

        public static char AtoZ()
        {
            string letter = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

            return letter[Rand.Next(0, letter.Length)];
        }
    }
}
