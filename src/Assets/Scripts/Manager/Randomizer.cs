/*
 * Builds a four-digit code: the given index as the first digit, followed by three random digits.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Randomizer
{
    int number;
    public List<int> frequencyChannels = new List<int>();

    public void StartAtNumber(int index)
    {     
        frequencyChannels.Clear();
        frequencyChannels.Add(index);

        for (int x = 0; x < 3; x++)
        {
            number = RandomizeNumber();

            frequencyChannels.Add(number);
        }
    }

    int RandomizeNumber()
    {
        // Random.Range with int arguments excludes the upper bound, so each digit is 1 to 9.
        return Random.Range(1, 10);
    }
}
