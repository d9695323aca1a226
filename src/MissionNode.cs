/*
 * Runs a tree of mission steps laid out as GameObject children, saving its settings through the
 * extra-data records. Starting a parent node starts either its first child or, when parallel,
 * every child. Completing a node can complete its parent and then start a sibling chosen by
 * jumpType. Progress moves through MissionStart, MissionComplete and MissionJump calls between
 * nodes, and each state change shows in the GameObject name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.Events;
public class MissionNode : EasyPrefabExData
{
    /// <summary>
    /// Picks which sibling MissionJump starts: the next one, the previous one, or the one at index
    /// JumpTo.
    /// </summary>
    public enum JumpType
    {
        NEXT,
        BACK,
        JUMP
    }

    [Header("是否为父节点")]
    public bool   isParent;
    [Header("是否为并行")]
    public bool   isParallel;
    [Header("是否自动完成")]
    public bool   isAutoComplete;
    [Header("完成时完成父节点")]
    public bool   isCompleteParent;

    public string nodeName = string.Empty;
    public bool   isActive = false;


    //下一节点方式
    //执行之后，跳转后面对应节点
    //执行之后，跳转前面对应节点
    //执行之后，跳转指定节点
    public JumpType jumpType = JumpType.NEXT;

    //指定下一节点
    public int JumpTo;
    /// <summary>
    /// When false, completing this node starts no sibling.
    /// </summary>
    public bool useJump = true;
    void Start()
    {
        MissionInit();
    }
    public override void GetExData(){
        base.GetExData();
        // The base restore skips enum entries, so SetExData parses jumpType itself by comparing
        // member names.
        RegisterValue<JumpType>(jumpType,"jumpType");
        RegisterValue<int>(JumpTo,"JumpTo");
        RegisterValue<bool>(isParent,"isParent");
        RegisterValue<bool>(isParallel,"isParallel");
        RegisterValue<bool>(isAutoComplete,"isAutoComplete");
        RegisterValue<bool>(isCompleteParent,"isCompleteParent");
        // The saved name comes from the GameObject, and SetExData writes it back to the
        // GameObject.
        this.nodeName = this.gameObject.name;
        RegisterValue<string>(nodeName,"nodeName");
        RegisterValue<bool>(useJump,"useJump");
    }
    public override void SetExData(List<EasyPrefabsStringData> list){
        base.SetExData(list);
        for(int i=0;i<list.Count;i++){
            if(list[i].Name == "nodeName"){
                this.gameObject.name = list[i].value;
            }
        }
        for(int i=0;i<list.Count;i++){
      
            if(list[i].Name == "jumpType"){
                if(list[i].value == JumpType.BACK.ToString()){
                   jumpType =  JumpType.BACK;
                }
                if(list[i].value == JumpType.JUMP.ToString()){
                   jumpType =  JumpType.JUMP;
                }
                if(list[i].value == JumpType.NEXT.ToString()){
                   jumpType =  JumpType.NEXT;
                }
            }
        }
    }
    //------------------------------------------------------------
    // 初始化
    //------------------------------------------------------------

    public virtual void MissionInit()
    {
        // Sets the GameObject's name, so an empty nodeName renames it to an empty string.
        this.name = nodeName;
    }
    //------------------------------------------------------------
    // 开始执行
    //------------------------------------------------------------
    public virtual void MissionStart()
    {
        this.isActive = true;
        this.name = nodeName + "--Running...";//剧情专用
        if (isParent == true)
        {
            if (isParallel == false)
            {
                // In sequential mode only the first child starts here; later children start
                // through MissionJump from the child before them.
                if (this.transform.childCount > 0)
                {
                    Transform nextChild = this.transform.GetChild(0);
                    if (nextChild.GetComponent<MissionNode>() != null)
                    {
                        nextChild.GetComponent<MissionNode>().MissionStart();
                    }

                }
            }
            else
            {
                //并行执行
                for (int i = 0; i < this.transform.childCount; i++)
                {
                    Transform nextChild = this.transform.GetChild(i);
                    if (nextChild.GetComponent<MissionNode>() != null)
                    {
                        nextChild.GetComponent<MissionNode>().MissionStart();
                    }
                }
            }
        }
        //自动执行完成
        if (isAutoComplete == true)
        {
            // Auto-completion runs after any children were started, so a parent can complete at
            // once while its children keep running.
            MissionComplete();
        }
    }
    //------------------------------------------------------------
    // 执行完成
    //------------------------------------------------------------
    public virtual void MissionComplete()
    {
        this.name = nodeName + "--Done";//剧情专用
        this.isActive = false;

        //调用父节点完成方法
        if (isCompleteParent == true)
        {
            // The parent completes, and may make its own jump, before this node's jump below.
            if (transform.parent.GetComponent<MissionNode>() != null)
            {
                transform.parent.GetComponent<MissionNode>().MissionComplete();
            }
        }
        if(useJump)
        {
           MissionJump();
        }

    }
    public void MissionJump()
    {
        // Indices are among siblings under one parent: with four siblings, NEXT from index 1
        // starts index 2, BACK starts index 0, and NEXT from index 3 starts nothing.
        if (jumpType == JumpType.NEXT)
        {
            if (this.transform.parent.childCount > transform.GetSiblingIndex() + 1)
            {
                Transform nextChild = this.transform.parent.GetChild(transform.GetSiblingIndex() + 1);
                
                if (nextChild.GetComponent<MissionNode>() != null)
                {
                    nextChild.GetComponent<MissionNode>().MissionStart();
                }
            }
        }
        if (jumpType == JumpType.BACK)
        {
            if (this.transform.GetSiblingIndex() > 0)
            {
                Transform nextChild = this.transform.parent.GetChild(transform.GetSiblingIndex() - 1);
                if (nextChild.GetComponent<MissionNode>() != null)
                {
                    nextChild.GetComponent<MissionNode>().MissionStart();
                }
            }
        }
        if (jumpType == JumpType.JUMP)
        {
            // JumpTo is a sibling index; it can equal this node's own index, which starts it
            // again.
            if (this.transform.parent.childCount > JumpTo)
            {
                Transform nextChild = this.transform.parent.GetChild(JumpTo);
                if (nextChild.GetComponent<MissionNode>() != null)
                {
                    nextChild.GetComponent<MissionNode>().MissionStart();
                }
            }
        }
    }

}
