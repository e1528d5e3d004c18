/*
 * Picks one key from a dictionary at random, with a chance proportional to its integer weight.
 * From builds the generic picker. TakeOne sums the weights, draws a number below that sum, and
 * then walks the entries in ascending weight order, subtracting each weight until the number falls
 * within one.
 */
using System;
using System.Collections.Generic;

public static class WeightedRandomizer
{
    public static WeightedRandomizer<R> From<R>(Dictionary<R, int> spawnRate)
    {
        return new WeightedRandomizer<R>(spawnRate);
    }
}

public class WeightedRandomizer<T>
{
    private readonly Dictionary<T, int> _weights;
    private static Random _random = new Random();

    public WeightedRandomizer(Dictionary<T, int> weights)
    {
        _weights = weights;
    }

    public T TakeOne()
    {
        List<KeyValuePair<T, int>> sortedWeights = Sort(_weights);
        int maxValue = 0;
        foreach (KeyValuePair<T, int> pair in _weights)
            maxValue += pair.Value;

        int randomNumber = _random.Next(0, maxValue);
        T resultValue = sortedWeights[sortedWeights.Count - 1].Key;

        // For example, with weights A=1 and B=3 the draw is 0 to 3: 0 picks A, while 1 drops to 0
        // after subtracting A's weight and picks B.
        foreach (KeyValuePair<T, int> pair in sortedWeights)
        {
            if (randomNumber < pair.Value)
            {
                resultValue = pair.Key;
                break;
            }
            else
            {
                randomNumber -= pair.Value;
            }
        }

        return resultValue;
    }

    private List<KeyValuePair<T, int>> Sort(Dictionary<T, int> weights)
    {
        List<KeyValuePair<T, int>> newWeights = new List<KeyValuePair<T, int>>(weights);
        newWeights.Sort((KeyValuePair<T, int> firstPair, KeyValuePair<T, int> nextPair) => firstPair.Value.CompareTo(nextPair.Value));
        return newWeights;
    }
}
