/*
 * Keeps one static queue of dialogs and shows only its head. Show ensures a persistent
 * MessageBoxManager exists, queues the new message and processes the queue at once. After that,
 * the manager calls ProcessMessageBoxQueue every 0.2 seconds. The matching prefab is loaded from
 * Resources, and its MessageBoxView subscribes to the message's TextChanged and Closed events.
 * Close removes the message from the queue and raises Closed, and the view then destroys itself.
 * The next head gets its view on a later queue pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageBox
{
    public MessageBoxViewData ViewInitializer { get; private set; }
    public DialogResult Result { get; set; }
    public MessageBoxView View { get; set; }
    public bool Important { get; set; }

    public event EventHandler TextChanged;
    private string text;

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
            OnTextChanged(new EventArgs());
        }
    }

    public event EventHandler Closed;

    private static List<MessageBox> queue = new List<MessageBox>();
    private static MessageBoxManager manager;

    public static MessageBox Show(MessageBoxViewData viewInitializer, bool important)
    {
        if (!FindManager())
        {
            CreateManager();
        }

        var message = new MessageBox { ViewInitializer = viewInitializer, Important = important };

        // While the head is on screen, the new message goes to index 1 so it is shown next. For
        // example, with A shown and B waiting, Show(C) gives A, C, B; with nothing shown, it is
        // appended.
        if (queue.Count > 0 && queue[0].View != null)
        {
            queue.Insert(1, message);
        }
        else
        {
            queue.Add(message);
        }

        ProcessMessageBoxQueue();

        return message;
    }

    public static MessageBox[] GetQueue()
    {
        return queue.ToArray();
    }

    public static void CleanQueueFromNotImportant()
    {
        queue.RemoveAll(mb => !mb.Important);
    }

    public static void ProcessMessageBoxQueue()
    {
        if (queue.Count > 0)
        {
            MessageBox message = queue[0];

            // Only the head is examined on each call. A head with no view but a Result set is
            // dropped, and the next message only gets a view on a later pass, such as the
            // manager's next ping.
            if (message.View == null && message.Result != DialogResult.None)
            {
                queue.Remove(message);
            }

            if (message.View == null && message.Result == DialogResult.None)
            {
                CreateMessageBoxView(message);
            }
        }
    }

    private static void CreateMessageBoxView(MessageBox message)
    {
        GameObject viewObj = null;

        // MessageBoxShare is tested before MessageBoxInfo because it derives from it; the Info
        // test would also match share data and load the wrong prefab.
        if (message.ViewInitializer is MessageBoxShare)
        {
            viewObj = UnityEngine.Object.Instantiate(Resources.Load("UI/MessageBoxShare")) as GameObject;
        }
        else if (message.ViewInitializer is MessageBoxInfo)
        {
            viewObj = UnityEngine.Object.Instantiate(Resources.Load("UI/MessageBoxInfo")) as GameObject;
        }
        else if (message.ViewInitializer is MessageBoxConfirm)
        {
            viewObj = UnityEngine.Object.Instantiate(Resources.Load("UI/MessageBoxConfirm")) as GameObject;
        }

        MessageBoxView view = viewObj.GetComponent<MessageBoxView>();
        view.InitializeView(message);
        message.View = view;
    }

    /// <summary>
    /// Callers set Result before calling Close, because the view's Closed handler replaces a
    /// still-None result with ForceClosed.
    /// </summary>
    public void Close()
    {
        if (queue.Count > 0)
        {
            queue.Remove(this);
        }

        OnClosed(new EventArgs());
    }

    private static void CreateManager()
    {
        GameObject obj = new GameObject("MessageBoxManager", new[] { typeof(MessageBoxManager) });
        manager = obj.GetComponent<MessageBoxManager>();
        // Keeps the manager alive across scene loads, so queue processing continues after a scene
        // change.
        UnityEngine.Object.DontDestroyOnLoad(obj);
    }

    /// <summary>
    /// Uses the cached reference first and otherwise looks the object up by name, so a manager
    /// created earlier is reused instead of duplicated.
    /// </summary>
    private static bool FindManager()
    {
        if (manager != null)
        {
            return true;
        }

        GameObject obj = GameObject.Find("MessageBoxManager");

        if (obj == null)
        {
            return false;
        }

        manager = obj.GetComponent<MessageBoxManager>();

        return true;
    }

    private void OnClosed(EventArgs args)
    {
        if (Closed != null)
        {
            Closed(this, args);
        }
    }

    private void OnTextChanged(EventArgs args)
    {
        if (TextChanged != null)
        {
            TextChanged(this, args);
        }
    }
}
