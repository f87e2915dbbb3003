/*
 * Scatters clickable energy diamonds over the map, rewards the pet when one is picked up, and
 * remembers the diamonds across sessions. Start restores the saved count, positions and last-drop
 * time from PlayerPrefs. It drops a full batch instead when nothing is saved, or when the map is
 * empty and TimeInterval seconds have passed. Each diamond calls back into ClickOnDiamond, which
 * updates the shared count and list, writes the state out at once, and flies the diamond to
 * MoveTarget before it is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using JsonFx.Json;

public class MapEnergyBonusController : MonoBehaviour
{
    private const int DiamondsLimit = 5;

    public GameObject MoveTarget;
    public Camera Camera;
    public GameObject DiamondPrefab;

    public float MovingTime = 0.7f;
    public string Easing = "EaseOutQuad";
    /// <summary>
    /// 86400 seconds is 24 hours, counted from lastDropTimestamp.
    /// </summary>
    public int TimeInterval = 86400;
    public int EnergyBonusFromDiamond = 3;

    private int DiamondCountOnMap;
    private List<MapEnergyDiamond> diamondsOnMap = new List<MapEnergyDiamond>();
    private DateTime lastDropTimestamp;

    private float screenWidth;
    private float screenHeight;
    private float pixelScale;

    private float diamondWidth;
    private float diamondHeight;

    /// <summary>
    /// Static, so the last loaded or saved state is visible to other code; Start replaces it with a
    /// fresh object before loading.
    /// </summary>
    public static MapEnergyBonusInfo MapEnergyBonusInfo { get; set; }
	
	public void ClickOnDiamond(MapEnergyDiamond Diamond)
    {
        Game.MyPet.Energy += EnergyBonusFromDiamond;
        diamondsOnMap.Remove(Diamond);
        DiamondCountOnMap--;

        // The refill interval is measured from here, so each pickup restarts it rather than
        // counting from the time of the original drop.
        lastDropTimestamp = DateTime.UtcNow;
        // Saving after the removal means the stored positions and count no longer include this
        // diamond.
        SaveStats();

        TextHint.ShowHint("+" + EnergyBonusFromDiamond, Diamond.gameObject, HintType.Energy);
        // iTween calls DestroyDiamond on the diamond itself once the MovingTime tween ends, so the
        // object stays visible while it flies to MoveTarget.
        iTween.MoveTo(Diamond.gameObject,
                      iTween.Hash("position",
                                  new Vector3(MoveTarget.transform.position.x, MoveTarget.transform.position.y, 0),
                                  "time",
                                  MovingTime,
                                  "oncomplete", "DestroyDiamond",
                                  "oncompletetarget", Diamond.gameObject,
                                  "easetype", Easing));
    }

    private void Initialize()
    {
        // World units per screen pixel: with orthographicSize 320 on a 640-pixel-high screen, 320
        // / 640 * 2 = 1, and screenHeight becomes 640.
        pixelScale = UIManager.instance.rayCamera.orthographicSize / Screen.height* 2;

        screenWidth = Screen.width * pixelScale;
        screenHeight = UIManager.instance.rayCamera.orthographicSize * 2;

        MapEnergyDiamond diamondComponent = DiamondPrefab.GetComponent<MapEnergyDiamond>();

        diamondWidth = diamondComponent.width;
        diamondHeight = diamondComponent.height;

        diamondsOnMap.Clear();
    }
	
    private void Start()
    {
        MapEnergyBonusInfo = new MapEnergyBonusInfo();
        Initialize();

        if (!LoadStats())
        {
            lastDropTimestamp = DateTime.UtcNow;
            DiamondCountOnMap = DiamondsLimit;

            DropDiamondsOnMap(DiamondCountOnMap);
            SaveStats();
        }
        else
        {
            lastDropTimestamp = MapEnergyBonusInfo.LastDrop;

            if (MapEnergyBonusInfo.DiamondsCount > 0) 
            {
                DiamondCountOnMap = MapEnergyBonusInfo.DiamondsCount;
                DropDiamondsOnMap(MapEnergyBonusInfo.DiamondsCount, MapEnergyBonusInfo.DiamondsPos);
                SaveStats();
            }
            
            // Only reached with an empty map; if the interval has not elapsed yet,
            // DiamondCountOnMap stays 0 and nothing is dropped until a later Start.
            if (MapEnergyBonusInfo.DiamondsCount == 0)
            {
                if ((DateTime.UtcNow - lastDropTimestamp).TotalSeconds >= TimeInterval)
                {
                    lastDropTimestamp = DateTime.UtcNow;
                    DiamondCountOnMap = DiamondsLimit;

                    DropDiamondsOnMap(DiamondCountOnMap);
                    SaveStats();
                }
            }
        }
    }

    private Vector3 GetRamdomPositionForDiamond()
    {
        float x;
        float y;
        float z = 0;

        // Keeps the whole diamond on screen: with screenWidth 960 and diamondWidth 60, x falls
        // between -450 and 450.
        x = UnityEngine.Random.Range(-1*(screenWidth / 2 - diamondWidth / 2), screenWidth / 2 - diamondWidth / 2);
        y = UnityEngine.Random.Range(-1*(screenHeight / 2 - diamondHeight / 2), screenHeight / 2 - diamondHeight / 2);

        return new Vector3(x, y, z);
    }

    private Vector3 CorrectCrossDiamonds(Vector3 diamondPos)
    { 
        return diamondPos;
    }

    private MapEnergyDiamond CreateDiamond()
    {
        return CreateDiamond(CorrectCrossDiamonds(GetRamdomPositionForDiamond()));
    }

    private MapEnergyDiamond CreateDiamond(Vector3 pos)
    {
        GameObject diamond = (GameObject)Instantiate(DiamondPrefab);
        MapEnergyDiamond component = diamond.GetComponent<MapEnergyDiamond>();

        // Parenting under this controller and then setting localPosition places the diamond
        // relative to it; the back reference lets the diamond's Click reach ClickOnDiamond.
        component.transform.parent = transform;
        component.transform.localPosition = pos;

        component.renderCamera = Camera;
        component.MapEnergyBonusController = this;

        return component;
    }

    private void DropDiamondsOnMap(int count)
    {
        for (int i = 0; i < count; i++)
        {
            diamondsOnMap.Add(CreateDiamond());
        }
    }

    /// <summary>
    /// positions must hold at least count entries, or the indexing throws.
    /// </summary>
    private void DropDiamondsOnMap(int count, List<ObjectPos> positions)
    {
        for (int i = 0; i < count; i++)
        {
            var Position = new Vector3(positions[i].x, positions[i].y, positions[i].z);
            diamondsOnMap.Add(CreateDiamond(Position));
        }
    }

    private bool LoadStats()
    {
        // The key includes the player ID, so each player keeps a separate diamond state.
        if (PlayerPrefs.HasKey("MapDiamondsLastDrop_" + Game.PlayerInfo.ID))
        {
            MapEnergyBonusInfo = JsonReader.Deserialize<MapEnergyBonusInfo>(PlayerPrefs.GetString("MapDiamondsLastDrop_" + Game.PlayerInfo.ID, "null"));
            return true;
        }

        return false;
    }

    private void SaveStats()
    {
        MapEnergyBonusInfo.DiamondsCount = DiamondCountOnMap;
        MapEnergyBonusInfo.LastDrop = lastDropTimestamp;
        MapEnergyBonusInfo.DiamondsPos.Clear();

        foreach (MapEnergyDiamond Diamond in diamondsOnMap)
        {
            var Position = new ObjectPos();
            // x and y are read from the world position and z from the local position; on load, all
            // three become the new diamond's localPosition.
            Position.x = Diamond.gameObject.transform.position.x;
            Position.y = Diamond.gameObject.transform.position.y;
            Position.z = Diamond.gameObject.transform.localPosition.z;
            MapEnergyBonusInfo.DiamondsPos.Add(Position);
        }

        var stringBuilder = new StringBuilder();
        using (JsonWriter writer = new JsonWriter(stringBuilder))
        {
            // Dates go through SerializeDateTime instead of the writer's default format.
            writer.Settings.DateTimeSerializer = SerializeDateTime;
            writer.Write(MapEnergyBonusInfo);
        }

        PlayerPrefs.SetString("MapDiamondsLastDrop_" + Game.PlayerInfo.ID, stringBuilder.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes the date as a round-trip ISO 8601 string ("o" format); local times are converted to
    /// UTC first, while Unspecified and UTC values are written unchanged.
    /// </summary>
    private static void SerializeDateTime(JsonWriter writer, DateTime value)
    {
        switch (value.Kind)
        {
            case DateTimeKind.Unspecified:
                writer.Write(String.Format("{0:o}", value));
                return;
            case DateTimeKind.Utc:
                writer.Write(String.Format("{0:o}", value));
                return;
            case DateTimeKind.Local:
                value = value.ToUniversalTime();
                writer.Write(String.Format("{0:o}", value));
                return;
        }
    }
}
