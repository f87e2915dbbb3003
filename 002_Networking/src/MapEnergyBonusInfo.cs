/*
 * Tracks map diamond bonuses: how many there are, their x, y and z positions, and when the last
 * drop happened. LastDrop starts at DateTime tick zero, the earliest DateTime value, and the
 * position list starts empty.
 */
using System;
using System.Collections.Generic;
using renbeMex.iPet.Common.Serialization;

public class ObjectPos
{
    public float x { get; set; }
    public float y { get; set; }
    public float z { get; set; }
}

public class MapEnergyBonusInfo
{
    public MapEnergyBonusInfo()
    {
        DiamondsPos = new List<ObjectPos>();
        LastDrop = new DateTime(0);
        DiamondsCount = 0;
    }

    public DateTime LastDrop { get; set; }
    public int DiamondsCount { get; set; }
    public List<ObjectPos> DiamondsPos { get; set; }
}
