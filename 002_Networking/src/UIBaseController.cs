using UnityEngine;

/// <summary>
/// Базовый класс для контроллеров, переход в main menu и т.д.
/// </summary>
public class UIBaseController : MonoBehaviour
{
    #region Public members

    /// <summary>
    /// Менеджер панели.
    /// </summary>
    public UIPanelManager panelManager;

    /// <summary>
    /// Скрипт управления фона, кроме main menu.
    /// </summary>
    [HideInInspector]
    public BackgroundController backgroundController;
    #endregion

    #region Protected members

    /// <summary>
    /// Последняя позиция панели.
    /// </summary>
    protected Vector3 lastPanelPosition;
    #endregion

    #region Public members

    /// <summary>
    /// The set controller.
    /// </summary>
    /// <param name="go">
    /// The go.
    /// </param>
    public virtual void SetController(GameObject go)
    {

        // Points every button under go at this controller, so button method names resolve on it.
        UIButton[] uiButtons = go.GetComponentsInChildren<UIButton>();
        foreach (UIButton uiButton in uiButtons)
        {
            uiButton.scriptWithMethodToInvoke = this;
        }
    }

    /// <summary>
    /// Возврат в main menu.
    /// </summary>
    public void BackToMainMenu()
    {
        LocationManager.ChangeLocation(LocationNames.Map);
        SoundPlayer.PlaySound("ButtonClick");
    }
    #endregion

    #region protected methods

    /// <summary>
    /// Скрыть панель.
    /// </summary>
    protected virtual void MoveOutPanel()
    {
        // The position is saved so MoveInPanel can restore it exactly; a second MoveOutPanel
        // before MoveInPanel overwrites the saved spot with the hidden one.
        lastPanelPosition = panelManager.transform.position;
        // Pushing the panel 100000 units along z takes it out of view without deactivating it.
        panelManager.transform.Translate(0, 0, 100000);
        if (backgroundController != null)
        {
            backgroundController.Dim();
            // Z 100 while hidden and 650 while shown; these depths decide the background's draw
            // order relative to other layers.
            backgroundController.transform.Z(100);
        }
    }

    /// <summary>
    /// Показать панель.
    /// </summary>
    protected virtual void MoveInPanel()
    {
        panelManager.transform.position = lastPanelPosition;
        if (backgroundController != null)
        {
            backgroundController.Brighten();
            backgroundController.transform.Z(650);
        }
    }

    /// <summary>
    /// Производим настрйку.
    /// </summary>
    protected virtual void Start()
    {
        GameObject panelManagerObj = GameObject.FindGameObjectWithTag("PanelManager");
        GameObject background = GameObject.FindGameObjectWithTag("Background");

        // Throws if no object is tagged "PanelManager", while the background is optional.
        panelManager = panelManagerObj.GetComponent<UIPanelManager>();
        if (background != null)
        {
            backgroundController = background.GetComponent<BackgroundController>();
        }
    }
    #endregion
}
