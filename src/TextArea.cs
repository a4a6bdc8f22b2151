/*
 * Notice display with up to four rows. Show queues a message, and one coroutine keeps the oldest
 * message up for a second before dropping it. Every step redraws the rows from the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextArea : MonoBehaviour
{
    Queue<string> waitForShow = new Queue<string>();

    bool isShow;

    WaitForSeconds seconds = new WaitForSeconds(1f);

    public Text[] texts;
    public GameObject[] backImages;

    private void Start()
    {
        foreach (var item in backImages)
        {
            item.SetActive(false);
        }
    }

    public void Show(string one)
    {
        waitForShow.Enqueue(one);

        // The coroutine is already running, so just redraw; the new message appears at once in the
        // next free row.
        if (isShow)
        {
            UpdateOnce();
            return;
        }
        else
        {
            isShow = true;
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        while (waitForShow.Count > 0)
        {
            UpdateOnce();
            yield return seconds;
            // Dequeuing after the wait means the front message has been shown for a full second.
            waitForShow.Dequeue();
        }
        // Only row 0 needs hiding: the last UpdateOnce ran with one message left and already hid
        // rows 1–3.
        backImages[0].SetActive(false);
        isShow = false;
    }


    void UpdateOnce()
    {
        // Row i shows the i-th queued message and any rows past the queue are hidden, so texts and
        // backImages need at least four entries.
        string[] allStrings = waitForShow.ToArray();
        int i = 0;

        while (i < allStrings.Length && i < 4)
        {
            backImages[i].SetActive(true);
            texts[i].text = allStrings[i];

            i++;
        }

        while (i < 4)
        {
            backImages[i].SetActive(false);
            i++;
        }
    }
}
