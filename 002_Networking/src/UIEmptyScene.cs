using UnityEngine;

/// <summary>
/// Простой скрипт, отображающий на экране имя загруженной сцены
/// и кнопку возврата в главное меню.
/// </summary>
public sealed class UIEmptyScene : MonoBehaviour
{
    #region Fields
    private Rect _labelPosition;
    private Rect _buttonPosition;
    #endregion

    #region Public members

    public GUISkin guiSkin;
    #endregion

    #region MonoBehaviour Methods
    /// <summary>
    /// Размещает надписи и кнопки в центре экрана.
    /// </summary>
    public void Start()
    {
        // Both rects are 300x50 and centred horizontally; on a 1024x768 screen the button sits at
        // (362, 359).
        _buttonPosition = new Rect((Screen.width - 300) / 2f, (Screen.height - 50) / 2f,
                                       300, 50);
        // The label is placed 75 pixels above the button, leaving a 25-pixel gap between the two
        // 50-pixel rows.
        _labelPosition = new Rect((Screen.width - 300) / 2f, ((Screen.height - 50) / 2f) - 75,
                                      300, 50);
    }

    /// <summary>
    /// Отрисовываем GUI кнопки.
    /// </summary>
    protected void OnGUI()
    {
        GUI.skin = guiSkin;
        // "sceneLabel" must be a custom style in guiSkin, otherwise the label does not get that
        // style.
        GUI.Label(_labelPosition, Application.loadedLevelName, "sceneLabel");
        if (GUI.Button(_buttonPosition, "Main Menu"))
        {
            LocationManager.ChangeLocation(LocationNames.Map);
        }
    }
    #endregion
}
