/*
 * Helpers for random picks: Rnd returns a uniformly chosen item from an array or sequence, and
 * RandomFactory returns an Objects entry by index or at random.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public static class RandomExtensions
{
    public static T Rnd<T>(this T[] items)
    {
        return items[Random.Range(0, items.Length)];
    }

    public static T Rnd<T>(this System.Collections.Generic.IEnumerable<T> items)
    {
        return items.ToList()[Random.Range(0, items.Count())];
    }
}

public class RandomFactory
{
    public GameObject[] Objects;

    /// <summary>
    /// An out-of-range index yields null, so GetRandom on an empty Objects array returns null.
    /// </summary>
    public GameObject Get(int i)
    {
        if ( i >= 0 && i < Objects.Length )
        { 
            return Objects[i];
        }

        return null;
    }

    public GameObject GetRandom()
    {
        return Get(Random.Range(0, Objects.Length)); 
    }
}
