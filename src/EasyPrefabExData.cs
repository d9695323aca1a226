/*
 * Saves selected fields as name, type and text-value records and restores them by reflection.
 * Subclasses override GetExData to clear dataList and call RegisterValue per field, and SetExData
 * to read the list back.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
//允许存储的数据类型
//bool
//float
//int
//string
 public class EasyPrefabExData:MonoBehaviour{

    [HideInInspector]
    public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();
    //序列化自己存储的额外对象

    public virtual void GetExData(){
        dataList.Clear();
    }

    /// <summary>
    /// Matches the stored full type name and sets the public field of that name; only bool, float,
    /// int and string entries are handled, so other types such as enums need an override. A name
    /// with no matching public field makes GetField return null.
    /// </summary>
    public virtual void SetExData(List<EasyPrefabsStringData> list){
        for(int i=0;i<list.Count;i++){
            if(list[i].type == "System.Boolean"){
                this.GetType().GetField(list[i].Name).SetValue(this,bool.Parse(list[i].value));
            }
            if(list[i].type == "System.Single"){
                this.GetType().GetField(list[i].Name).SetValue(this,float.Parse(list[i].value));
            }
             if(list[i].type == "System.Int32"){
                this.GetType().GetField(list[i].Name).SetValue(this,int.Parse(list[i].value));
            }
             if(list[i].type == "System.String"){
                this.GetType().GetField(list[i].Name).SetValue(this,list[i].value);
            }

        }
    }

    /// <summary>
    /// The type comes from the runtime value, so an enum records its own type name and its member
    /// name as the value.
    /// </summary>
    public void RegisterValue<T>(T addValue,string variable){
        EasyPrefabsStringData data = new EasyPrefabsStringData();
        data.Name = variable;
        data.type = addValue.GetType().FullName;
        data.value = addValue.ToString();
        dataList.Add(data);
    }
}
