using UnityEngine;
using System.Collections.Generic;


public static class RandomUtils {

    //Get one of the keys randomly, with the given weights
    public static T WeightedRandom<T>(Dictionary<T,float> input) {
        // Each weight is written at the same index as its key.
        T[] objects = new T[input.Keys.Count];
        float[] weights = new float[input.Values.Count];
        int index = 0;
        foreach (var item in input.Keys) {
            objects[index] = item;
            weights[index] = input[item];
            index++;
        }

        return WeightedRandom<T>(objects, weights);
    }


    /// <summary>
    /// The arrays pair by index, so _objects needs at least _weights.Length items. Empty input
    /// gives a total of 0 and returns default(T).
    /// </summary>
    public static T WeightedRandom<T>(T[] _objects, float[] _weights) {


        float[] cumWeight = new float[_weights.Length];
        float total = 0;
        float ran;

        //A cumulative weight is built, so that
        //to go from {1,4,5} would result in {1,5,10}
        for (int i = 0; i < cumWeight.Length; i++) {
            total += _weights[i];
            cumWeight[i] = total;
        }

        //Now, get a random float, between zero and that total weight
        ran = Random.Range(0, total);


        //Loop through the weights, until the current weight
        //exceeds the random number. If so, return the object of that
        // weight, and if not, move to the next.
        for (int i = 0; i < cumWeight.Length; i++) {
            // Strict < means a zero weight is never picked: {1,0,5} gives {1,1,6}.
            if (ran < cumWeight[i])
                return _objects[i];
        }

        //...and of course, return the default value if the random number is not below the total weight.
        return default(T);
    }
}
