/*
 * Fires volleys from an array of BulletShooter objects. WhatTypeToShoot sets the order (all at
 * once, the inspector sequence, or a random sequence) and AmountToShoot sets how many shooters
 * fire. MassiveShoot passes through two switches to one of nine routines. The all-at-once routines
 * activate shooters at once, while the sequenced ones fill an index array and start
 * CoroutineInorder, which fires one index per f_DelayTime. Random index lists are drawn without
 * repeats, and the component registers with StopManager in Awake so that stop and resume calls
 * reach it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;
using BitStrap;

public class MassiveBulletShooter : MonoBehaviour, StopInterface
{

    bool isStopUI;
    /// <summary>
    /// The indices stored in n_Type_Inorder and resultarr are positions in this array.
    /// </summary>
    public BulletShooter[] bulletshooter;

    //무작위 or 지정된 순서대로
    //순서를 간접 지정 (1,3, 2 )

    //공격이 단일, 일부 다수, 전체 단일 개수 0
    [Header("WhatType / Amount")]
    [Header("None + None = 한번에 전부")]
    [Header("None + Inorder  = 한번에 일부개수,랜덤위치")]
    [Header("None + Random = 한번에 랜덤개수,랜덤위치")]
    [Header("Inorder + None = 순서대로 전부")]
    [Header("Inorder + Inorder = 순서대로 일부개수,랜덤위치")]
    [Header("Inorder + Random = 순서대로 랜덤개수,랜덤위치")]
    [Header("Random + None = 랜덤순서 전부")]
    [Header("Random + Inorder = 랜덤순서 일부개수,랜덤위치")]
    [Header("Random + Random = 랜덤순서 랜덤개수,랜덤위치")]
    public e_MsvShoot WhatTypeToShoot;
    public e_MsvShoot AmountToShoot;

    [Header("순서대로")]
    public int[] n_Type_Inorder;
    /// <summary>
    /// The wait between sequenced shots, in scaled seconds; each shooter is given 70% of it as its
    /// active time, with a floor of 0.2 s.
    /// </summary>
    public float f_DelayTime;

    [Header("랜덤순서")]
    public int n_Type_Random_Min;
    public int n_Type_Random_Max;

    [Header("일부개수,랜덤위치")]
    public int n_Amount_Inorder;

    [Header("랜덤개수,랜덤위치")]
    public int n_Amount_Random_Min;
    public int n_Amount_Random_Max;
    /// <summary>
    /// The index list built for random-position volleys. The coroutine reads it except when
    /// AmountToShoot is None or in the Random + Inorder case, both of which read n_Type_Inorder.
    /// </summary>
    public int[] resultarr;


    public int stoptime = 1;

    public enum e_MsvShoot
    {
        None = 0,
        Inorder = 1,
        Random = 2
    }

    /// <summary>
    /// Position in the current sequence and the sequence's length; CoroutineInorder finishes when
    /// InorderCurrent reaches InorderMax and sets it back to 0.
    /// </summary>
    public int InorderCurrent;
    public int InorderMax;
    public float timer;
    public Coroutine _CoroutineInorder = null;

    private void Awake()
    {
        SetStopInterFace();
    }

    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    /// <summary>
    /// Called through StopManager; stoptime goes to 0 here and back to 1 in Resume.
    /// </summary>
    public void StopObject()
    {
        isStopUI = true;
        stoptime = 0;
    }

    public void Resume()
    {
        isStopUI = false;
        stoptime = 1;
    }

    /// <summary>
    /// Calls the no-argument SetActiveFalseSelf on every shooter in the array.
    /// </summary>
    public void InitShooters()
    {
        for (int i = 0; i < bulletshooter.Length; i++)
        {
            bulletshooter[i].SetActiveFalseSelf();
        }
    }

    void OnShooter(int _index , float f_Time)
    {
        // Floor on the active time: with f_DelayTime at 0.2 the caller passes 0.14, which is
        // raised here to 0.2.
        if(f_Time < 0.2f)
        {
            f_Time = 0.2f;
        }

        // Turns the shooter on and hands it the active time through SetActiveFalseSelf.
        bulletshooter[_index].gameObject.SetActive(true);
        bulletshooter[_index].SetActiveFalseSelf(f_Time); 
    }


    public void MassiveShoot()
    {
        MassiveShoot_CheckType();
    }

    void MassiveShoot_CheckType()
    {
        switch (WhatTypeToShoot)
        {
            case e_MsvShoot.None:

                None_CheckType();

                break;

            case e_MsvShoot.Inorder:

                Inorder_CheckType();

                break;

            case e_MsvShoot.Random:

                Random_CheckType();

                break;
                
        }



    }
    #region <None>
    void None_CheckType()
    {
        switch(AmountToShoot)
        {
            case e_MsvShoot.None:

                TypeNoneAmountNone();

                break;

            case e_MsvShoot.Inorder:

                TypeNoneAmountInorder();

                break;

            case e_MsvShoot.Random:

                TypeNoneAmountRandom();

                break;

        }
    }

    void TypeNoneAmountNone()
    {
        for (int i = 0; i < bulletshooter.Length; i++)
        {
            // Every shooter fires at once with the same active time; no coroutine is used.
            OnShooter(i , f_DelayTime * 0.7f);
        }
    }
   
    void TypeNoneAmountInorder()
    {
        // Capped at the shooter count so that the distinct-index draw below can finish; asking for
        // 7 of 5 shooters gives 5.
        if (n_Amount_Inorder > bulletshooter.Length)
        {
            n_Amount_Inorder = bulletshooter.Length;
        }


        resultarr = new int[n_Amount_Inorder];


        for (int i = 0; i < resultarr.Length; i++)
        {
            resultarr[i] = Random.Range(0, bulletshooter.Length);


            // Redraw loop: if the new index matches an earlier one, i is stepped back and the
            // outer loop draws the same slot again, so the finished array holds distinct indices.
            for (int j = 0; j < i; j++)
            {
                if (resultarr[j] == resultarr[i])
                {
                    i -= 1;

                }

            }
        }
        for (int i = 0; i < resultarr.Length; i++)
        {
            OnShooter(resultarr[i], f_DelayTime * 0.7f);
        }
    }

    void TypeNoneAmountRandom()
    {
        if (n_Amount_Inorder > bulletshooter.Length)
        {
            n_Amount_Inorder = bulletshooter.Length;
        }

        // This chain of caps keeps the random count between 0 and Length: a Max of 0 becomes 1, a
        // Max above Length becomes Length, and a Min at or above Max becomes Max - 1. For example,
        // Length 5, Max 8 and Min 2 give Range(2, 6), a count from 2 to 5.
        if(n_Amount_Random_Max == 0)
        {
            n_Amount_Random_Max = 1;
        }

        if (n_Amount_Random_Max > bulletshooter.Length)
        {
            n_Amount_Random_Max = bulletshooter.Length;
        }

        if (n_Amount_Random_Min >= n_Amount_Random_Max)
        {
            n_Amount_Random_Min = n_Amount_Random_Max - 1;
        }

        
        if(n_Amount_Random_Max - n_Amount_Random_Min > bulletshooter.Length)
        {
            n_Amount_Random_Min = n_Amount_Random_Max - bulletshooter.Length;
        }

        // The integer Random.Range leaves out its upper bound, so the +1 lets Max itself be
        // picked.
        int RandInt = Random.Range(n_Amount_Random_Min, n_Amount_Random_Max + 1);

        resultarr = new int[RandInt];

        for (int i = 0; i < resultarr.Length; i++)
        {
            resultarr[i] = Random.Range(0, bulletshooter.Length);

            for (int j = 0; j < i; j++)
            {
                if (resultarr[j] == resultarr[i])
                {
                    i -= 1;

                }

            }
        }

        for (int i = 0; i < resultarr.Length; i++)
        {
            OnShooter(resultarr[i], f_DelayTime * 0.7f);
        }
    }



    #endregion

    #region <Inorder>
    void Inorder_CheckType()
    {
        switch (AmountToShoot)
        {
            case e_MsvShoot.None:

                TypeInorderAmountNone();
                break;

            case e_MsvShoot.Inorder:

                TypeInorderAmountInorder();
                break;

            case e_MsvShoot.Random:

                TypeInorderAmountRandom();
                break;

        }
    }

    void OnShooter_InorderNone()
    {
        OnShooter(n_Type_Inorder[InorderCurrent] , f_DelayTime *0.7f);
    }
    void OnShooter_InorderInorder()
    {
        OnShooter(resultarr[InorderCurrent], f_DelayTime * 0.7f);
        
    }
    public IEnumerator CoroutineInorder()
    {
        // Each run starts at the beginning, and callers stop any earlier run first, so only one
        // sequence advances at a time.
        InorderCurrent = 0;
  
        while (true)
        {
            if (InorderCurrent < InorderMax)
            {
                // Picks the array to read: AmountToShoot None plays n_Type_Inorder, whether set in
                // the inspector or shuffled; Random + Inorder plays the random subset stored in
                // n_Type_Inorder; every other case plays resultarr.
                if(AmountToShoot == e_MsvShoot.None)
                {
                    OnShooter_InorderNone();
                }
                else if (AmountToShoot == e_MsvShoot.Inorder && WhatTypeToShoot == e_MsvShoot.Random)
                {
                    OnShooter_InorderNone();
                }
                else
                {
                    OnShooter_InorderInorder();
                }

                InorderCurrent += 1;

                // WaitForSeconds runs on scaled time, so changes to Time.timeScale stretch or
                // freeze the gaps between shots.
                yield return new WaitForSeconds(f_DelayTime);
            }

            else
            {
                InorderCurrent = 0;
                yield break;
            }

        }

    }

    #region WhatType : Inorder , Amount: None TypeInorderAmountNone

    void TypeInorderAmountNone()
    {
        // Plays the inspector array n_Type_Inorder in full, so each entry must be a valid shooter
        // index.
        InorderMax = n_Type_Inorder.Length;

        // A running sequence is stopped first, so only one coroutine ever writes InorderCurrent.
        if (_CoroutineInorder != null)
        {
            StopCoroutine(_CoroutineInorder);
        }

        _CoroutineInorder = StartCoroutine(CoroutineInorder());
        
    }
    #endregion
    #region WhatType : Inorder , Amount: Inorder
    void TypeInorderAmountInorder()
    {
        InorderMax = n_Amount_Inorder;

        // Capped so that the distinct draw below can fill the array; the cap applies to InorderMax
        // only, and n_Amount_Inorder keeps its value.
        if(InorderMax > bulletshooter.Length)
        {
            InorderMax = bulletshooter.Length;
        }

        resultarr = new int[InorderMax];


        for (int i = 0; i < resultarr.Length; i++)
        {
            resultarr[i] = Random.Range(0, bulletshooter.Length);


            for (int j = 0; j < i; j++)
            {
                if (resultarr[j] == resultarr[i])
                {
                    i -= 1;

                }

            }
        }

        if (_CoroutineInorder != null)
        {
            StopCoroutine(_CoroutineInorder);
        }

        _CoroutineInorder = StartCoroutine(CoroutineInorder());
    }
    #endregion
    #region WhatType : Inorder , Amount: Random
    void TypeInorderAmountRandom()
    {

        if (n_Amount_Inorder > bulletshooter.Length)
        {
            n_Amount_Inorder = bulletshooter.Length;
        }

        if (n_Amount_Random_Max == 0)
        {
            n_Amount_Random_Max = 1;
        }

        if (n_Amount_Random_Max > bulletshooter.Length)
        {
            n_Amount_Random_Max = bulletshooter.Length;
        }

        if (n_Amount_Random_Min >= n_Amount_Random_Max)
        {
            n_Amount_Random_Min = n_Amount_Random_Max - 1;
        }


        if (n_Amount_Random_Max - n_Amount_Random_Min > bulletshooter.Length)
        {
            n_Amount_Random_Min = n_Amount_Random_Max - bulletshooter.Length;
        }
        int RandInt = Random.Range(n_Amount_Random_Min, n_Amount_Random_Max + 1);

        // The random count becomes the number of sequenced shots, and the coroutine reads
        // resultarr.
        InorderMax = RandInt;
        resultarr = new int[RandInt];


   
        for (int i = 0; i < resultarr.Length; i++)
        {
            resultarr[i] = Random.Range(0, bulletshooter.Length);

            for (int j = 0; j < i; j++)
            {
                if (resultarr[j] == resultarr[i])
                {
                    i -= 1;

                }

            }

        }

        if (_CoroutineInorder != null)
        {
            StopCoroutine(_CoroutineInorder);
        }

        _CoroutineInorder = StartCoroutine(CoroutineInorder());
    }
    #endregion


    #endregion

    #region <Random>
    void Random_CheckType()
    {
        switch (AmountToShoot)
        {
            case e_MsvShoot.None:

                TypeRandomAmountNone();
                break;

            case e_MsvShoot.Inorder:

                TypeRandomAmountInorder();
                break;

            case e_MsvShoot.Random:

                TypeRandomAmountRandom();
                break;

        }
    }
    //다 나옴
    void TypeRandomAmountNone()
    {
        // Builds a full random ordering of 0..Length-1 with the same redraw loop, then plays it in
        // sequence.
        n_Type_Inorder = new int[bulletshooter.Length];

        for (int i = 0; i < n_Type_Inorder.Length; i++)
        {
            n_Type_Inorder[i] = Random.Range(0, n_Type_Inorder.Length);


            for (int j = 0; j < i; j++)
            {
                if (n_Type_Inorder[j] == n_Type_Inorder[i])
                {
                    i -= 1;

                }

            }
        }
        InorderMax = n_Type_Inorder.Length;

        if (_CoroutineInorder != null)
        {
            StopCoroutine(_CoroutineInorder);
        }

        _CoroutineInorder = StartCoroutine(CoroutineInorder());
    }

    //일부만나옴
    void TypeRandomAmountInorder()
    {

        if (n_Amount_Inorder > bulletshooter.Length)
        {
            n_Amount_Inorder = bulletshooter.Length;
        }

        // A random subset of n_Amount_Inorder distinct indices, fired one per delay.
        n_Type_Inorder = new int[n_Amount_Inorder];

        for (int i = 0; i < n_Type_Inorder.Length; i++)
        {
            n_Type_Inorder[i] = Random.Range(0, bulletshooter.Length);


            for (int j = 0; j < i; j++)
            {
                if (n_Type_Inorder[j] == n_Type_Inorder[i])
                {
                    i -= 1;

                }

            }
        }

        InorderMax = n_Type_Inorder.Length;

        if (_CoroutineInorder != null)
        {
            StopCoroutine(_CoroutineInorder);
        }

        _CoroutineInorder = StartCoroutine(CoroutineInorder());
    }

    //일부만나옴
    void TypeRandomAmountRandom()
    {
        if (n_Amount_Inorder > bulletshooter.Length)
        {
            n_Amount_Inorder = bulletshooter.Length;
        }

        n_Type_Inorder = new int[n_Amount_Inorder];

        for (int i = 0; i < n_Type_Inorder.Length; i++)
        {
            n_Type_Inorder[i] = Random.Range(0, n_Type_Inorder.Length);


            for (int j = 0; j < i; j++)
            {
                if (n_Type_Inorder[j] == n_Type_Inorder[i])
                {
                    i -= 1;

                }

            }
        }
        if (n_Amount_Random_Max == 0)
        {
            n_Amount_Random_Max = 1;
        }

        if (n_Amount_Random_Max > bulletshooter.Length)
        {
            n_Amount_Random_Max = bulletshooter.Length;
        }

        if (n_Amount_Random_Min >= n_Amount_Random_Max)
        {
            n_Amount_Random_Min = n_Amount_Random_Max - 1;
        }


        if (n_Amount_Random_Max - n_Amount_Random_Min > bulletshooter.Length)
        {
            n_Amount_Random_Min = n_Amount_Random_Max - bulletshooter.Length;
        }
        int RandInt = Random.Range(n_Amount_Random_Min, n_Amount_Random_Max + 1);
        // The shot count follows the random count, and for this combination the coroutine plays
        // resultarr.
        InorderMax = RandInt;

        resultarr = new int[RandInt];

        for (int i = 0; i < resultarr.Length; i++)
        {
            resultarr[i] = Random.Range(0, bulletshooter.Length);

            for (int j = 0; j < i; j++)
            {
                if (resultarr[j] == resultarr[i])
                {
                    i -= 1;

                }

            }

        }



        if (_CoroutineInorder != null)
        {
            StopCoroutine(_CoroutineInorder);
        }

        _CoroutineInorder = StartCoroutine(CoroutineInorder());
    }

    #endregion

}
