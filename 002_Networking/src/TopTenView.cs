using System.Collections.Generic;
using renbeMex.iPet.ConfigSchema;
using UnityEngine;

/// <summary>
/// Top 10 players. Smart controller.
/// </summary>
public class TopTenView : UIScrollList
{
  [SerializeField] private GameObject listItemPrefab;
  [SerializeField] private GameObject myListItemPrefab;

  /// <summary>
  /// 0 shows the day list and 1 the overall list. Any other value leaves the list empty after a
  /// refresh.
  /// </summary>
  public int activeTab = 0;
	private bool isInitialized = false;
  private List<FriendScoreItem> topDay = new List<FriendScoreItem>();
  private List<FriendScoreItem> topOveral = new List<FriendScoreItem>();

  protected void DayTabButtonPressed()
  {
    activeTab = 0;
    // Before InitializeLists runs, the tab value is only stored, and the first refresh uses it.
    if (isInitialized)
    {
      RefreshListView();
    }

    SoundPlayer.PlaySound("ButtonClick");
  }

  protected void OveralTabButtonPressed()
  {
    activeTab = 1;
    if (isInitialized)
    {
      RefreshListView();
    }

    SoundPlayer.PlaySound("ButtonClick");
  }

  public void InitializeLists(List<FriendScoreItem> dayScores, List<FriendScoreItem> monthScores)
  {
    topDay = dayScores;
    topOveral = monthScores;
    isInitialized = true;
    RefreshListView();
  }

  private void RefreshListView()
  {
    ClearList(true);
    if (activeTab == 0)
    {
      FillActiveTab(topDay);
    }
    else if (activeTab == 1)
    {
      FillActiveTab(topOveral);
    }
  }

  private void FillActiveTab(IEnumerable<FriendScoreItem> category)
  {
    if (category != null)
    {
      foreach (FriendScoreItem item in category)
      {
        GameObject obj;
        // Rows for the player's own pet use a separate prefab.
        if (item.PetId != Game.MyPet.Id)
        {
            obj = Instantiate(listItemPrefab) as GameObject;
        }
        else
        {
            obj = Instantiate(myListItemPrefab) as GameObject;
        }

				// Each row gets its own container object on the UI layer holding a
				// UIListItemContainer. The container, not the row, is added to the list, with the
				// row placed at the container's origin.
				GameObject objContainer = new GameObject();
				objContainer.AddComponent<UIListItemContainer>();
				objContainer.layer = LayerMask.NameToLayer("UI");

				obj.transform.parent = objContainer.transform;
				obj.transform.localPosition = Vector3.zero;

				// Both prefabs must carry a TopTenItemView for the row's text to be set.
				TopTenItemView script = obj.GetComponent<TopTenItemView>();
				script.SetText(item.PetPosition, item.PetLevel, item.PetName, item.PetScore);
				AddItem(objContainer);
      }
    }
  }
}
