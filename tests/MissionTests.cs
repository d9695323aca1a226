/*
 * Tests mission nodes built as GameObject hierarchies: sequential and parallel children, jumps
 * between sibling indices, and saving and loading node fields as typed name/value records. Each
 * test resets shared state with Play.Fresh, builds its tree with Node, then drives it through
 * MissionStart and MissionComplete.
 */
using UnityEngine;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// Parenting the transform and setting the parent's isParent before any start call is how a
    /// node is made a child of another.
    /// </summary>
    static MissionNode Node(string name, MissionNode parent)
    {
        MissionNode node = new GameObject(name).AddComponent<MissionNode>();
        node.nodeName = name;
        if (parent != null)
        {
            node.transform.parent = parent.transform;
            parent.isParent = true;
        }
        return node;
    }

    [Fact]
    public void SequentialChildrenRunInTurnAndTheLastCompletesTheParent()
    {
        Play.Fresh();
        MissionNode root = Node("Root", null), a = Node("A", root), b = Node("B", root);
        root.useJump = false;
        // With the root's jumping off and isCompleteParent on the last child, completing B is
        // expected to end the root as well.
        b.isCompleteParent = true;
        root.MissionStart();
        Assert.True(a.isActive);
        Assert.False(b.isActive);
        // Each node's GameObject name gains a status suffix: "--Running..." while active and
        // "--Done" once complete.
        Assert.Equal("A--Running...", a.name);
        a.MissionComplete();
        Assert.Equal("A--Done", a.name);
        Assert.True(b.isActive);
        b.MissionComplete();
        Assert.False(root.isActive);
        Assert.Equal("Root--Done", root.name);
    }

    [Fact]
    public void ParallelChildrenStartTogetherAndAutoCompleteAtOnce()
    {
        Play.Fresh();
        MissionNode root = Node("Root", null), a = Node("A", root), b = Node("B", root);
        root.isParallel = true;
        // B is auto-complete, so it is already named Done right after the parent starts, with no
        // MissionComplete call.
        b.isAutoComplete = true;
        root.MissionStart();
        Assert.True(a.isActive);
        Assert.Equal("B--Done", b.name);
    }

    [Fact]
    public void JumpsGoBackToAnIndexAndEndOutOfRange()
    {
        Play.Fresh();
        MissionNode root = Node("Root", null), a = Node("A", root), b = Node("B", root), c = Node("C", root);
        // With BACK, completing B is expected to reactivate A, the sibling just before it.
        b.jumpType = MissionNode.JumpType.BACK;
        b.MissionStart();
        b.MissionComplete();
        Assert.True(a.isActive);
        c.jumpType = MissionNode.JumpType.JUMP;
        // JumpTo is a sibling index (A=0, B=1, C=2), so from C it targets B.
        c.JumpTo = 1;
        c.MissionComplete();
        Assert.True(b.isActive);
        b.MissionComplete();
        // Index 3 is past the last of the three children. A is cleared first, so the final check
        // sees only what this jump activates.
        c.JumpTo = 3;
        a.isActive = false;
        c.MissionComplete();
        Assert.False(a.isActive || b.isActive);
    }

    [Fact]
    public void NodeDataSavesTypedValuesAndLoadsThemBack()
    {
        Play.Fresh();
        MissionNode saved = Node("Chase", null);
        saved.isParallel = true;
        saved.JumpTo = 2;
        saved.jumpType = MissionNode.JumpType.JUMP;
        saved.GetExData();
        // A second GetExData call must not add records: the count stays at 8.
        saved.GetExData();
        Assert.Equal(8, saved.dataList.Count);
        Assert.Contains(saved.dataList, d => d.Name == "nodeName" && d.type == "System.String" && d.value == "Chase");
        MissionNode loaded = Node("Other", null);
        // Loading also renames the GameObject from the saved nodeName.
        loaded.SetExData(saved.dataList);
        Assert.Equal("Chase", loaded.gameObject.name);
        Assert.True(loaded.isParallel);
        Assert.Equal(2, loaded.JumpTo);
        Assert.Equal(MissionNode.JumpType.JUMP, loaded.jumpType);
    }
}
