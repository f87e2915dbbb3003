/*
 * On each Escape press, finds every object tagged BackButton that carries a UIButton and chooses
 * the one with the smallest z position. If that button is visible, it is triggered: its configured
 * method is invoked after its delay, and if it is a panel changer its target panel is brought in
 * through UIPanelManager. The buttons are collected again on every press, so the list always
 * reflects the current scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class CradleListner : BaseGenericSingleton<CradleListner> {

    private List<UIButton> backButtons;

    /// <summary>
    /// Back buttons are gathered afresh on each Escape, so the current scene's buttons are found.
    /// </summary>
    void GatherBackButtons()
    {
        backButtons = new List<UIButton>();
        GameObject[] buttonObjects = GameObject.FindGameObjectsWithTag("BackButton");
        for (int i = 0; i < buttonObjects.Length; i++)
        {
            UIButton button = buttonObjects[i].GetComponent<UIButton>();
            if (button != null)
            {
                backButtons.Add(button);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GatherBackButtons();
            Debug.Log("ESC pressed. BackButtonsCount: " + backButtons.Count);
            if (backButtons != null && backButtons.Count > 0)
            {
                UIButton selectedButton = backButtons[0];
                // Keeps the button with the lowest z, and on a tie keeps the earlier one; for
                // example, z values 5, 2, 2 select the second button.
                for (int i = 0; i < backButtons.Count; i++)
                {
                    if (selectedButton.transform.position.z > backButtons[i].transform.position.z)
                    {
                        selectedButton = backButtons[i];
                    }
                }
                // Only the chosen button's visibility is checked; if it is hidden, nothing happens
                // even when another back button is visible.
                if (selectedButton.renderer.isVisible)
                {
                    if (selectedButton.scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(selectedButton.methodToInvoke))
                    {
                        // MonoBehaviour.Invoke calls the method by its name after the button's
                        // delay in seconds.
                        selectedButton.scriptWithMethodToInvoke.Invoke(selectedButton.methodToInvoke, selectedButton.delay);
                        Debug.LogWarning("Executing " + selectedButton.methodToInvoke + " on " + selectedButton.name);
                    }
                    if (selectedButton is UIBtnChangePanel)
                    {
                        UIBtnChangePanel panelChanger = selectedButton as UIBtnChangePanel;
                        UIPanelManager.instance.BringIn(panelChanger.panel);
                        Debug.LogWarning(selectedButton.name + " is panel changer. Bringing " + panelChanger.panel);
                    }
                }
            }
        }
    }
}
