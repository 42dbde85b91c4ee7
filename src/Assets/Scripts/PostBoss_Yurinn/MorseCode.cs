/*
 * Blinks obj in Morse code. Start turns morseChar into a flat list of event codes, and NextEvent
 * dispatches the current code to one of five coroutines. Each coroutine shows or hides obj, waits
 * its duration and advances morseCount before calling NextEvent again. EndLetter resets the
 * counter, so the message repeats for as long as the component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MorseCode : MonoBehaviour
{
    public GameObject obj;
    public string morseChar = "";
    public float pointTime = 0.5f;
    public float lineTime = 1f;
    public float pointCharTime = 0.5f;
    public float pointLetterTime = 1f;
    public float readyTime = 2f;
    float timer = 0;


    public int morseCount;
    public List<int> morseEvents = new List<int>();
    /// <summary>
    /// The key's digits go straight into morseEvents as event codes, with 0 for a dot and 1 for a
    /// dash, so they depend on EMorseEvent.Dot and Line having those values.
    /// </summary>
    Dictionary<char, int[]> morseKey;

    public MorseCode()
    {
        Dictionary<char, int[]> tt = new Dictionary<char, int[]>();

        tt.Add('a', new int[] { 0, 1 });
        tt.Add('b', new int[] { 1, 0, 0, 0 });
        tt.Add('c', new int[] { 1, 0, 1, 0 });
        tt.Add('d', new int[] { 1, 0, 0 });
        tt.Add('e', new int[] { 0 });
        tt.Add('f', new int[] { 0, 0, 1, 0 });
        tt.Add('g', new int[] { 1, 1, 0 });
        tt.Add('h', new int[] { 0, 0, 0, 0 });
        tt.Add('i', new int[] { 0, 0 });
        tt.Add('j', new int[] { 0, 1, 1, 1 });
        tt.Add('k', new int[] { 1, 0, 1 });
        tt.Add('l', new int[] { 0, 1, 0, 0 });
        tt.Add('m', new int[] { 1, 1 });
        tt.Add('n', new int[] { 1, 0 });
        tt.Add('o', new int[] { 1, 1, 1 });
        tt.Add('p', new int[] { 0, 1, 1, 0 });
        tt.Add('q', new int[] { 1, 1, 0, 1 });
        tt.Add('r', new int[] { 0, 1, 0 });
        tt.Add('s', new int[] { 0, 0, 0 });
        tt.Add('t', new int[] { 1 });
        tt.Add('u', new int[] { 0, 0, 1 });
        tt.Add('v', new int[] { 0, 0, 0, 1 });
        tt.Add('w', new int[] { 0, 1, 1 });
        tt.Add('x', new int[] { 1, 0, 0, 1 });
        tt.Add('y', new int[] { 1, 0, 1, 1 });
        tt.Add('z', new int[] { 1, 1, 0, 0 });

        morseKey = tt;
    }

    public void Start()
    {
        // Lowercasing lets uppercase letters match the table. Any character outside a–z, a space
        // included, is missing from morseKey, and the lookup below throws KeyNotFoundException.
        morseChar = morseChar.ToLower();
        char[] tt = morseChar.ToCharArray();

        obj.SetActive(false);
        timer = 0;
        morseCount = 0;
        morseEvents.Clear();

        // For example, "et" becomes 0, Off, ReadyLetter, 1, Off, ReadyLetter, EndLetter. An empty
        // string schedules nothing and leaves obj hidden.
        if (tt.Length >= 1)
        {
            for (int ii = 0; ii < tt.Length; ii++)
            {
                for (int jj = 0; jj < morseKey[tt[ii]].Length; jj++)
                {
                    morseEvents.Add(morseKey[tt[ii]][jj]);
                    morseEvents.Add((int)EMorseEvent.Off);
                }

                morseEvents.Add((int)EMorseEvent.ReadyLetter);
            }

            morseEvents.Add((int)EMorseEvent.EndLetter);
            NextEvent();
        }
    }



    /// <summary>
    /// Each coroutine calls back here after waiting, so a single chain drives the sequence. Calling
    /// NextEvent from elsewhere starts a second chain that runs alongside it.
    /// </summary>
    public void NextEvent()
    {
        switch (morseEvents[morseCount])
        {
            case (int)EMorseEvent.Dot:
                StartCoroutine(OnDotFunc());
                break;

            case (int)EMorseEvent.Line:
                StartCoroutine(OnLineFunc());
                break;

            case (int)EMorseEvent.Off:
                StartCoroutine(OffFunc());
                break;

            case (int)EMorseEvent.ReadyLetter:
                StartCoroutine(ReadyLetter());
                break;

            case (int)EMorseEvent.EndLetter:
                StartCoroutine(EndLetter());
                break;

            default:
                Debug.LogError("있을수없는일");
                break;
        }
    }

    IEnumerator OnDotFunc()
    {
        obj.SetActive(true);
        yield return new WaitForSeconds(pointTime);
        // A dot shows obj for pointTime, and the Off that follows hides it for pointCharTime. A
        // letter then ends with an extra pointLetterTime gap.
        morseCount++;
        NextEvent();
    }
    IEnumerator OnLineFunc()
    {
        obj.SetActive(true);
        yield return new WaitForSeconds(lineTime);
        morseCount++;
        NextEvent();
    }
    IEnumerator OffFunc()
    {
        obj.SetActive(false);
        yield return new WaitForSeconds(pointCharTime);
        morseCount++;
        NextEvent();
    }
    IEnumerator ReadyLetter()
    {
        obj.SetActive(false);
        yield return new WaitForSeconds(pointLetterTime);
        morseCount++;
        NextEvent();
    }


    IEnumerator EndLetter()
    {
        obj.SetActive(false);
        yield return new WaitForSeconds(readyTime);
        // Resetting to 0 rather than stopping makes the whole message loop after a pause of
        // readyTime.
        morseCount = 0;
        NextEvent();
    }

}
