/*
 * Persistent driver for the message queue. On enable it drops non-important queued messages, then
 * every 0.2 seconds asks MessageBox to process the queue head.
 */
using System.Collections;
using UnityEngine;

public class MessageBoxManager : MonoBehaviour
{
    private void OnEnable()
    {
        MessageBox.CleanQueueFromNotImportant();
        StartCoroutine("PingCoroutine");
    }

    private void OnDisable()
    {
        StopCoroutine("PingCoroutine");
    }

    private IEnumerator PingCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            MessageBox.ProcessMessageBoxQueue();
        }
    }
}
