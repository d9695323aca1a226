/*
 * One saved field: its name, full type name and value as text.
 */
using System;
using UnityEngine;
[Serializable]
public class EasyPrefabsStringData{
    public string Name;
    public string type;
    public string value;
}
