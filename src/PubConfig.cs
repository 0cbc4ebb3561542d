/*
 * Serializable records for a JSON ad file; slots and containers both hold JsonSlotData entries
 * with an id, timestamp, active flag and URLs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class JsonFileData
{
    public List<JsonSlotData> slots;
    public List<JsonSlotData> containers;
}

[System.Serializable]
public class JsonSlotData
{
    public string slotid;
    public long updatetime;
    public bool active;
    public string adurl;
    public string imgurl;
}
