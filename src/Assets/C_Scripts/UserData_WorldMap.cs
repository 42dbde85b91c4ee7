/*
 * Keeps world-map progress as lists of ids: runner ids in three lists, visited map numbers, and
 * found secret areas. The Add methods skip ids that are already present. Get methods return array
 * copies for saving. Set methods replace a list's contents from a loaded array through SetList,
 * keeping the same list object. InitFugitive and InitVisitMap clear their groups, and the talk
 * list is only set, read or cleared here.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserData_WorldMap : Singleton<UserData_WorldMap>
{
    public List<int> runnerFugitiveData = new List<int>();
    public List<int> runnerReceiveData = new List<int>();
    public List<int> runnerTalkData = new List<int>();
    public List<int> playerVisitMap = new List<int>();
    public List<int> secretAreaData = new List<int>();

    #region 도망령

    public void InitFugitive()
    {
        runnerFugitiveData.Clear();
        runnerReceiveData.Clear();
        runnerTalkData.Clear();
    }

    public void AddRunnerFugitive(int _id)
    {
        if (runnerFugitiveData.Contains(_id) == false)
        {
            runnerFugitiveData.Add(_id);
        }
    }

    public bool CheckRunnerFugitiveOrReceive(int _id)
    {
        return runnerFugitiveData.Contains(_id) || runnerReceiveData.Contains(_id);
    }

    /// <summary>
    /// Adds the two list counts, e.g. fugitive {3, 5} and receive {1} give 3.
    /// </summary>
    public int GetFugitiveReceiveRunnerCount()
    {
        return runnerFugitiveData.Count + runnerReceiveData.Count;
    }

    /// <summary>
    /// Moves each fugitive id into the receive list unless it is already there, e.g. fugitive {2,
    /// 4} with receive {4} ends as receive {4, 2} and an empty fugitive list.
    /// </summary>
    public void ReceiveCurrentFugitiveRunner()
    {
        for (int ii = 0; ii < runnerFugitiveData.Count; ii++)
        {
            if (runnerReceiveData.Contains(runnerFugitiveData[ii]) == false)
            {
                runnerReceiveData.Add(runnerFugitiveData[ii]);
            }
        }
        // The clear comes after the loop, so the loop indexes a list that is not changing.
        runnerFugitiveData.Clear();
    }

    public int[] GetRunnerFugitive()
    {
        return runnerFugitiveData.ToArray();
    }
    public int[] GetRunnerReceive()
    {
        return runnerReceiveData.ToArray();
    }
    public int[] GetRunnerTalk()
    {
        return runnerTalkData.ToArray();
    }

    public void SetRunnerFugitive(int[] _array)
    {
        SetList(runnerFugitiveData, _array);
    }
    public void SetRunnerReceive(int[] _array)
    {
        SetList(runnerReceiveData, _array);
    }
    public void SetRunnerTalk(int[] _array)
    {
        SetList(runnerTalkData, _array);
    }

    #endregion

    #region 맵 방문

    /// <summary>
    /// Clears the secret areas together with the visited maps.
    /// </summary>
    public void InitVisitMap()
    {
        playerVisitMap.Clear();
        secretAreaData.Clear();
    }

    public bool CheckVisitMap(int _mapNumber)
    {
        return playerVisitMap.Contains(_mapNumber);
    }

    public int[] GetSaveVisitMap()
    {
        return playerVisitMap.ToArray();
    }

    public void SetLoadVisitMap(int[] _array)
    {
        SetList(playerVisitMap, _array);
    }

    public void AddSecretArea(int _index)
    {
        if (secretAreaData.Contains(_index) == false)
        {
            secretAreaData.Add(_index);
        }
    }

    public bool CheckVisitSecretArea(int _index)
    {
        return secretAreaData.Contains(_index);
    }

    public int[] GetSecretArea()
    {
        return secretAreaData.ToArray();
    }

    public void SetSecretArea(int[] _array)
    {
        SetList(secretAreaData, _array);
    }

    #endregion

    /// <summary>
    /// Copies _array in order with any repeats it holds, since this path does no Contains check.
    /// </summary>
    void SetList(List<int> _list, int[] _array)
    {
        _list.Clear();
        for (int ii = 0; ii < _array.Length; ii++)
        {
            _list.Add(_array[ii]);
        }
    }
}
