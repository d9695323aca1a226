/*
 * Serializable description of one saved object: name, transform values, prefab and extra field
 * records, with depth in the flat form and a children list in the tree form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EasyPrefabNodeData{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public int depth;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    public EasyPrefabNodeData(){}
    public bool isFirsrOfChild;
}
public class EasyPrefabNodeDataTree{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();

}
