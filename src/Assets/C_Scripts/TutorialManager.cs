/*
 * Holds one flag per tutorial number, 20 by default. InitTutorial clears them and keeps the
 * length. SetLoadTutorial copies the given array and takes its length.
 */
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    public bool[] b_Tutorial = new bool[20];

    public void InitTutorial()
    {
        b_Tutorial = new bool[b_Tutorial.Length];
    }

    public bool[] GetAllTutorial()
    {
        return b_Tutorial;
    }

    public void SetLoadTutorial(bool[] _array)
    {
        b_Tutorial = new bool[_array.Length];
        for (int ii = 0; ii < _array.Length; ii++)
        {
            b_Tutorial[ii] = _array[ii];
        }
    }
}
